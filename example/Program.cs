// The host: builds level 0, then plays the phone's touch screen and back key from typed commands,
// runs the frames they ask for and prints the screen after each.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Every Engine.Frame call advances by this 1/30 s step. For example, "wait 2" runs 60 frames.
	/// </summary>
	const float frame = 1f / 30;

	public static void Main (string[] args) {
		// Vector3, Rect and Color text are built with string.Format. Color passes no culture, so
		// setting the invariant culture keeps a '.' decimal point in all printed numbers.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length > 0) {
			// The first argument is a size such as "640x960": width before the 'x', height after.
			string[] size = args[0].Split ('x');
			Screen.width = int.Parse (size[0]);
			Screen.height = int.Parse (size[1]);
		}
		Start ();
		Console.Write (Show ());
		string line;
		// The loop stops once the activity reports it has finished or the input reaches end of
		// stream.
		while (!UnityPlayerActivity.finished && (line = Console.ReadLine ()) != null) {
			Run (line);
			Console.Write (Show ());
		}
	}

	/// <summary>
	/// timeScale and finished are reset so that Start can run again. One frame runs before Main's
	/// first Show.
	/// </summary>
	public static void Start () {
		Time.timeScale = 1;
		UnityPlayerActivity.finished = false;
		Levels.Register ();
		Application.LoadLevel (0);
		Engine.Frame (frame);
	}

	public static void Run (string line) {
		string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// The key is the first word plus "/" plus the argument count, so "tap 100 200" becomes
		// "tap/2". A blank line keeps the line itself and ends in the default case.
		string command = words.Length == 0 ? line : words[0] + "/" + (words.Length - 1);
		// swipe takes any odd word count of five or more: a start point, then one or more further
		// points.
		if (words.Length >= 5 && words.Length % 2 == 1 && words[0] == "swipe")
			command = "swipe";
		// n[i - 1] holds word i. If any argument does not parse, the command becomes the whole
		// line and goes to "unknown command".
		float[] n = new float[words.Length];
		for (int i = 1; i < words.Length; i++)
			if (!float.TryParse (words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]))
				command = line;
		GameLogic logic = Find<GameLogic> ();
		switch (command) {
		case "tap/2":
			// A tap takes two frames: Began, then Ended at the same point.
			Touch (TouchPhase.Began, n[0], n[1], 0, 0);
			Touch (TouchPhase.Ended, n[0], n[1], 0, 0);
			break;
		case "swipe":
			// Trace "swipe 0 0 10 20 30 50": Began at (0, 0); Moved to (10, 20) with delta (10,
			// 20); Moved to (30, 50) with delta (20, 30); Ended at (30, 50).
			Touch (TouchPhase.Began, n[0], n[1], 0, 0);
			for (int i = 2; i < words.Length - 1; i += 2)
				Touch (TouchPhase.Moved, n[i], n[i + 1], n[i] - n[i - 2], n[i + 1] - n[i - 1]);
			Touch (TouchPhase.Ended, n[words.Length - 3], n[words.Length - 2], 0, 0);
			break;
		case "click/2":
			// The click is in GUI coordinates with the origin at the top left. The first
			// GUI.Button whose rectangle holds it returns true and clears it.
			GUI.click = new Vector2 (n[0], n[1]);
			Engine.Frame (frame);
			Engine.Frame (frame);
			break;
		case "back/0":
			// The Escape key stands for the phone's back key for one frame.
			Input.keyDown = KeyCode.Escape;
			Engine.Frame (frame);
			break;
		case "goal/0":
			// This acts as the physics trigger, sending the washer's Collider to every behaviour
			// on the goal object.
			Find<TrigerAddTime> ().gameObject.SendMessage ("OnTriggerEnter", logic.washer.GetComponent<Collider> ());
			Engine.Frame (frame);
			break;
		case "bump/0":
			Find<soundTouchWasher> ().gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = logic.washer });
			Engine.Frame (frame);
			break;
		case "wait/1":
			// The wait runs Math.Round (seconds × 30) frames: 1.5 gives 45 frames, and 0.01 gives
			// 0, so no frame runs.
			for (int i = 0; i < Math.Round (n[0] / frame); i++)
				Engine.Frame (frame);
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static void Touch (TouchPhase phase, float x, float y, float dx, float dy) {
		// Each call replaces the whole touch list with one touch, so every phase gets its own
		// frame.
		Input.touches = new Touch[] { new Touch { phase = phase, position = new Vector2 (x, y), deltaPosition = new Vector2 (dx, dy) } };
		Engine.Frame (frame);
	}

	/// <summary>
	/// This returns the component from the first object, in Engine.objects order, that has a T. It
	/// returns null if no object has one, as in the loading scene.
	/// </summary>
	public static T Find<T> () where T : Component {
		foreach (GameObject gameObject in Engine.objects)
			if (gameObject.GetComponent<T> () != null)
				return gameObject.GetComponent<T> ();
		return null;
	}

	public static string Show () {
		StringBuilder screen = new StringBuilder ();
		foreach (GameObject gameObject in Engine.objects) {
			GUIText text = gameObject.GetComponent<GUIText> ();
			GUITexture texture = gameObject.GetComponent<GUITexture> ();
			AudioSource sound = gameObject.GetComponent<AudioSource> ();
			if (text != null && text.enabled)
				screen.AppendLine ("text " + gameObject.name + " \"" + text.text + "\" " + text.material.color + " size " + text.fontSize + " at " + (Vector3)text.pixelOffset);
			if (texture != null && texture.enabled)
				screen.AppendLine ("texture " + gameObject.name + " " + texture.texture.name + " at " + texture.pixelInset);
			if (sound != null && sound.isPlaying)
				screen.AppendLine ("playing " + gameObject.name);
		}
		foreach (string drawn in GUI.drawn)
			screen.AppendLine ("gui " + drawn);
		GameLogic logic = Find<GameLogic> ();
		if (logic != null) {
			Animation animation = logic.galkiper.GetComponent<Animation> ();
			screen.AppendLine ("puck " + logic.washer.transform.position + " scale " + logic.washer.transform.localScale);
			screen.AppendLine ("camera " + logic.MainCamera.transform.position);
			screen.AppendLine ("goalkeeper " + logic.galkiper.transform.position + " blended " + animation.blended);
			screen.AppendLine ("goal marker " + Find<TrigerAddTime> ().addGoal.transform.position);
			// Clearing blended makes each Show list only the Blend calls made since the previous
			// Show.
			animation.blended = string.Empty;
		}
		screen.AppendLine ("anti-aliasing " + QualitySettings.antiAliasing + ", best result \"" + UnityPlayerActivity.getBestResult () + "\", posted " + string.Join (" ", UnityPlayerActivity.postedScores));
		if (UnityPlayerActivity.finished)
			screen.AppendLine ("activity closed");
		return screen.ToString ();
	}
}
