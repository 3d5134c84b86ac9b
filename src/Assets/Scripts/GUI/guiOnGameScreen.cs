/*
 * Draws the in-game HUD. At Start it rescales the score and time GUITexture and GUIText elements
 * from a 640×960 reference layout to the real screen, then sets the score and time labels from the
 * Android system language. Each OnGUI pass then draws a pause button that asks GameLogic to show
 * the pause popup. initScaleRectTexture must run before any resize call, because the resize
 * methods multiply by the factors it stores. setIsShowPauseButton lets other code hide or show the
 * button.
 */
using UnityEngine;

[System.Serializable]
public class guiOnGameScreen : MonoBehaviour
{
	public Texture2D bgPause_active;
	public Texture2D bgPause_normal;

	public GUITexture bg_score;
	public GUIText NumberAddTime;
	public GUIText NumberScore;
	public GUIText NumberTime;
	public GUIText textScore;
	public GUIText textTime;

	public GameLogic ScriptGameLogic;

	private int defaultWidth = 640;
	private int defaultHeight = 960;
	private Rect kScaleScreen;
	private Vector2 scaleSizeTexture;
	private float depthElementOnGameScreen = 0.01f;

	private bool isShowButtonPause = true;

	public void Start ()
	{
		// The scale factors must exist before any element below is resized, since every resize
		// reads them.
		initScaleRectTexture ();

		updateSizeGuiTexture (bg_score);

		updateSizeGuiText (NumberAddTime);
		updateSizeGuiText (NumberScore);
		updateSizeGuiText (NumberTime);
		updateSizeGuiText (textScore);
		updateSizeGuiText (textTime);
		updateTextForLanguage ();

	}
		
	public virtual string getSyctemLanguage ()
	{	
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
	
		// Relies on the current Android activity exposing a Java method of this name that returns
		// a language code.
		return jo.Call<string> ("getSystemLanguage");
	}

	public virtual void updateTextForLanguage ()
	{
		string language = getSyctemLanguage ();
		print ("LANGUAGE - " + language);
		// The "ru" case leaves both labels as they were set in the scene, and any unlisted code
		// falls back to English.
		switch (language) {
		case "en":
			textScore.text = "Score";
			textTime.text = "Time";
			break;
		case "ru":
			break;
		case "cs":
			textScore.text = "Skóre";
			textTime.text = "čas";
			break;
		case "de":
			textScore.text = "Stand";
			textTime.text = "Zeit";
			break;
		case "fr":
			textScore.text = "Score";
			textTime.text = "Temps";				
			break;
		default:
			textScore.text = "Score";
			textTime.text = "Time";
			break;
		}
	}

	public virtual void OnGUI () 
	{	
		if (isShowButtonPause) {
			// The float 0.01 truncates to 0 when cast, so the button is drawn at depth 0.
			GUI.depth = (int)depthElementOnGameScreen;

			GUI.skin.button.active.background = bgPause_active;
			GUI.skin.button.normal.background = bgPause_normal;
		
			// Position uses the screen factors and size uses the texture factors. On a 1080×1920
			// screen (factors 1.6875 and 2) the button sits at (852.19, 40) with size 204.19×150.
			Rect rectButtonPause = new Rect (505 * kScaleScreen.x, 20 * kScaleScreen.y, 121 * scaleSizeTexture.x, 75 * scaleSizeTexture.y);
			if (GUI.Button (rectButtonPause, string.Empty))
				ScriptGameLogic.showPausePopup (true);
		}
	}
	
	public virtual void initScaleRectTexture ()
	{
		float scaleX = 1.0f * Screen.width / defaultWidth;
		float scaleY = 1.0f * Screen.height / defaultHeight;
		
		kScaleScreen = new Rect (scaleX, scaleY, scaleX, scaleY);
	 	
		// init scale for texture
		scaleSizeTexture.x = kScaleScreen.width;
		scaleSizeTexture.y = kScaleScreen.height;
	}
	
	public virtual void updateSizeGuiTexture (GUITexture texture)
	{
		// Multiplies the current inset, so each texture must be scaled only once; a second call
		// would scale it again.
		texture.pixelInset = new Rect (
			texture.pixelInset.x * kScaleScreen.x, 
			texture.pixelInset.y * kScaleScreen.y, 
			texture.pixelInset.width * scaleSizeTexture.x, 
			texture.pixelInset.height * scaleSizeTexture.y
			);
	}
	
	public virtual void updateSizeGuiText (GUIText text)
	{	
		text.pixelOffset = new Vector2 (
				text.pixelOffset.x * kScaleScreen.x, 
				text.pixelOffset.y * kScaleScreen.y
		);
		
		// Font size follows the horizontal factor and is truncated: 30 at a 1.6875 factor becomes
		// 50.
		text.fontSize = (int)(text.fontSize * kScaleScreen.x);
	}

	public virtual void setIsShowPauseButton (bool isShow)
	{
		isShowButtonPause = isShow;
	}
}
