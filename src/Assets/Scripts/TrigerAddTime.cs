/*
 * When a collider with a TouchPuck enters the trigger, asks GameLogic for extra time and score,
 * moves addGoal to the puck's x,y on the gate plane, shows "+N" and plays a sound. A coroutine
 * clears the text and moves addGoal back to the origin a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrigerAddTime : MonoBehaviour {

	public GameLogic ScriptGameLogic = null;
	public AudioSource soundTouch;
	public GameObject noGoal;
	public GameObject addGoal;

	private float zPointLineGate = 2.9f;

	public string nameWasher = "washer";

	public int addTimeAfterGoal = 3;
	public int addScoreAfterGoal = 1;

	public GUIText textAddTime;

	// Use this for initialization
	public void Start () {
		textAddTime.text = string.Empty;
	}

	public void OnTriggerEnter(Collider other){

		// The component result is tested with Unity's implicit bool conversion of objects, so a
		// puck without TouchPuck is ignored.
		if(other.transform.GetComponent(typeof(TouchPuck))){

			// Both calls share GameLogic's per-shot limit, so the first entry gets time and score
			// and later entries in the same shot get neither.
			ScriptGameLogic.addTotalTime(addTimeAfterGoal);

			ScriptGameLogic.addScore(addScoreAfterGoal);

			Vector3 positionWaser = other.gameObject.transform.position;

				addGoal.transform.position = new Vector3(positionWaser.x,positionWaser.y,zPointLineGate);

				//Show text

				showAndHideTextHowAddToTime();
				if(ScriptGameLogic.getCanSound()){
					if(!soundTouch.isPlaying)
						soundTouch.Play();
				}

		}
	}

	public void showAndHideTextHowAddToTime(){
		textAddTime.text = "+"+addTimeAfterGoal;

		StartCoroutine(hideTextHowAddToTime());
	}

	public System.Collections.IEnumerator hideTextHowAddToTime(){
		// WaitForSeconds uses scaled time, so a pause delays the hiding.
		yield return new WaitForSeconds(1);

		textAddTime.text = string.Empty;
		addGoal.transform.position = new Vector3(0,0,0);
	}

}
