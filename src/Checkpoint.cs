/*
 * When a collider with a parent Rigidbody enters, the checkpoint marks itself done, plays its
 * sound, advances Gameplay's checkpoint index and reveals the next checkpoint on the minimap if
 * one remains. It then saves the bike's pose, raised one unit, as the respawn point and hides
 * itself.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	[HideInInspector]
	public Gameplay gameplay;
	[HideInInspector]
	public bool checkPointCompleted; 
	public AudioSource checkpointSound;

	void Start () 
	{
		gameplay = FindObjectOfType<Gameplay> ();
	}
		
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInParent<Rigidbody> ())
		{
			checkPointCompleted = true;
			checkpointSound.Play();
			gameplay.currentCheckPoint++;

			// Checkpoints are the ordered children of the level's checkPoints object, so passing
			// the last one reveals nothing.
			if(gameplay.currentCheckPoint < gameplay.levels[gameplay.currentLevel].checkPoints.transform.childCount)
			{
				gameplay.levels[gameplay.currentLevel].checkPoints.transform.GetChild(gameplay.currentCheckPoint).gameObject.SetActive(true);
				gameplay.levels[gameplay.currentLevel].checkPoints.transform.GetChild(gameplay.currentCheckPoint).gameObject.GetComponent<bl_MiniMapItem>().ShowItem();
			}

			gameplay.SetTransform (gameplay.Bike.transform.position, gameplay.Bike.transform.localEulerAngles);
			gameplay.savedTransform.position = new Vector3 (gameplay.savedTransform.position.x, gameplay.savedTransform.position.y + 1, gameplay.savedTransform.position.z);
			gameObject.GetComponent<bl_MiniMapItem>().HideItem();
			gameObject.SetActive (false);
		}

	}

}
