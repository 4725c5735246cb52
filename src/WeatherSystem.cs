/*
 * Picks a random weather at Start and applies its skybox and ambient colours. The index is static,
 * so when RotateMe calls MakeWeather it applies the same choice. Rain only turns on for the rainy
 * type in the gameplay scene, and Update slowly turns the light.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeatherSystem : MonoBehaviour
{
    public GameObject Rain, Light;

    public enum WeatherType
    {
        Sunny,
        Cloudy,
        Night, Rainy,
        ThickClouds
    }
    [System.Serializable]
    public class Weather
    {
        public WeatherType weatherType;
        public Material skybox;
        public Color skyGradient;
        public Color equatorGradient;
        public Color groundGradient;
    }
    [SerializeField]
    public Weather[] weathers;
    /// <summary>
    /// Static, so every instance and every later scene reads the last chosen index.
    /// </summary>
    private static int weatherNum = 0;
    private void Update()
    {
        // Turns the light 10 degrees per second about its y axis.
        Light.gameObject.transform.Rotate(0, 10 * Time.deltaTime, 0);
    }
    void Start()
    {
        // The int Range excludes weathers.Length, so the index is valid whenever the array is not
        // empty.
        weatherNum = UnityEngine.Random.Range(0, weathers.Length);
        // Replaces the Inspector value with the first Light found in the scene.
        Light = FindObjectOfType<Light>().gameObject;
        MakeWeather();
    }
    public void MakeWeather()
    {
        foreach (Skybox skybox in FindObjectsOfType<Skybox>())
        {
            skybox.material = weathers[weatherNum].skybox;
        }

        RenderSettings.ambientSkyColor = weathers[weatherNum].skyGradient;
        RenderSettings.ambientEquatorColor = weathers[weatherNum].equatorGradient;
        RenderSettings.ambientGroundColor = weathers[weatherNum].groundGradient;

        // Rain is only ever switched on here, never off.
        if (weathers[weatherNum].weatherType == WeatherType.Rainy)
        {
            if (SceneManager.GetActiveScene().name == GameConstants.GamePlayScene)
            {
                Rain.SetActive(true);
            }
        }
    }
}
