/*
 * Shows the end-of-game score popup. Start hides its textures and texts, reads the Android system
 * language to pick labels, a title texture and the new-game skin, then scales every element from a
 * 640×960 reference layout. The player's score is kept as text in textResultPlayer through
 * setResultPlayer. showPopUp(true) makes the elements visible and posts that score through an
 * Android activity call. initValueTextAllResultPlayer compares the score with the best score
 * stored by the activity. While the popup is shown, OnGUI draws home and new-game buttons that
 * call GameLogic.
 */
using UnityEngine;

[System.Serializable]
public class guiOnScorePopUp : MonoBehaviour {

	public GUITexture backgroundScore;

	public GUITexture bgTextScore;
	public GUITexture textScore;

	public GUITexture bgResult;
	public GUIText textResult;
	public GUIText TextBestResult;
	public GUIText textResultPlayer;	
	public GUIText textValueBestResult;

	public Texture2D textScore_ru;
	public Texture2D textScore_en;
	public Texture2D textScore_ge;
	public Texture2D textScore_fr;
	public Texture2D textScore_ch;

	public GUISkin skinHomeButton;

	public GUISkin skinNewGame_ru;
	public GUISkin skinNewGame_en;
	public GUISkin skinNewGame_fr;
	public GUISkin skinNewGame_ch;
	public GUISkin skinNewGame_ge;
	private GUISkin skinNewGame;

	public GUISkin skinGoogleLogIn;
	public GUISkin skinGoogleLogOut;

	public GameLogic ScriptGameLogic;
	
	private int defaultWidth = 640;
	private int defaultHeight = 960;
	private Rect kScaleScreen;
	private Vector2 scaleSizeTexture;
	private float depthElementOnPaseScreen = 0.8f;

	private bool isEnabledPupUp = false;

	public void Start ()
	{	
		isEnabledPupUp = false;
		// The popup starts hidden, and showPopUp turns it on later.
		enabledPupup (isEnabledPupUp);

		initScaleRectTexture ();	
		// The language is picked before scaling. Picking only swaps texts, textures and skins, so
		// this order does not affect any size.
		updateTextForLanguage ();

		updateSizeGuiTexture (backgroundScore);
		updateSizeGuiTexture (bgTextScore);
		updateSizeGuiTexture (textScore);
		updateSizeGuiTexture (bgResult);
		updateSizeGuiText (textResult);
		updateSizeGuiText (TextBestResult);
		updateSizeGuiText (textResultPlayer);
		updateSizeGuiText (textValueBestResult);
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
		// "ru" keeps the scene texts for both labels and only swaps the skin and the title
		// texture. Unknown codes use English.
		switch (language) {
		case "en":	
			textResult.text = "Total:";
			TextBestResult.text = "Best result:";
			skinNewGame = skinNewGame_en;

			textScore.texture = textScore_en;
			break;
		case "ru":				
			skinNewGame = skinNewGame_ru;

			textScore.texture = textScore_ru;
			break;
		case "cs":			
			textResult.text = "Celkem:";
			TextBestResult.text = "Nejlepší výsledek:";
			skinNewGame = skinNewGame_ch;

			textScore.texture = textScore_ch;
			break;
		case "de":			
			textResult.text = "Resultat:";
			TextBestResult.text = "Bestleistung:";
			skinNewGame = skinNewGame_ge;

			textScore.texture = textScore_ge;
			break;
		case "fr":
			textResult.text = "Bilan:";
			TextBestResult.text = "Meilleur résultat:";
			skinNewGame = skinNewGame_fr;

			textScore.texture = textScore_fr;
			break;
		default:
			textResult.text = "Total:";
			TextBestResult.text = "Best result:";
			skinNewGame = skinNewGame_en;

			textScore.texture = textScore_en;
			break;
		}
	}
	
	public virtual void initValueTextAllResultPlayer ()
	{
		// An empty string means the activity has no stored best score yet.
		string bestResult = getBestResult ();
		if (bestResult.Length != 0) {
			// Both values must be integer strings, or int.Parse throws. With a stored 120 and a
			// player score of 150, 150 is saved and shown. With a stored 200, 200 is shown and
			// nothing is saved. A tie keeps the stored value.
			if (int.Parse (bestResult) < int.Parse (textResultPlayer.text)) {
				setBestResult (textResultPlayer.text);
				textValueBestResult.text = textResultPlayer.text;
			} else 
				textValueBestResult.text = bestResult;
		} else {
			// The first recorded result becomes the best result.
			setBestResult (textResultPlayer.text);
			textValueBestResult.text = textResultPlayer.text;
		}
	}

	public virtual string getBestResult ()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				
		// The best score comes back from the Android activity as a string, so the comparison above
		// parses it.
		return jo.Call<string> ("getBestResult");
	}

	public virtual void setBestResult (string score)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				
		jo.Call ("setBestResult", score);
	}

	public virtual void postScore (string score)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

		// Passes the score string to the activity's postScore method.
		jo.Call ("postScore", score);
	}

	public virtual void OnGUI () 
	{				
		if (isEnabledPupUp) {
			Rect buttonPos;
			
			GUI.skin = skinHomeButton;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (60, 567, 154, 94));
			if (GUI.Button (buttonPos, string.Empty)) 
				ScriptGameLogic.goToMainMenu ();
			
			GUI.skin = skinNewGame;
			// init rect
			buttonPos = scaleRectForScreen (new Rect (248, 563, 318, 104));
			if (GUI.Button (buttonPos, string.Empty)) 				
				ScriptGameLogic.newGame ();
			
		}
	}
			
	public virtual Rect scaleRectForScreen (Rect rect)
	{
		return new Rect (rect.x * kScaleScreen.x, rect.y * kScaleScreen.y, rect.width * scaleSizeTexture.x, rect.height * scaleSizeTexture.y);
	}

	public virtual void Update ()
	{}
	
	public virtual void setResultPlayer (string score)
	{
		textResultPlayer.text = score;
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
		
		// Unlike the in-game screen, font size here follows the vertical factor: 30 at a factor of
		// 2.0 becomes 60, truncated to int.
		text.fontSize = (int)(text.fontSize * kScaleScreen.y);
	}
	
	public virtual void showPopUp (bool isShowPopup)
	{		
		isEnabledPupUp = isShowPopup;
		enabledPupup (isEnabledPupUp);

		// The score is posted only when the popup opens, once per showPopUp(true) call, so
		// textResultPlayer must already hold the final score.
		if (isShowPopup) 
			postScore (textResultPlayer.text);		
	}
	
	public virtual void enabledPupup (bool isEnabled)
	{	
		// Visibility covers both the GUITextures and the GUITexts. The buttons are gated
		// separately by isEnabledPupUp in OnGUI.
		backgroundScore.enabled = isEnabled;
		bgTextScore.enabled = isEnabled;
		textScore.enabled = isEnabled;

		bgResult.enabled = isEnabled;
		textResult.enabled = isEnabled;
		textResultPlayer.enabled = isEnabled;
		TextBestResult.enabled = isEnabled;
		textValueBestResult.enabled = isEnabled;
	}
	
	public virtual bool getIsEnabledPupUp ()
	{
		return isEnabledPupUp;
	}
}
