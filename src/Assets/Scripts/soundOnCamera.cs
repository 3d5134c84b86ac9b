/*
 * Holds the main, result and whistle audio sources; starting one background track stops the other.
 * A source plays only when the passed flag is true.
 */
using UnityEngine;

[System.Serializable]
public class soundOnCamera : MonoBehaviour {

	public GameLogic ScriptGameLogic;

	public AudioSource mainBgMusic;
	public AudioSource resultBgMusic;
	public AudioSource whistleShound;

	public void playMainBgMusic(bool canMusic){
		if(resultBgMusic.isPlaying)
            resultBgMusic.Stop();
		playAudioSource(mainBgMusic, canMusic);
	}

	public void playWhistleSound(bool canMusic){
		
		playAudioSource(whistleShound, canMusic);
	}

	public void playResultBgMusic(bool canMusic){
		if(mainBgMusic.isPlaying)
            mainBgMusic.Stop();
		playAudioSource(resultBgMusic, canMusic);
	}

	/// <summary>
	/// The not-playing check lets callers call this every frame without restarting the clip.
	/// </summary>
	public void playAudioSource(AudioSource audioSource, bool canMusic){
		if(canMusic){
			if(!audioSource.isPlaying)
				audioSource.Play();
		}
	}

	/// <summary>
	/// Only the two background tracks are paused; the whistle is left alone.
	/// </summary>
	public void pauseAllMusic(){
		mainBgMusic.Pause();
		resultBgMusic.Pause();
	}

}
