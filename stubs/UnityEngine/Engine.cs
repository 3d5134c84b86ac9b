// A plain stand-in for the Unity engine (not a rebuilt engine): the frame loop, time, input, the screen and the levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	// The host builds the levels into objects and calls Frame for each frame.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static AsyncOperation loading;
		static List<Routine> routines = new List<Routine> ();
		static int frameCount;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeTime;
			public int frame;
		}

		public static void Frame (float seconds) {
			if (loading != null) {
				if (loading.isDone)
					Application.LoadLevel (loading.level);
				else
					loading.progress = Math.Min (1, loading.progress + 0.25f);
			}
			frameCount++;
			// This only moves a body by its velocity each frame. There is no gravity, drag or
			// collision here, unlike Unity's physics.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> behaviours = Behaviours ();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && !behaviour.destroyed) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
				Call (behaviour, "Update", null);

			foreach (Routine routine in routines.ToArray ()) {
				if (routine.owner.destroyed)
					routines.Remove (routine);
				else if (routine.frame < frameCount && Time.time >= routine.resumeTime)
					Step (routine);
			}

			foreach (GameObject gameObject in objects) {
				Rigidbody body = gameObject.GetComponent<Rigidbody> ();
				if (body != null)
					gameObject.transform.position = gameObject.transform.position + body.velocity * Time.deltaTime;
			}

			GUI.drawn.Clear ();
			// Here OnGUI runs once per frame, after Update and the coroutines. Unity may call it
			// several times a frame, once for each GUI event.
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				GUI.skin = GUI.defaultSkin;
				Call (behaviour, "OnGUI", null);
			}

			Input.touches = new Touch[0];
			Input.keyDown = KeyCode.None;
			GUI.click = null;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject gameObject in objects)
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour)
						behaviours.Add ((MonoBehaviour)component);
			return behaviours;
		}

		// The engine finds Start, Update, OnGUI and the physics messages by their names.
		internal static void Call (MonoBehaviour behaviour, string methodName, object value) {
			if (behaviour == null || behaviour.destroyed)
				return;
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (behaviour, value == null ? null : new object[] { value });
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine) {
			routine.frame = frameCount;
			if (!routine.steps.MoveNext ())
				routines.Remove (routine);
			else if (routine.steps.Current is WaitForSeconds)
				routine.resumeTime = Time.time + ((WaitForSeconds)routine.steps.Current).seconds;
		}

		internal static void Clear () {
			objects.Clear ();
			routines.Clear ();
			loading = null;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// The host sets this frame's touch and key.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key) {
			return keyDown == key;
		}
	}

	public static class Screen {
		public static int width = 640;
		public static int height = 960;
		public static float dpi;
	}

	public static class QualitySettings {
		public static int antiAliasing;
	}

	public class AsyncOperation {
		public float progress;
		internal int level;

		public bool isDone { get { return progress >= 1; } }
	}

	public static class Application {
		// What the host registers as each level's scene.
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();

		/// <summary>
		/// This stub clears the level and builds the new one at once, inside this call. Unity's
		/// LoadLevel finishes the switch only after the current frame ends.
		/// </summary>
		public static void LoadLevel (int level) {
			Engine.Clear ();
			levels[level] ();
		}

		public static AsyncOperation LoadLevelAsync (int level) {
			Engine.loading = new AsyncOperation { level = level };
			return Engine.loading;
		}
	}
}
