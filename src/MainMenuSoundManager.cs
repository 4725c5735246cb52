/*
 * Plays menu music and button sounds through two AudioSources. Update reapplies mute every frame
 * from the Music and Sound keys (default 1, meaning on), so a settings change takes effect on the
 * next frame. PlaySound and PlayMusic return early while their key is 0.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSoundManager : MonoBehaviour
{
    public AudioClip buttonClickSound;
    public AudioClip menuMusic;

    public AudioClip Bell;

    public AudioSource SoundAudioSource;

    public AudioSource MusicAudioSource;

    private int mSoundPreviousID;
    private int mSoundCurrentID;

    void Start()
    {
        PlayMusic(0);
    }

    void Update()
    {
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 1)
        {
            MusicAudioSource.mute = false;
        }
        else
        {
            MusicAudioSource.mute = true;
        }

        if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 1)
        {
            SoundAudioSource.mute = false;
        }
        else
        {
            SoundAudioSource.mute = true;
        }
    }
    // play sound
    public void PlaySound(int pSoundID)
    {
        if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 0)
        {
            return;
        }
        // 0 plays the click and 1 the bell; any other ID plays nothing.
        switch (pSoundID)
        {
            case 0:
                StartCoroutine(PlaySoundWithDelay(buttonClickSound, 0f, false, 1f, 1f));
                break;
            case 1:
                StartCoroutine(PlaySoundWithDelay(Bell, 0f, false, 1f, 1f));
                break;
        }
    }

    // play music
    public void PlayMusic(int pMusicID)
    {
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 0)
        {
            return;
        }
        MusicAudioSource.mute = false;
        // Only ID 0, the looping menu music, is handled.
        switch (pMusicID)
        {
            case 0:
                MusicAudioSource.clip = menuMusic;
                MusicAudioSource.volume = 1;
                MusicAudioSource.loop = true;
                MusicAudioSource.Play();
                break;
        }
    }
    /// <summary>
    /// The delay and the wait for the clip length only hold the coroutine. A newer call sets
    /// another clip on the same source and cuts off the sound already playing.
    /// </summary>
    IEnumerator PlaySoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch, float volum)
	{
		yield return new WaitForSeconds (pDelay);

		SoundAudioSource.clip = pSound;

		SoundAudioSource.loop = pLooped;
		SoundAudioSource.pitch = pPitch;
		SoundAudioSource.volume = volum;
		SoundAudioSource.mute = false;
		SoundAudioSource.Play ();

		yield return new WaitForSeconds (pSound.length);
	}
}
