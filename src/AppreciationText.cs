/*
 * Each time it is enabled, it shows a random Good sprite, or a random Bad sprite when the
 * controlHub reports a crash, and hides itself one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AppreciationText : MonoBehaviour 
{
	public Sprite[] Good;
	public Sprite[] Bad;

	void OnEnable () 
	{
		StartCoroutine (DestroyMe ());
		gameObject.GetComponent<Image> ().sprite = !FindObjectOfType<controlHub> ().crashed ? Good [Random.Range (0, Good.Length)] : Bad [Random.Range (0, Bad.Length)];
	}

	IEnumerator DestroyMe ()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive (false);
	}

	void LateUpdate ()
	{
		GetComponent<Image> ().SetNativeSize ();
		// A time scale under 0.9 hides it early.
		if (Time.timeScale < 0.9f)
		{
			gameObject.SetActive (false);
		}
	}
}
