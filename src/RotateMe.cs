/*
 * Circles this object around the tagged player at 20 degrees per second. While time is slowed, it
 * advances its particle systems by real elapsed time so they keep moving. Start also applies the
 * current weather.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {
    public Transform target;
    public ParticleSystem[] particles;
	// Use this for initialization
	void Start () {
        target = GameObject.FindGameObjectWithTag(GameConstants.PlayerTag).transform;
        FindObjectOfType<WeatherSystem>().MakeWeather();
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.RotateAround(target.position, Vector3.up, 20.0f * Time.deltaTime);
        if (Time.timeScale <0.9f)
        {
            for(int i =0; i < particles.Length; i++)
            {
                particles[i].Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }
}
