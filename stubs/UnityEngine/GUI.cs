// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; what a frame's OnGUI
// would draw is kept in GUI.log, and GUI.Button answers a click the host placed in GUI.click.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Drawing
	{
		public string text;
		public Texture texture;
		public Color color;
		public float angle;
	}

	public static class GUI
	{
		static GUISkin skinValue;
		static readonly GUISkin defaultSkin = new GUISkin();
		// A skin set to null falls back to the default one.
		public static GUISkin skin { get { return skinValue ?? defaultSkin; } set { skinValue = value; } }
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		// The host's click for this frame, in screen coordinates; cleared after the frame.
		public static Vector2? click;
		public static readonly List<Drawing> log = new List<Drawing>();

		internal static void Draw(string text, Texture texture) { log.Add(new Drawing { text = text, texture = texture, color = color, angle = matrix.angle }); }

		public static void Box(Rect position, string text) { Draw(text, null); }
		public static void Label(Rect position, string text) { Draw(text, null); }
		public static void Label(Rect position, Texture image) { Draw(null, image); }
		public static void DrawTexture(Rect position, Texture image) { Draw(null, image); }
		public static bool Button(Rect position, string text) { return click.HasValue && position.Contains(click.Value); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void Label(string text) { GUI.Draw(text, null); }
		public static void EndArea() { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle };
		}
	}
}
