/*
 * Runs the pause popup. Start hides its background and title textures, scales them from a 640×960
 * reference layout, and picks per-language skins and the title texture from the Android system
 * language. While showPopUp(true) has set the visible flag, OnGUI draws sound, music, main-menu,
 * new-game and resume buttons and sends each click to GameLogic. The sound and music buttons show
 * their state by swapping their skin's normal and active backgrounds. knowCanSound and
 * knowCanMusic read that state back by comparing the current background against the default
 * textures.
 */
using UnityEngine;

[System.Serializable]
public class guiOnPausePopup : MonoBehaviour {

	public GUITexture backgroundPause;
	public GUITexture textPause;
	public GUITexture bg_textPause;
	public Texture2D textPause_ch;
	public Texture2D textPause_other;
	public Texture2D textPause_ru;
	public GUISkin skinSoundButton;
	public GUISkin skinMusicButton;
	public GUISkin skinHomeButton;

	public GUISkin skinNewGame_ru;
	public GUISkin skinNewGame_en;
	public GUISkin skinNewGame_fr;
	public GUISkin skinNewGame_ch;
	public GUISkin skinNewGame_ge;
	private GUISkin skinNewGame;

	public GUISkin skinResume_ru;
	public GUISkin skinResume_en;
	public GUISkin skinResume_fr;
	public GUISkin skinResume_ch;
	public GUISkin skinResume_ge;
	private GUISkin skinResume;

	public Texture2D defaultCanMusic;
	public Texture2D defaultCanSound;

	public GameLogic ScriptGameLogic;
	
	private int defaultWidth = 640;
	private int defaultHeight = 960;
	private Rect kScaleScreen;
	private Vector2 scaleSizeTexture;
	private float depthElementOnPaseScreen = 0.8f;

	private bool isEnabledPupUp = false;

	public void Start ()
	{	
		// The popup starts hidden, so its textures are turned off before anything is scaled.
		isEnabledPupUp = false;
		enabledPupup (isEnabledPupUp);

		initScaleRectTexture ();
		updateSizeGuiTexture (backgroundPause);
		updateSizeGuiTexture (textPause);
		updateSizeGuiTexture (bg_textPause);	

		updateTextForLanguage ();
	}

	public virtual string getSyctemLanguage ()
	{	
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		
		return jo.Call<string> ("getSystemLanguage");
	}

	public virtual void updateTextForLanguage ()
	{
		string language = getSyctemLanguage ();
		// Codes without a case fall back to the English skins. "cs" uses the _ch assets and "de"
		// the _ge ones.
		switch (language) {
		case "en":
			skinNewGame = skinNewGame_en;
			skinResume = skinResume_en;
			textPause.texture = textPause_other;
			break;
		case "ru":
			skinNewGame = skinNewGame_ru;
			skinResume = skinResume_ru;
			textPause.texture = textPause_ru;
			break;
		case "cs":
			skinNewGame = skinNewGame_ch;
			skinResume = skinResume_ch;
			textPause.texture = textPause_ch;
			break;
		case "de":
			skinNewGame = skinNewGame_ge;
			skinResume = skinResume_ge;
			textPause.texture = textPause_other;
			break;
		case "fr":
			skinNewGame = skinNewGame_fr;
			skinResume = skinResume_fr;
			textPause.texture = textPause_other;
			break;
		default:
			skinNewGame = skinNewGame_en;
			skinResume = skinResume_en;
			textPause.texture = textPause_other;
			break;
		}
	}
	
	public virtual void OnGUI () 
	{				
		if (isEnabledPupUp) {
			Rect buttonPos;
			
			// GUI.skin is global for the OnGUI pass, so each button is drawn with the skin
			// assigned just before it, and the order of these assignments matters.
			GUI.skin = skinSoundButton;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (61, 738, 160, 97));
			if (GUI.Button (buttonPos, string.Empty)) 				
				switchSound (); 
			
			GUI.skin = skinMusicButton;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (418, 738, 160, 97));
			if (GUI.Button (buttonPos, string.Empty))
				switchMusic ();
			
			GUI.skin = skinHomeButton;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (80, 487, 154, 94));
			if (GUI.Button (buttonPos, string.Empty)) 
				ScriptGameLogic.goToMainMenu ();
			
			GUI.skin = skinNewGame;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (248, 483, 318, 104));
			if (GUI.Button (buttonPos, string.Empty)) 				
				ScriptGameLogic.newGame ();
			GUI.skin = skinResume;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (86, 300, 484, 110));
			// Resume hides this popup through GameLogic instead of clearing the flag here.
			if (GUI.Button (buttonPos, string.Empty))
				ScriptGameLogic.showPausePopup (false);		
		}
	}
		
	public virtual void switchSound() 
	{	
		Texture2D focused;

		// Swaps the normal and active backgrounds through a temporary, so the pressed image
		// becomes the idle one, and focused also takes the old idle image. GameLogic's sound flag
		// is then inverted.
		focused = skinSoundButton.button.normal.background;
		skinSoundButton.button.focused.background = skinSoundButton.button.normal.background;
		skinSoundButton.button.normal.background = skinSoundButton.button.active.background;
		skinSoundButton.button.active.background = focused;
		ScriptGameLogic.setCanSound (!ScriptGameLogic.getCanSound ());
	}
	
	public virtual void switchMusic() 
	{			
		Texture2D focused;
		
		focused = skinMusicButton.button.normal.background;
		skinMusicButton.button.focused.background = skinMusicButton.button.normal.background;
		skinMusicButton.button.normal.background = skinMusicButton.button.active.background;
		skinMusicButton.button.active.background = focused;
		
		ScriptGameLogic.setCanMusic (!ScriptGameLogic.getCanMusic ());
		// switchMusic runs after the music flag has been inverted.
		ScriptGameLogic.switchMusic ();
	}

	public virtual bool knowCanMusic ()
	{
		// True while the idle image is the default music texture. Each switchMusic call swaps the
		// idle image, so the result changes with each swap.
		return skinMusicButton.button.normal.background == defaultCanMusic;
	}

	public virtual bool knowCanSound ()
	{
		return skinSoundButton.button.normal.background == defaultCanSound;
	}
		
	public virtual Rect scaleRectForScreen (Rect rect)
	{
		// Applies the same scaling as the HUD: x and y use the screen factors, width and height
		// use the texture factors, and both sets hold equal values.
		return new Rect (rect.x * kScaleScreen.x, rect.y * kScaleScreen.y, rect.width * scaleSizeTexture.x, rect.height * scaleSizeTexture.y);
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
		// Scales the current inset, so each texture must be scaled exactly once, which Start does.
		texture.pixelInset = new Rect (
			texture.pixelInset.x * kScaleScreen.x, 
			texture.pixelInset.y * kScaleScreen.y, 
			texture.pixelInset.width * scaleSizeTexture.x, 
			texture.pixelInset.height * scaleSizeTexture.y
		);
	}
	
	public virtual void showPopUp (bool isShowPopup)
	{		
		// The flag gates the OnGUI buttons while enabledPupup toggles the textures, so both have
		// to change together.
		isEnabledPupUp = isShowPopup;
		enabledPupup (isEnabledPupUp);
	}
	
	public virtual void enabledPupup (bool isEnabled)
	{	
		backgroundPause.enabled = isEnabled;
		textPause.enabled = isEnabled;
		bg_textPause.enabled = isEnabled;
	}
	
	public virtual bool getIsEnabledPupUp ()
	{
		return isEnabledPupUp;
	}
}
