/*
 * Drives the goalkeeper's random poses. randomActionGalkiper rolls independent dice for the head,
 * feet, right hand and left hand, and blends the chosen animation clips on the object's Animation
 * component. The feet roll can instead slide the object sideways to a fixed x position, running
 * MoveObject as a coroutine over 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Galkiper : MonoBehaviour {
		
	/// <summary>
	/// Clip names must match the Animation component's clips exactly, including case.
	/// </summary>
	private string rightHandUp = "rightHandUp";
	private string rightHandDown = "rightHandDown";
	private string moveRight = "moveRight";
	private string moveLeft = "MoveLeft";
	private string headRight = "HeadRight";
	private string headLeft = "HeadLeft";

	private string rightHandUpUp = "RightHandUpUp";	
	private string leftHandUp = "LeftHandUp"; 
	private string rightFootDown = "RightFootDown"; 
	private string leftFootDown = "LeftFootDown"; 
	private string rightFootOut = "RightFootOut";
	private string leftFootOut = "LeftFootOut";

	public virtual void randomActionGalkiper ()
	{
		setAnimationHead ();
		setAnimationFoots ();
		setAnimationRightHand ();
		setAnimationLeftHand ();
	}

	public virtual void setAnimationFoots ()
	{
		int rangeMin = -1;

		int rangeMax = 1;

		// Random.Range with ints excludes the maximum, so rangeMax + 1 gives -1, 0 or 1 with equal
		// odds. Only 0 plays a single-foot pose without moving.
		int numberAction = Random.Range (rangeMin, rangeMax + 1);
		switch (numberAction) {
		case -1:	
			GetComponent<Animation>().Blend (moveLeft);
			moveToX (2.07f);
			break;		
		case 0:			
			setAnimationFoot ();
			break;		
		case 1:	

			GetComponent<Animation>().Blend (moveRight);
			moveToX (2.2f);
			break;
		}
	}

	public virtual void setAnimationFoot ()
	{
		int rangeMin = 0;
		
		int rangeMax = 3;

		// The values 0 to 3 each pick one of four foot poses with equal odds.
		int numberAction = Random.Range (rangeMin, rangeMax + 1);

		switch (numberAction) {
		case 0:			
			GetComponent<Animation>().Blend (rightFootDown);		
			break;		
		case 1:	
			GetComponent<Animation>().Blend (leftFootDown);
			break;		
		case 2:			
			GetComponent<Animation>().Blend (rightFootOut);	
			break;
		case 3:			
			GetComponent<Animation>().Blend (leftFootOut);
			break;
		}
	}

	public virtual void setAnimationHead ()
	{
		int rangeMin = -1;

		int rangeMax = 1;
		
		// 0 leaves the head unchanged, so the head turns two times in three.
		int numberAction = Random.Range (rangeMin, rangeMax + 1);
		switch (numberAction) {
		case -1:			
			GetComponent<Animation>().Blend (headLeft);			
			break;		
		case 0:			
			break;		
		case 1:			
			GetComponent<Animation>().Blend (headRight);
			break;
		}
	}

	public virtual void setAnimationRightHand ()
	{
		int rangeMin = -1;
		
		int rangeMax = 2;
		
		// There are four outcomes, -1 to 2, and 0 leaves the right hand as it is.
		int numberAction = Random.Range (rangeMin, rangeMax + 1);
		switch (numberAction) {
		case -1:			
			GetComponent<Animation>().Blend (rightHandDown);			
			break;		
		case 0:			
			break;		
		case 1:
			GetComponent<Animation>().Blend (rightHandUp);
			break;
		case 2:			
			GetComponent<Animation>().Blend (rightHandUpUp);
			break;
		}
	}
	
	public virtual void setAnimationLeftHand ()
	{
		int rangeMin = 0;
		
		int rangeMax = 1;
		
		// The roll is 0 or 1, so the left hand is raised half the time.
		int numberAction = Random.Range (rangeMin, rangeMax + 1);
		switch (numberAction) {
		case 0:			
			break;		
		case 1:			
			GetComponent<Animation>().Blend (leftHandUp);
			break;		
		}
	}

	public virtual void moveToX (float pointX)
	{
		float timeStep = 0.7f;
		// Only x changes; y and z keep their values from the moment of the call.
		Vector3 finishPoint = transform.position;
		finishPoint.x = pointX;
		StartCoroutine (MoveObject (transform, this.transform.position, finishPoint, timeStep));
	}

	public virtual IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		var i = 0.0f;
		var rate = 1.0f / time;
		while (i < 1.0f) {
			// Progress grows by deltaTime divided by time each frame. With 0.7 s at 60 fps that is
			// about 0.024, so the move takes roughly 42 frames. Lerp clamps values past 1, so the
			// last frame lands exactly on endPos.
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp (startPos, endPos, i);
			yield return null;
		}
	}
}
