using UnityEngine;

/// <summary>
/// All callbacks are empty, so this script reacts to nothing.
/// </summary>
public class CtestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision col)
	{
	}
}
