// A plain stand-in for the phone: Unity's Android bridge, and the game's Android activity behind it
// (its SDK level, maker, language, saved best result, the Play Games leaderboard and finishing), not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class AndroidJNI {
		public static IntPtr FindClass (string name) {
			return name == "android.os.Build$VERSION" ? (IntPtr)1 : IntPtr.Zero;
		}

		public static IntPtr GetStaticFieldID (IntPtr clazz, string name, string sig) {
			return clazz == (IntPtr)1 && name == "SDK_INT" ? (IntPtr)1 : IntPtr.Zero;
		}

		public static int GetStaticIntField (IntPtr clazz, IntPtr fieldID) {
			return fieldID == (IntPtr)1 ? UnityPlayerActivity.SDK_INT : 0;
		}
	}

	public class AndroidJavaObject {
		// UnityPlayer.currentActivity: the one Java object the scripts reach.
		public T GetStatic<T> (string fieldName) {
			// fieldName is ignored here. Unity reads the named static field.
			return (T)(object)new AndroidJavaObject ();
		}

		public void Call (string methodName, params object[] args) {
			Call<object> (methodName, args);
		}

		// Each call goes by its name to the activity's method, as JNI would.
		public T Call<T> (string methodName, params object[] args) {
			return (T)typeof (UnityPlayerActivity).GetMethod (methodName).Invoke (null, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		/// <summary>
		/// className is ignored here. Unity looks up the named Java class.
		/// </summary>
		public AndroidJavaClass (string className) {}
	}

	// The game's activity on the phone.
	public static class UnityPlayerActivity {
		public static int SDK_INT = 19;
		public static bool samsung;
		public static string bestResultPath = "bestResult.txt";
		public static List<string> postedScores = new List<string> ();
		public static bool finished;

		public static bool isSamsung () {
			return samsung;
		}

		public static string getSystemLanguage () {
			string language = (Environment.GetEnvironmentVariable ("LANG") ?? string.Empty).Split ('_', '.')[0];
			return language.Length == 2 ? language : "en";
		}

		public static string getBestResult () {
			return File.Exists (bestResultPath) ? File.ReadAllText (bestResultPath) : string.Empty;
		}

		public static void setBestResult (string score) {
			File.WriteAllText (bestResultPath, score);
		}

		// The Play Games leaderboard: keeps the scores posted, with no sign-in.
		public static void postScore (string score) {
			postedScores.Add (score);
		}

		public static void closeActivityFromUnity () {
			finished = true;
		}
	}
}
