using UnityEngine;
using UnityEngine.UI;

public class CutsceneManager : MonoBehaviour 
{
	public GameObject MainCamera;
	public GameObject allButtons;
	public GameObject cutsceneButton;
	public GameObject Map;
	public Button SkipButton;

	/// <summary>
	/// 0.95 marks cutscene time; AppreciationText hides itself whenever the scale is below 0.9.
	/// </summary>
	void Start ()
	{
		Time.timeScale = 0.95f;
		MainCamera.SetActive(false);
		allButtons.SetActive(false);
		cutsceneButton.SetActive(true);
		SkipButton.onClick.AddListener(DisbaleCutsceneCamera);
		Map.SetActive(false);
	}

	/// <summary>
	/// Ends the cutscene, restores gameplay UI, camera, weather and map, then resets time to 1.
	/// </summary>
	public void DisbaleCutsceneCamera()
	{
		StartCoroutine(FindObjectOfType<Gameplay>().showLevelObjective());
		allButtons.SetActive(true);
		MainCamera.SetActive(true);
		FindObjectOfType<WeatherSystem>().MakeWeather();
		cutsceneButton.SetActive(false);
		FindObjectOfType<Gameplay>().HideAllCheckPoints();
		Map.SetActive(true);
		Time.timeScale = 1f;
		// Deactivated last. This stops the coroutine started above on this object; the one that
		// HideAllCheckPoints starts on Gameplay shows the objective.
		gameObject.SetActive (false);

	}

}
