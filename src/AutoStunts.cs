/*
 * When a collider with a parent Rigidbody leaves this trigger, it flags an auto stunt and starts a
 * 360 flip.
 */
using UnityEngine;

public class AutoStunts : MonoBehaviour
{
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.GetComponentInParent<Rigidbody> ())
		{
			FindObjectOfType<controlHub> ().autoStunt = true;
			FindObjectOfType<Gameplay> ().DoAFlip360 ();
		}
	}
}
