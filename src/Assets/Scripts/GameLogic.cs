/*
 * Runs one timed round of a shooting game. Start copies the starting puck ("washer") and
 * goalkeeper, and records where they and the camera start; initLevel then sets the countdown, the
 * score text and the music. Update turns the time left into the timer text and color and opens the
 * result popup when time runs out. After a shot it counts down timerNewBlow, then newBlow rebuilds
 * the puck and goalkeeper from the hidden copies. Pausing, the result screen and new games all
 * work through Time.timeScale.
 */
using UnityEngine;

[System.Serializable]
public class GameLogic : MonoBehaviour {

	public guiOnPausePopup ScriptPausePopup;
	public guiOnGameScreen ScriptGuiOnGameScreen;
	public guiOnScorePopUp ScriptScorePopup;
	public soundOnCamera ScriptSoundOnCamera;

	public GUIText numberScore;
	public GUIText numberTimer;

	public int secondsOnLevel = 45;
	/// <summary>
	/// Absolute Time.time at which the round ends; addTotalTime extends the round by pushing this
	/// forward.
	/// </summary>
	float endTime;

	public int timeForYellawColorOnTimer = 30;
	public int timeForRedColorOnTimer = 10;

	public GameObject washer;
	/// <summary>
	/// Template copy parked at the origin with touch turned off; newBlow clones it, so the template
	/// itself must never be destroyed.
	/// </summary>
	GameObject backUpWasher;

	/// <summary>
	/// Counts addTotalTime and addScore calls since the last reset; both stop once it equals added
	/// (2). Example: a goal calls addTotalTime (0→1), then addScore (1→2), so a second goal in the
	/// same shot adds nothing.
	/// </summary>
	public int isAddScoreAndTime;

	Vector3 positionWaster;
	Quaternion rotationWaster;

	Vector3 positionCamera;
	public Camera MainCamera;

	public GameObject galkiper;
	GameObject backUpGalkiper;
	Vector3 positionGalkiper;

	bool canMusic = true;
	bool canSound = true;

	/// <summary>
	/// Set when time runs out so the countdown stops; newGame clears it.
	/// </summary>
	bool stopUpdateFunction;//If i will make stop on on game

	int added = 2;

	public float timeForOneHit = 1.5f;
	public float timerNewBlow;
	public bool isWorkTimerNewBlow;

	/// <summary>
	/// x is the lerp rate toward the puck's x; y and z are units per second that the camera drifts
	/// in moveCamera.
	/// </summary>
	public Vector3 smooth = new Vector3(6,0.12f,0.4f);

	// Use this for initialization
	public void Start () {
		// Both checks go through Android JNI, so Start only works in an Android player.
		if(GetSDKLevel()>=15 && !isSamsung()){
			QualitySettings.antiAliasing = 2;
		}

		positionCamera = MainCamera.transform.position;

		// Taken before any shot, so the copies hold the scene's starting pose.
		saveBackUpWasher();
		saveBackUpGalkiper();
		
		initLevel();

	}

	static private int GetSDKLevel()
	{
	// Reads android.os.Build.VERSION.SDK_INT through raw JNI; "I" is the JNI signature for int.
	var clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
	var fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
	return AndroidJNI.GetStaticIntField(clazz, fieldID);
	}
	
	public bool isSamsung()
	{
	    AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    AndroidJavaObject context = ajc.GetStatic<AndroidJavaObject>("currentActivity");
	    return context.Call<bool>("isSamsung");
	}

	public void initLevel(){
		pauseActionInGame(false);
		numberScore.text = "00000";
		canMusic = ScriptPausePopup.knowCanMusic();
		canSound = ScriptPausePopup.knowCanSound();
		// Time.time is scaled time, so while timeScale is 0 the end time does not get closer and
		// the countdown freezes.
		endTime = Time.time + secondsOnLevel;
		ScriptSoundOnCamera.playMainBgMusic(canMusic);
		isAddScoreAndTime = 0;
	}

	public void saveBackUpWasher(){
		positionWaster = washer.transform.position;
		rotationWaster = washer.transform.rotation;

		backUpWasher = (GameObject)Instantiate(washer,washer.transform.position,washer.transform.rotation);

		int isActionAfterTouchFirst = 0;
		((TouchPuck)backUpWasher.transform.GetComponent(typeof(TouchPuck))).setIsActionAfterTouch(isActionAfterTouchFirst);

		backUpWasher.transform.position = Vector3.zero;
	}

	public void saveBackUpGalkiper(){
		positionGalkiper = galkiper.transform.position;
		backUpGalkiper = (GameObject)Instantiate(galkiper,galkiper.transform.position,galkiper.transform.rotation);
		backUpGalkiper.transform.position = new Vector3(0,0,-1);
	}

	// Update is called once per frame
	public void Update () {

		if(!stopUpdateFunction){
			//Logick game
			float secondLeft = endTime-Time.time;
			timerDownTime(secondLeft);
			changeColorTimer(secondLeft);

			if(secondLeft<0){
				showResultScreen(true);
				stopUpdateFunction = true;
			}

			// Runs every frame in the last second; playAudioSource skips a sound that is already
			// playing, so the whistle does not restart.
			if(secondLeft<1){
				ScriptSoundOnCamera.playWhistleSound(canMusic);
			}

		}

		// Escape (the Android back key) closes the pause popup if it is open; otherwise it asks
		// the activity to close.
		if (Input.GetKeyDown(KeyCode.Escape) ) { 
			if(ScriptPausePopup.getIsEnabledPupUp()){
        		showPausePopup(false);
			}else{
				actionBackForAndroid();
			}
   		} 

   		// Time.deltaTime is scaled, so this reset timer also stops while the game is paused.
   		if(isWorkTimerNewBlow == true){
   			if(timerNewBlow<=0){
   				newBlowWithWait();
   				isWorkTimerNewBlow = false;
   			}else{
   				timerNewBlow = timerNewBlow - Time.deltaTime ;
   			}
   		}

	}

	public void timerDownTime(float secondLeft){
		if(secondLeft>=0){//If secondLeft<0 i will stop update

			int minute = 60;
			// Example: 75.6 s gives minutes = floor(1.26) = 1 and seconds = round(15.6) = 16,
			// shown as "01:16".
			int minutes = (int)Mathf.Floor(secondLeft/minute);

			int seconds = (int)Mathf.Round(secondLeft%minute);

			// Rounding can produce 60 (for example 59.7 s); that frame is skipped and the previous
			// text stays.
			if(seconds!=minute){
				string showMinutes = string.Empty+minutes;
				string showSeconds = string.Empty+seconds;
				
				int baseNoNullInTime = 10;

				if(minutes<baseNoNullInTime)
					showMinutes = "0"+minutes;
				if(seconds<baseNoNullInTime)
					showSeconds = "0"+Mathf.Round(seconds);

				numberTimer.text = string.Empty+showMinutes+":"+showSeconds;
			}
		}
	}

	public void changeColorTimer(float secondLeft){
		// The checks run in order, so the red check overrides the first color. With the defaults,
		// 25 s gets the first color, 5 s gets red, and 30 s or more gets the third color.
		if(secondLeft>=0){
			if(secondLeft<timeForYellawColorOnTimer)
		 		numberTimer.material.color = new Color(253f/255,223f/255,87f/255);

		 	if(secondLeft<timeForRedColorOnTimer)
		 		numberTimer.material.color = new Color(1,0,0);

		 	if(secondLeft>=timeForYellawColorOnTimer)
		 		numberTimer.material.color = new Color(41f/255,231f/255,55f/255);

	 	}
	}

	public void addTotalTime(int addValue){
		if(isAddScoreAndTime!=added){
			endTime += addValue;
			isAddScoreAndTime++;
		}
	}

	public void addScore(int addValue){
		if(isAddScoreAndTime!=added){
			// The score is parsed back from the displayed text, so numberScore.text must stay
			// numeric; initLevel sets "00000".
			int score = addValue + int.Parse(numberScore.text);
			string stringScore = string.Empty+score;
			int kColSymbol = 5;
			// Example: score 42 gives countNulls 3 and the text "00042". For more than five digits
			// countNulls is negative and no padding is added.
			int countNulls = kColSymbol - stringScore.Length;
			string nulls = string.Empty;
			for (int i = 0; i < countNulls; i++)
			{
				nulls += "0";
			}
			numberScore.text = nulls + stringScore;
			isAddScoreAndTime++;
		}
	}

	public void waitBeforeNewBlow(){
		// Called by TouchPuck when a shot fires; Update calls newBlowWithWait once timeForOneHit
		// seconds have passed.
		timerNewBlow = timeForOneHit;
		isWorkTimerNewBlow = true;
	}

	public void newBlowWithWait(){
		newBlow();
	}

	public void newBlow(){
		Destroy(washer);
		washer = (GameObject)Instantiate(backUpWasher,backUpWasher.transform.position,backUpWasher.transform.rotation);

		washer.transform.position = positionWaster;
		washer.transform.rotation = rotationWaster;

		// The fresh clone accepts a new swipe, unlike the template.
		int isActionPaseTouchAfterTouch = 1;
		((TouchPuck)washer.transform.GetComponent(typeof(TouchPuck))).setIsActionAfterTouch(isActionPaseTouchAfterTouch);
		MainCamera.transform.position = positionCamera;

		Destroy(galkiper);
		galkiper = (GameObject)Instantiate(backUpGalkiper,backUpGalkiper.transform.position,backUpGalkiper.transform.rotation );
		galkiper.transform.position = positionGalkiper;

		isAddScoreAndTime = 0;
	}

	public void moveCamera(int isMoveCamera){
		// The flag comes from TouchPuck; x eases toward the puck while y and z grow steadily.
		if( isMoveCamera != 0 ) {
			float x = Mathf.Lerp(MainCamera.transform.position.x, washer.transform.position.x,Time.deltaTime * smooth.x);
			MainCamera.transform.position = new Vector3(x, MainCamera.transform.position.y, MainCamera.transform.position.z);
			float y = MainCamera.transform.position.y + Time.deltaTime * smooth.y;
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x, y, MainCamera.transform.position.z);
			float z = MainCamera.transform.position.z + Time.deltaTime * smooth.z;
			MainCamera.transform.position = new Vector3(MainCamera.transform.position.x, MainCamera.transform.position.y, z);
		}
	}

	public void galkiperRandomAction(){
		Galkiper ScriptGalkiper;
		string scriptName = "Galkiper"; 
		// Looks the component up on the current goalkeeper, which after newBlow is the new clone.
		ScriptGalkiper = (Galkiper)galkiper.GetComponent(scriptName);
		ScriptGalkiper.randomActionGalkiper();
	}

	public void showPausePopup(bool isShowPopup){
		pauseActionInGame(isShowPopup);
		ScriptGuiOnGameScreen.setIsShowPauseButton(!isShowPopup);
		ScriptPausePopup.showPopUp(isShowPopup);
	}

	public void showResultScreen(bool isShowPopup){
		ScriptSoundOnCamera.playResultBgMusic(canMusic);
		pauseActionInGame(isShowPopup);
		ScriptGuiOnGameScreen.setIsShowPauseButton(!isShowPopup);
		ScriptScorePopup.setResultPlayer(numberScore.text);
		ScriptScorePopup.showPopUp(isShowPopup);
		ScriptScorePopup.initValueTextAllResultPlayer();
	}

	public void pauseActionInGame(bool isPauseGame){
		float pauseGameOrGameRuning;//for Pause is 0, for Run is 1
		
		if(isPauseGame){
			pauseGameOrGameRuning = 0;
		}else{
			pauseGameOrGameRuning = 1;
		}
		// A timeScale of 0 halts Time.time, deltaTime and physics, which stops the countdown, the
		// reset timer and the camera movement.
		Time.timeScale = pauseGameOrGameRuning;
	}

	public void switchMusic(){
		if(canMusic){

			// Resumes the track that matches the popup being shown.
			if(ScriptScorePopup.getIsEnabledPupUp()){
				ScriptSoundOnCamera.playResultBgMusic(true);
			}else{
				ScriptSoundOnCamera.playMainBgMusic(true);
			}

		}else{
			ScriptSoundOnCamera.pauseAllMusic();
		}
	}

	public void goToMainMenu(){
		actionBackForAndroid();
	}

	public void newGame(){
		// Each hide call also sets timeScale back to 1 before the level and the pieces are reset.
		showPausePopup(false);  
		showResultScreen(false);
		stopUpdateFunction = false;

		pauseActionInGame(false);

		initLevel();
		newBlow();
	}

	public void actionBackForAndroid(){
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		context.Call("closeActivityFromUnity");
	}

	public bool getCanSound(){
		
		return canSound;

	}
	public void setCanSound(bool newSound){
		
		canSound = newSound;

	}
	public bool getCanMusic(){
		
		return canMusic;

	}
	public void setCanMusic(bool newMusic){
		
		canMusic = newMusic;

	}
}
