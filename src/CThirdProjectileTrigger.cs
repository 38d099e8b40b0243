using UnityEngine;

public class CThirdProjectileTrigger : MonoBehaviour {
	// Use this for initialization

	void Awake() {
       
    }

    /// <summary>
    /// Entering a trigger collider currently has no effect.
    /// </summary>
    void OnTriggerEnter(Collider aCollider) {
    }
	
}
