/*
 * Runs in-game audio on four sources: music, general sounds, the bicycle and voice-over. Update
 * reapplies mute every frame from the Music and Sound keys, and Sound covers the three non-music
 * sources. PlaySound picks a clip by ID and plays it in a coroutine. The chain sound plays until
 * the controlHub bike speed falls to 5 or below, and then its source is muted.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	//**********************************
	// bg music
	//**********************************
	public AudioClip buttonClickSound;
    public AudioClip chainSound;

    public AudioClip raceSound;

    public AudioClip levelSuccessMusic;
	public AudioClip levelFailMusic;
	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;

	public AudioClip[] gotHitSounds;

    public AudioClip[] voiceOverSounds;


    public AudioSource biCycleAudioSource;

    public AudioSource SoundAudioSource;

	public AudioSource MusicAudioSource;

    public AudioSource VoiceOverAudioSource;

    private int mSoundPreviousID;
    private int mSoundCurrentID;

    void Start()
	{
		// Starts the gameplay music, which plays at 0.65 volume.
		PlayMusic (1);
	}

	void Update()
	{
		if (PlayerPrefs.GetInt (GameConstants.Music, 1) == 1) {
			MusicAudioSource.mute = false;
		} else {
			MusicAudioSource.mute = true;
		}

		if (PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1) {
			biCycleAudioSource.mute = false;
			SoundAudioSource.mute = false;
            VoiceOverAudioSource.mute = false;
        } else {
			biCycleAudioSource.mute = true;
			SoundAudioSource.mute = true;
            VoiceOverAudioSource.mute = true;
        }
	}

	// play sound
	public void PlaySound(int pSoundID)
	{
		if (PlayerPrefs.GetInt (GameConstants.Sound, 1) == 0) {
			return;
		}
		// IDs 0 and 2 use the sound source; 4 and 5 loop on the bicycle source; any other ID plays
		// nothing.
		switch (pSoundID) {
		case 0:
			StartCoroutine(PlaySoundWithDelay (buttonClickSound, 0f, false, 1f, 1f));
			break;
		case 2:
			// Range(0, 10000) modulo the array length gives a valid index; with an empty array,
			// the modulo divides by zero.
			StartCoroutine(PlaySoundWithDelay (gotHitSounds[Random.Range (0, 10000) % gotHitSounds.Length], 0f, false, 1f, 1f));
			break;	
        case 4:
            StartCoroutine(PlaySoundWithDelay(biCycleAudioSource, raceSound, 0f, true, 1f, 1f));
            break;
        case 5:
            StartCoroutine(PlaySoundWithDelay(biCycleAudioSource,chainSound, 0f, true, 1f, 1f));
            break;
        }
	}

	// play music
	public void PlayMusic(int pMusicID)
	{
		if (PlayerPrefs.GetInt (GameConstants.Music, 1) == 0) {
			return;
		}
		MusicAudioSource.mute = false;
		// Menu and gameplay music loop; the fail and success music play once.
		switch (pMusicID) {
		case 0:
			MusicAudioSource.clip = menuMusic;
			MusicAudioSource.volume = 1f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play ();
			break;
		case 1:
			MusicAudioSource.clip = gamePlayMusic;
			MusicAudioSource.volume = 0.65f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play ();
			break;
		case 2:
			MusicAudioSource.volume = 1f;
			MusicAudioSource.clip = levelFailMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play ();
			break;
		case 3:
			MusicAudioSource.volume = 1f;
			MusicAudioSource.clip = levelSuccessMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play ();
			break;
		}
	}
	IEnumerator PlayBrakeSoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch, float volum)
	{
		yield return new WaitForSeconds (pDelay);

		biCycleAudioSource.clip = pSound;

		biCycleAudioSource.loop = pLooped;
		biCycleAudioSource.pitch = pPitch;
		biCycleAudioSource.volume = volum;
        biCycleAudioSource.mute = false;
        biCycleAudioSource.Play ();
		yield return new WaitForSeconds (pSound.length);
	}

	/// <summary>
	/// The click and hit sounds hold the coroutine for the clip length; the chain sound instead
	/// waits frame by frame on bike speed.
	/// </summary>
	IEnumerator PlaySoundWithDelay( AudioClip pSound,float pDelay,bool pLooped, float pPitch,float volum)
	{
		yield return new WaitForSeconds (pDelay);

		SoundAudioSource.clip = pSound;

		SoundAudioSource.loop = pLooped;
		SoundAudioSource.pitch = pPitch;
		SoundAudioSource.volume = volum;
		SoundAudioSource.mute = false;
		SoundAudioSource.Play ();
        if (pSound == chainSound)
        {
            // FindObjectOfType runs each frame, so a controlHub must exist for as long as the
            // chain sound plays.
            while (FindObjectOfType<controlHub>().bikeSpeed > 5f)
            {
                yield return null;
            }
            SoundAudioSource.mute = true;
        }
        else
        {
            yield return new WaitForSeconds(pSound.length);
        }
    }

    /// <summary>
    /// Same as the overload above, but on a given source; clips other than the chain end without
    /// waiting.
    /// </summary>
    IEnumerator PlaySoundWithDelay(AudioSource pAudioSource,AudioClip pSound,float pDelay,bool pLooped, float pPitch,float volum)
    {
        yield return new WaitForSeconds(pDelay);

        pAudioSource.clip = pSound;

        pAudioSource.loop = pLooped;
        pAudioSource.pitch = pPitch;
        pAudioSource.volume = volum;
        pAudioSource.mute = false;
        pAudioSource.Play();

        if(pSound == chainSound)
        {
            while (FindObjectOfType<controlHub>().bikeSpeed > 5f)
            {
                yield return null;
            }
            pAudioSource.mute = true;
        }
    }

    public void PlayVoiceOverSound()
    {
        // Plays a random voice line after 1.25 seconds at 0.6 volume; int Range excludes the upper
        // bound, so the index stays inside the array.
        StartCoroutine(PlaySoundWithDelay(VoiceOverAudioSource, voiceOverSounds[Random.Range(0, voiceOverSounds.Length)], 1.25f, false, 1f, 0.6f));
    }
}
