/*
 * Loads the main menu scene in the background with activation held back, plays a full-screen movie
 * if a name is set, and then activates the scene.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;


public class GameSplash : MonoBehaviour
{
	public string videoName;

	void Start ()
	{
		AsyncOperation operation =  SceneManager.LoadSceneAsync (GameConstants.MainMenuScene);
		operation.allowSceneActivation = false;

		if (videoName != null)
		{
			Handheld.PlayFullScreenMovie (videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}


		StartCoroutine (showSplash (operation));		
	}

	IEnumerator showSplash(AsyncOperation operation)
	{
        

		// While activation is held, Unity stops reported progress at 0.9, so waiting for 1.0 would
		// never end.
		while (operation.progress < 0.9f)
			yield return null;

		operation.allowSceneActivation = true;

	}
		

}
