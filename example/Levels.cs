// The two levels, wired as Unity's scene files would wire them: level 0 the loading scene, level 1 the game.
using System.Reflection;
using UnityEngine;

public static class Levels {

	public static void Register () {
		// Program.Start calls Register before Application.LoadLevel (0), so slots 0 and 1 must
		// hold these builders before either index is loaded.
		Application.levels[0] = Loading;
		Application.levels[1] = Game;
	}

	static void Loading () {
		// Fill has to come after backgroundScreen is set: it skips any field that is not null, so
		// only the fields left unset get blank placeholders.
		LoadingScene loading = new GameObject ("LoadingScene").AddComponent<LoadingScene> ();
		loading.backgroundScreen = Texture ("backgroundScreen", 0, 0, 640, 960);
		Fill (loading);
	}

	/// <summary>
	/// The objects are created first, then cross-wired through their ScriptGameLogic and GUI
	/// fields, then passed to Fill. The sound and music skins are changed last.
	/// </summary>
	static void Game () {
		GameLogic logic = new GameObject ("GameLogic").AddComponent<GameLogic> ();

		GameObject camera = new GameObject ("Main Camera");
		// The camera, the washer and the goalkeeper all share x 2.13.
		camera.transform.position = new Vector3 (2.13f, 1, -4);
		logic.MainCamera = camera.AddComponent<Camera> ();
		logic.ScriptSoundOnCamera = camera.AddComponent<soundOnCamera> ();

		logic.washer = new GameObject ("washer");
		logic.washer.tag = "Washer";
		logic.washer.transform.position = new Vector3 (2.13f, 0, -2);
		// The Collider added here is the one that the host's "goal" command sends to the goal's
		// OnTriggerEnter.
		logic.washer.AddComponent<Rigidbody> ();
		logic.washer.AddComponent<Collider> ();
		TouchPuck puck = logic.washer.AddComponent<TouchPuck> ();

		logic.galkiper = new GameObject ("galkiper");
		logic.galkiper.transform.position = new Vector3 (2.13f, 0, 2.5f);
		// Program.Show reads this Animation's blended text after each command and then clears it.
		logic.galkiper.AddComponent<Animation> ();
		logic.galkiper.AddComponent<Galkiper> ();

		TrigerAddTime goal = new GameObject ("goal").AddComponent<TrigerAddTime> ();
		// Program.Show prints this object's position as "goal marker".
		goal.addGoal = new GameObject ("addGoal");

		soundTouchWasher board = new GameObject ("board").AddComponent<soundTouchWasher> ();

		guiOnGameScreen screen = new GameObject ("guiOnGameScreen").AddComponent<guiOnGameScreen> ();
		// bg_score covers the band from y 860 to 960 (860 + 100). The score and time texts sit at
		// 910 inside it, and NumberAddTime sits at its lower edge.
		screen.bg_score = Texture ("bg_score", 0, 860, 640, 100);
		screen.textScore = Text ("textScore", 30, 910, 30);
		screen.NumberScore = Text ("NumberScore", 150, 910, 40);
		screen.textTime = Text ("textTime", 320, 910, 30);
		screen.NumberTime = Text ("NumberTime", 420, 910, 40);
		screen.NumberAddTime = Text ("NumberAddTime", 420, 860, 30);
		// The same GUIText objects are shared with logic and goal, so a write through either
		// reference changes the one text that Show prints.
		logic.numberScore = screen.NumberScore;
		logic.numberTimer = screen.NumberTime;
		goal.textAddTime = screen.NumberAddTime;

		guiOnPausePopup pause = new GameObject ("guiOnPausePopup").AddComponent<guiOnPausePopup> ();
		pause.backgroundPause = Texture ("backgroundPause", 0, 0, 640, 960);
		// The text box spans x 120 to 520, centred on 320 in the 640-wide screen. textPause is
		// inset by 50 on each side (170 to 470) and by 30 from the bottom (590 − 560).
		pause.bg_textPause = Texture ("bg_textPause", 120, 560, 400, 140);
		pause.textPause = Texture ("textPause", 170, 590, 300, 80);

		guiOnScorePopUp score = new GameObject ("guiOnScorePopUp").AddComponent<guiOnScorePopUp> ();
		score.backgroundScore = Texture ("backgroundScore", 0, 0, 640, 960);
		// This uses the same 50 and 30 insets as the pause box, moved up by 80.
		score.bgTextScore = Texture ("bgTextScore", 120, 640, 400, 140);
		score.textScore = Texture ("textScore", 170, 670, 300, 80);
		// The two result rows, at 540 and 460, both lie inside bgResult's band from 420 to 600.
		score.bgResult = Texture ("bgResult", 100, 420, 440, 180);
		score.textResult = Text ("textResult", 130, 540, 36);
		score.textResultPlayer = Text ("textResultPlayer", 400, 540, 36);
		score.TextBestResult = Text ("TextBestResult", 130, 460, 36);
		score.textValueBestResult = Text ("textValueBestResult", 400, 460, 36);

		logic.ScriptPausePopup = pause;
		logic.ScriptGuiOnGameScreen = screen;
		logic.ScriptScorePopup = score;
		logic.ScriptSoundOnCamera.ScriptGameLogic = logic;
		puck.ScriptGameLogic = logic;
		goal.ScriptGameLogic = logic;
		board.ScriptGameLogic = logic;
		screen.ScriptGameLogic = logic;
		pause.ScriptGameLogic = logic;
		score.ScriptGameLogic = logic;
		// Each script gets blank Texture2D, GUISkin and AudioSource values for its public fields
		// that are still null. The wiring above is kept because Fill never replaces a value.
		foreach (MonoBehaviour script in new MonoBehaviour[] { logic.ScriptSoundOnCamera, puck, goal, board, screen, pause, score })
			Fill (script);

		// The sound and music buttons start on: normal and focused show "on", active shows "off".
		Switch (pause.skinSoundButton, pause.defaultCanSound, "soundOff");
		// Switch runs after the Fill loop, so the skin and texture it edits are the ones Fill
		// supplied if they were left null.
		Switch (pause.skinMusicButton, pause.defaultCanMusic, "musicOff");
	}

	/// <summary>
	/// normal and focused share the one "on" texture object. active gets a new texture named, for
	/// example, "soundOff". GUI.Button prints only the normal background's name.
	/// </summary>
	static void Switch (GUISkin skin, Texture2D on, string off) {
		skin.button.normal.background = on;
		skin.button.active.background = new Texture2D { name = off };
		skin.button.focused.background = on;
	}

	/// <summary>
	/// This makes a new scene object of that name carrying one GUIText at the given pixel offset
	/// and font size.
	/// </summary>
	static GUIText Text (string name, float x, float y, int fontSize) {
		GUIText text = new GameObject (name).AddComponent<GUIText> ();
		text.pixelOffset = new Vector2 (x, y);
		text.fontSize = fontSize;
		return text;
	}

	/// <summary>
	/// The placeholder texture takes the object's name, so Show prints, for example, "texture
	/// bg_score bg_score at (0, 860, 640, 100)".
	/// </summary>
	static GUITexture Texture (string name, float x, float y, float width, float height) {
		GUITexture texture = new GameObject (name).AddComponent<GUITexture> ();
		texture.pixelInset = new Rect (x, y, width, height);
		texture.texture = new Texture2D { name = name };
		return texture;
	}

	// Art and sounds that no scene gives here: blank placeholders named after their field.
	static void Fill (MonoBehaviour script) {
		// GetFields () with no flags returns public fields only, static ones included. Private
		// fields are never filled.
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			// A field that already holds a value is skipped, so explicit assignments survive and a
			// second Fill changes nothing.
			if (field.GetValue (script) != null)
				continue;
			// The type is matched exactly, so a field declared as a subclass or base class of
			// these types stays null.
			if (field.FieldType == typeof (Texture2D))
				field.SetValue (script, new Texture2D { name = field.Name });
			else if (field.FieldType == typeof (GUISkin))
				field.SetValue (script, new GUISkin { name = field.Name });
			else if (field.FieldType == typeof (AudioSource))
				field.SetValue (script, new GameObject (script.gameObject.name + "." + field.Name).AddComponent<AudioSource> ());
		}
	}
}
