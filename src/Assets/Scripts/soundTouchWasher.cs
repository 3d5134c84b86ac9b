/*
 * Plays the touch sound when an object tagged "Washer" hits this one, if sound is on and the clip
 * isn't already playing.
 */
using UnityEngine;

[System.Serializable]
public class soundTouchWasher : MonoBehaviour {

	public GameLogic ScriptGameLogic;
	public AudioSource soundTouch;

	public void OnCollisionEnter(Collision col) {

		if(col.gameObject.tag == "Washer"){
			if(ScriptGameLogic.getCanSound()){
				if(!soundTouch.isPlaying)
					soundTouch.Play();
			}
		}


	}

}
