/*
 * Loads scene 1 in the background and draws a progress bar with OnGUI while it loads. Positions
 * and sizes are laid out for a 640×960 screen and scaled to the real screen in Start, which also
 * rescales the background GUITexture. Escape asks the Android activity to close.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScene : MonoBehaviour {

	public float progress;
	public Vector2 pos = new Vector2(200, 320);
	public Vector2 size = new Vector2(283,450);
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;

	public GUITexture backgroundScreen;

	public AsyncOperation asyncLoad;

	private int defaultWidth = 640;
    private int defaultHeight = 960;

    private Rect kScaleScreen;
    private Vector2 scaleSizeTexture;

    private float endTime;
    private float secondsOnLoadLevel =2;

    public void OnGUI () {
    	updateLoadingBar();
    }

    public void Start () {
    	// OnGUI polls this operation every GUI event.
    	asyncLoad = Application.LoadLevelAsync(1);

    	initScaleRectTexture();
		updateSizeGuiTexture(backgroundScreen);
		endTime = Time.time + secondsOnLoadLevel;

	}

	public void drawingProgressBar(float progress){
		// Example on a 1280×1920 screen: scale 2, so pos becomes (400, 640) and size becomes
		// 566×900.
		Rect position = new Rect(pos.x*kScaleScreen.x,pos.y*kScaleScreen.y, size.x*scaleSizeTexture.x, size.y*scaleSizeTexture.y);

		GUI.DrawTexture(position, progressBarEmpty);
		// The group clips the full texture to height*progress, so only its top part shows.
		GUI.BeginGroup (new Rect (position.x, position.y, position.width, position.height*progress));
		GUI.DrawTexture (new Rect (0, 0, position.width, position.height), progressBarFull);
		GUI.EndGroup ();
	}

	public void updateLoadingBar(){
		// Passing 1 - progress shrinks the filled part as loading goes on: at progress 0.25, 75%
		// of the height shows the full texture.
		drawingProgressBar(1-asyncLoad.progress);
		print(asyncLoad.progress);

		if(asyncLoad.isDone){
			drawingProgressBar(0.1f);
		}

	}

	public void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) ) { 
			actionBackForAndroid();
		} 
		
	}

	public void actionBackForAndroid(){
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		context.Call("closeActivityFromUnity");
	}

	public void initScaleRectTexture(){
		// 1f* forces float division; integer division would give 0 on screens smaller than
		// 640×960.
		float scaleX = 1f*Screen.width/defaultWidth;
		float scaleY = 1f*Screen.height/defaultHeight;
		
		kScaleScreen = new Rect(scaleX,scaleY,scaleX,scaleY);

		scaleSizeTexture.x = kScaleScreen.width;
		scaleSizeTexture.y = kScaleScreen.height;
	}

	public void updateSizeGuiTexture(GUITexture texture){
		// Scales the inset as it currently is, so a second call would scale it again.
		texture.pixelInset = new Rect(texture.pixelInset.x*kScaleScreen.x,
									  texture.pixelInset.y*kScaleScreen.y,
									  texture.pixelInset.width*kScaleScreen.x,
									  texture.pixelInset.height*kScaleScreen.y);
	}
}
