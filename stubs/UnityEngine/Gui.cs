// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI. Nothing is drawn; each
// label and button of the frame is written down for the screen, and a button answers true in the
// frame in which the host presses its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public ImagePosition imagePosition;
		public TextAnchor alignment;
		public bool stretchWidth;
		public GUIStyleState normal = new GUIStyleState();

		// A style named by a string, as Unity looks it up in the skin.
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles = { new GUIStyle() };
	}

	public sealed class GUILayoutOption { }

	public static class GUIUtility
	{
		public static int hotControl;
	}

	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		static List<string> drawing = new List<string>();
		internal static string pressed;

		public static GUISkin skin { get; set; }

		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { drawn = drawing; }

		internal static void Draw(string kind, string text) { drawing.Add(kind + ": " + text.Replace("\n", " ")); }

		internal static bool Pressed(string text)
		{
			Draw("button", text);
			if (pressed == null || pressed != text) return false;
			pressed = null;
			return true;
		}

		public static void Label(Rect position, string text) { Draw("label", text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static void Box(string text) { GUI.Draw("box", text); }
		public static void Label(string text) { GUI.Draw("label", text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text); }
	}
}
