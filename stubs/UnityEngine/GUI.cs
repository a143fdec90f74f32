// A plain stand-in for the engine's immediate mode GUI: it records what is drawn for the host to
// print, and presses and fills in what the host's person clicked and typed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin { }

	public class GUIStyle { }

	public class GUILayoutOption { }

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public delegate void WindowFunction (int id);

		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static string lastLabel;

		// The rectangle is recorded in screen pixels, through the groups and the matrix's scale.
		internal static void Record (string kind, string text, Rect rect)
		{
			float x = matrix[0, 0], y = matrix[1, 1];
			Engine.drawn.Add((kind, text, new Rect(x * (rect.x + offset.x) + matrix[0, 3], y * (rect.y + offset.y) + matrix[1, 3], x * rect.width, y * rect.height)));
		}

		internal static bool Pressed (string text)
		{
			if (Engine.click != text)
				return false;
			Engine.click = null;
			return true;
		}

		public static void DrawTexture (Rect position, Texture image) => Record("Texture", image ? image.name : "", position);

		public static void BeginGroup (Rect position, Texture background = null)
		{
			if (background)
				DrawTexture(position, background);
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup () => offset = groups.Pop();

		// Calls the window's function at once, inside the window's rectangle.
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", text, clientRect);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static void Label (Rect position, string text, GUIStyle style = null)
		{
			lastLabel = text;
			Record("Label", text, position);
		}

		public static string TextField (Rect position, string text)
		{
			if (Engine.typeLabel != null && Engine.typeLabel == lastLabel)
			{
				text = Engine.typeText;
				Engine.typeLabel = null;
			}
			Record("TextField", text, position);
			return text;
		}

		public static bool Button (Rect position, string text)
		{
			Record("Button", text, position);
			return Pressed(text);
		}
	}

	// Layout does not place anything here: its controls are recorded at their group's corner.
	public static class GUILayout
	{
		public static void BeginHorizontal (params GUILayoutOption[] options) { }
		public static void EndVertical () { }
		public static bool Button (string text, params GUILayoutOption[] options) => GUI.Button(new Rect(), text);

		public static bool Toggle (bool value, string text, params GUILayoutOption[] options)
		{
			GUI.Record(value ? "Toggle on" : "Toggle off", text, new Rect());
			return GUI.Pressed(text) ? !value : value;
		}

		public static GUILayoutOption Width (float width) => new GUILayoutOption();
		public static GUILayoutOption Height (float height) => new GUILayoutOption();
		public static void Space (float pixels) { }
		public static void FlexibleSpace () { }
		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView () { }
	}
}
