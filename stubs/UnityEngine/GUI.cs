// A plain stand-in for the Unity engine (not a rebuilt engine): GUIText, GUITexture and the immediate GUI of OnGUI.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D : Object {}

	public class Material {
		public Color color = new Color (1, 1, 1);
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
		public GUIStyleState active = new GUIStyleState ();
		public GUIStyleState focused = new GUIStyleState ();
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle ();
	}

	public class GUIText : Behaviour {
		public string text = string.Empty;
		public Material material = new Material ();
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture2D texture;
	}

	public static class GUI {
		public static GUISkin defaultSkin = new GUISkin { name = "default" };
		public static GUISkin skin = defaultSkin;
		public static int depth;

		// The host's click for this frame, in GUI coordinates (origin top left), and what the last OnGUI pass drew.
		public static Vector2? click;
		public static List<string> drawn = new List<string> ();

		public static bool Button (Rect position, string text) {
			Texture2D background = skin.button.normal.background;
			drawn.Add ("button " + position + " " + skin.name + " " + (background == null ? "-" : background.name));
			if (click == null || click.Value.x < position.x || click.Value.x > position.x + position.width
				|| click.Value.y < position.y || click.Value.y > position.y + position.height)
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			drawn.Add ("texture " + position + " " + image.name);
		}

		public static void BeginGroup (Rect position) {
			drawn.Add ("group " + position);
		}

		public static void EndGroup () {
			drawn.Add ("end group");
		}
	}
}
