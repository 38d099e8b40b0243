using UnityEngine;
using System.Collections;

/// <summary>
/// Automatically destroys the Shuriken particle system game object when it stops playing.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;
	
	/// <summary>
	/// Runs on every enable, so an effect reused after OnlyDeactivate is watched again.
	/// </summary>
	void OnEnable () {
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive () {
		
		while (true) {
			yield return new WaitForSeconds(0.5f);
			
			// Passing true also waits for child particle systems to finish.
			if(!gameObject.GetComponent<ParticleSystem>().IsAlive(true)) {
				if (OnlyDeactivate) {
					gameObject.SetActive(false);
				} else {
					Destroy(gameObject);
				}
				
				break;
			}
		}
	}
}
