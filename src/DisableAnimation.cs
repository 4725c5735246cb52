/*
 * Hides its own object when DisableMeAnim is called.
 */
using UnityEngine;

public class DisableAnimation : MonoBehaviour {
	public void DisableMeAnim () {
		gameObject.SetActive (false);
	}
}
