// Stand-in for the game engine's immediate-mode GUI and gizmos (UnityEngine), not a renderer:
// each call is recorded in the frame's list (kind, name, screen rect), and a button is pressed
// when the frame's click falls in its rect, through GUI.matrix and BeginGroup.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static Stack<Vector3> groups = new Stack<Vector3>();

		static Vector3 origin { get { return groups.Count > 0 ? groups.Peek() : Vector3.zero; } }

		static bool Draw(string kind, string name, Rect r) {
			Vector3 min = matrix.MultiplyPoint(origin + new Vector3(r.x, r.y, 0));
			Vector3 max = matrix.MultiplyPoint(origin + new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			Engine.drawn.Add(kind + " " + name + " " + screen);
			Vector3? click = Engine.click;
			return click.HasValue && click.Value.x >= min.x && click.Value.x < max.x && click.Value.y >= min.y && click.Value.y < max.y;
		}

		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", image.name, position); }

		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", text + style.name, position); }

		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text + " " + style.normal.textColor, position); }

		/// <summary>
		/// A click inside the rect in that frame presses the button at once here, while Unity's
		/// GUI.Button returns true only when a press and its release both land on the button.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("Button", text + style.name, position); }

		public static bool Button(Rect position, Texture image) { return Draw("Button", image.name, position); }

		public static void BeginGroup(Rect position) { groups.Push(origin + new Vector3(position.x, position.y, 0)); }

		public static void EndGroup() { groups.Pop(); }
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) { Engine.gizmos.Add("DrawSphere " + color + " " + center + " " + radius); }

		public static void DrawWireSphere(Vector3 center, float radius) { Engine.gizmos.Add("DrawWireSphere " + color + " " + center + " " + radius); }

		public static void DrawLine(Vector3 from, Vector3 to) { Engine.gizmos.Add("DrawLine " + color + " " + from + " " + to); }
	}
}
