/*
 * Flags the bike controller crashed when a Rigidbody-backed collider enters this trigger.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
        if (other.gameObject.GetComponentInParent<Rigidbody>())
        
            FindObjectOfType<controlHub>().crashed = true;
        
	}
	
}
