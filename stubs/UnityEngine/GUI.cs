// Stand-in for the Unity engine's immediate-mode GUI, with only what the game's scripts use. It
// draws nothing: each control of the frame is recorded with its rect on the screen, for the
// example to print and the tests to read. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public class Control
		{
			public string kind, content;
			public Rect rect;

			public override string ToString() {
				return string.Format("{0,-7} {1,6:0.#} {2,6:0.#} {3,6:0.#} x {4,-6:0.#} {5}", kind, rect.x, rect.y, rect.width, rect.height, content);
			}
		}

		/// <summary>
		/// This frame's controls, in the order they were drawn.
		/// </summary>
		public static List<Control> record = new List<Control>();
		public static Matrix4x4 matrix;
		public static int depth;
		internal static Vector2? click;
		static Vector2 offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();

		public static void DrawTexture(Rect position, Texture image) {
			Record("Texture", position, image == null ? "(none)" : image.name);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("Label", position, text);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Clicked(Record("Button", position, Caption(text, style)));
		}

		/// <summary>
		/// A click flips the value.
		/// </summary>
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) {
			return Clicked(Record("Toggle", position, Caption(text, style))) ? !value : value;
		}

		public static void BeginGroup(Rect position) {
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void BeginGroup(Rect position, string text) {
			BeginGroup(position);
		}

		public static void EndGroup() {
			offset = offsets.Pop();
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0));
			return scrollPosition;
		}

		public static void EndScrollView() {
			EndGroup();
		}

		/// <summary>
		/// A button without text is named by its style's picture.
		/// </summary>
		static string Caption(string text, GUIStyle style) {
			if (text.Trim().Length > 0 || style.normal.background == null) {
				return text;
			}
			return style.normal.background.name;
		}

		/// <summary>
		/// Records the control and gives its rect on the screen.
		/// </summary>
		static Rect Record(string kind, Rect rect, string content) {
			rect.x += offset.x;
			rect.y += offset.y;
			record.Add(new Control { kind = kind, rect = rect, content = content });
			return rect;
		}

		/// <summary>
		/// The first button or toggle that holds the frame's click takes it.
		/// </summary>
		static bool Clicked(Rect rect) {
			if (click == null || !rect.Contains(click.Value)) {
				return false;
			}
			click = null;
			return true;
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}
}
