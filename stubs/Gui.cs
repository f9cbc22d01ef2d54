// Stand-in for the engine's immediate GUI: no renderer. Each control drawn is recorded in the
// frame's screen list, and a click from the start goes to the first clickable control that holds it.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class GUISkin {
		public GUIStyle box = new GUIStyle();
	}

	/// <summary>A control drawn in the frame: its kind, rectangle on the screen, text and value.</summary>
	public class Drawn {
		public string kind, text;
		public Rect rect;
		public float value;

		public override string ToString() {
			string shown = kind + " " + rect + " \"" + text + "\"";
			switch(kind) {
				case "Toggle": return shown + (value == 1 ? " on" : " off");
				case "Slider": return shown + " " + value.ToString(CultureInfo.InvariantCulture);
				case "Texture": return shown + " alpha " + value.ToString("0.##", CultureInfo.InvariantCulture);
			}
			return shown;
		}
	}

	public static class GUI {
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin = new GUISkin();
		internal static List<Drawn> drawn = new List<Drawn>();
		internal static bool clicked;
		internal static float clickX, clickY, layoutY;
		internal static Rect area;

		/// <summary>Records the control, inside the current layout area, and tells if it takes the click.</summary>
		internal static bool Draw(string kind, Rect r, string text, float value, bool clickable) {
			Drawn d = new Drawn { kind = kind, rect = new Rect(r.x + area.x, r.y + area.y, r.width, r.height), text = text, value = value };
			drawn.Add(d);
			if(!clickable || !clicked || !d.rect.Holds(clickX, clickY)) {
				return false;
			}
			clicked = false;
			return true;
		}

		public static bool Button(Rect position, string text) { return Draw("Button", position, text, 0, true); }
		public static bool Toggle(Rect position, bool value, string text) { return Draw("Toggle", position, text, value ? 1 : 0, true) != value; }
		public static void Box(Rect position, string text) { Draw("Box", position, text, 0, false); }
		public static void Label(Rect position, string text) { Draw("Label", position, text, 0, false); }
		public static void DrawTexture(Rect position, Texture2D image) { Draw("Texture", position, "", color.a, false); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if(Draw("Slider", position, "", value, true)) {
				Drawn d = drawn[drawn.Count - 1];
				value = leftValue + (clickX - d.rect.x) / d.rect.width * (rightValue - leftValue);
				d.value = value;
			}
			return value;
		}
	}

	/// <summary>Controls stack down their area, 20 px high each and 4 px apart.</summary>
	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {
			GUI.area = screenRect;
			GUI.layoutY = 0;
		}

		public static void EndArea() { GUI.area = new Rect(); }
		public static void Label(string text) { Next("Label", text, false); }
		public static void Label(string text, GUIStyle style) { Label(text); }
		public static bool Button(string text) { return Next("Button", text, true); }

		static bool Next(string kind, string text, bool clickable) {
			GUI.layoutY += 24;
			return GUI.Draw(kind, new Rect(0, GUI.layoutY - 24, GUI.area.width, 20), text, 0, clickable);
		}
	}
}
