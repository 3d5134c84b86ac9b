/*
 * Turns a touch swipe into a shot on the puck's rigidbody. A touch that starts at or below
 * borderForHitOnScreen arms the shot. The shot fires when the finger crosses that line, or on
 * release if it never moved, with force taken from the swipe vector. Later movement in the same
 * touch nudges the puck, and from the shot on it shrinks and the camera follows. Releasing an
 * armed touch sets isActionAfterTouch to 0, so touches are ignored until GameLogic's newBlow gives
 * a new clone the value 1.
 */
using UnityEngine;

[System.Serializable]
public class TouchPuck : MonoBehaviour {

  public float powerX = 0.07f;
  public float powerY = 0.1f;
  public float defaultSpeedZ = 170;
  public float angelRotation = 20;
  public GameLogic ScriptGameLogic;
  public AudioSource soundHit;

  public Vector3 defaultPointWaster;
  public Vector3 defaultAnglesWaster;

  private Vector2 StartTouch, EndTouch;

  private bool flagOneStrike;
  
  /// <summary>
  /// Integer flags used as booleans; nonzero means on.
  /// </summary>
  int isCanRotation;
  int isCanScale;

  public float minScaleWaster=0.4f;
  public float stepScaleWaster=0.1f;

  public int goal = -1;

  public float borderForHit=200;
  private float borderForHitOnScreen;
  private int defaultHeight = 960;

  public float kMoveLeftRight=10;

  private float defaultDpi = 320;
  private float kDpiScreen =1;

  private int isReadyForHit;
  private int isMoveLeftAndRightOnAir;
  private int isActionAfterTouch=1;
  private int isMoveCamera;

  public float timeForOneHit = 2;

  private bool wasTouchPaseMove;


  public void setIsActionAfterTouch(int isNeed){
    isActionAfterTouch = isNeed;
  }

  public void Start () {
    defaultPointWaster = transform.position;
    defaultAnglesWaster = transform.eulerAngles;
    // Example: on a 1920-pixel-tall screen the line sits 200*1920/960 = 400 px from the bottom.
    borderForHitOnScreen = borderForHit * Screen.height/defaultHeight;
    // Screen.dpi is 0 when unknown, and then the factor stays 1. At 480 dpi it is 320/480 ≈ 0.67,
    // so force follows physical swipe length.
    if(Screen.dpi!=0)
      kDpiScreen = defaultDpi/Screen.dpi;
	}
	
  // Update is called once per frame
  public void Update () {

    if(isActionAfterTouch!=0)
    if(Input.touchCount>0) {
        // Only the first finger is read.
        Touch touch = Input.touches[0];
    
        if (touch.phase == TouchPhase.Began) {
          StartTouch = touch.position;

          if(!(StartTouch.y>borderForHitOnScreen)){
            isReadyForHit = 1;
          }
        } 

        // Starts true if the shot already fired in this touch, so the release does not fire a
        // second shot.
        bool isWasMove = isMoveLeftAndRightOnAir!=0;
        if(isReadyForHit!=0){

          if (touch.phase == TouchPhase.Moved) {
            isWasMove = true;
            if(isMoveLeftAndRightOnAir==0){
              EndTouch = touch.position;
              if(EndTouch.y>=borderForHitOnScreen){
                hitWasher();
                isCanRotation = 1;
                isCanScale = 1;
                isMoveCamera =1;
                ScriptGameLogic.galkiperRandomAction();
                ScriptGameLogic.waitBeforeNewBlow();
                isMoveLeftAndRightOnAir = 1;
              }
            }else{
              moveWasher(touch.deltaPosition);
            }
          }

          // A tap with no movement fires with EndTouch = StartTouch, so only the forward force
          // defaultSpeedZ applies.
          if (touch.phase == TouchPhase.Ended) {
            if(!isWasMove){
              EndTouch = StartTouch;
              hitWasher();
              isCanRotation = 1;
              isCanScale = 1;
              isMoveCamera =1;
              ScriptGameLogic.galkiperRandomAction();
              ScriptGameLogic.waitBeforeNewBlow();
              isMoveLeftAndRightOnAir = 1;
            }
            isReadyForHit = 0;
            isMoveLeftAndRightOnAir = 0;
            isActionAfterTouch = 0;
          }
        }
    }

    // Runs every frame, so shrinking and camera following go on after the finger lifts.
    scaleWaster();
    ScriptGameLogic.moveCamera(isMoveCamera);

	}


  //After hit, Waser can move little for left or right or up or down
  public void moveWasher(Vector3 deltaPosition){

    // deltaPosition is pixels since the last frame; example: dx 30 with factor 1 and
    // kMoveLeftRight 10 adds a force of 3 on x.
    rigidbody.AddForce(deltaPosition.x*kDpiScreen/kMoveLeftRight, deltaPosition.y*kDpiScreen/kMoveLeftRight, 0);

  }

  public void hitWasher(){

    print(ScriptGameLogic.ScriptScorePopup.getIsEnabledPupUp());

    // The hit sound plays only when sound is on and neither popup is shown.
    if(ScriptGameLogic.getCanSound()){
      if(!ScriptGameLogic.ScriptScorePopup.getIsEnabledPupUp())
        if(!ScriptGameLogic.ScriptPausePopup.getIsEnabledPupUp())
          if(!soundHit.isPlaying)
            soundHit.Play();
    }

    // Example: a swipe from (100,100) to (160,500) with factor 1 gives a force of (4.2, 40, 170).
    float eX = EndTouch.x - StartTouch.x;
    float eY = EndTouch.y - StartTouch.y;
    rigidbody.AddForce(powerX*eX*kDpiScreen, powerY*eY*kDpiScreen, defaultSpeedZ);
    transform.localScale -= new Vector3 (0.1f*Time.deltaTime ,0.1f*Time.deltaTime,0.1f*Time.deltaTime);
  }

  public void scaleWaster(){
  	if(isCanScale != 0){
  		// Shrinks by stepScaleWaster per second until x reaches minScaleWaster; the last frame can
  		// go slightly below it.
  		if(!(transform.localScale.x <= minScaleWaster)){
  			transform.localScale -= new Vector3 (stepScaleWaster*Time.deltaTime, stepScaleWaster*Time.deltaTime, stepScaleWaster*Time.deltaTime);
  		}
  	}

  }
}
