/*
 * A collider with a parent Rigidbody entering the trigger adds one coin, starts the coin animation
 * and hides this coin, so it is not counted again while hidden.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour 
{
	[HideInInspector]
	public Gameplay gameplay;

	void Start ()
	{
		gameplay = FindObjectOfType<Gameplay> ();
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInParent<Rigidbody> ())
		{
			gameplay.coinsObj.coinCount++;
			gameplay.coinsObj.coinAnimation.SetActive (true);
			gameObject.SetActive (false);
		}
	}



}
