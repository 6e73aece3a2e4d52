// Stand-in for UnityEngine.GUI: immediate-mode calls are recorded with their screen rects; a click goes to the first button holding it.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUIRecord
	{
		public string kind;
		public string text;
		public string texture;
		public Rect rect;

		public override string ToString()
		{
			string s = kind;
			if (!string.IsNullOrEmpty(text)) s += " \"" + text.Replace("\n", "\\n") + "\"";
			if (texture != null) s += " " + texture;
			return s + string.Format(CultureInfo.InvariantCulture, " [{0:0.##},{1:0.##} {2:0.##}x{3:0.##}]", rect.x, rect.y, rect.width, rect.height);
		}
	}

	public static class GUI
	{
		public static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin currentSkin = defaultSkin;
		static Vector2? click;

		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static List<GUIRecord> drawn = new List<GUIRecord>();

		public static GUISkin skin
		{
			get { return currentSkin; }
			set { currentSkin = value ?? defaultSkin; }
		}

		// Engine: once per frame before the OnGUI pass; click in GUI coordinates (top left), or null.
		public static void BeginFrame(Vector2? click)
		{
			drawn.Clear();
			GUI.click = click;
			ResetState();
		}

		// Engine: before each behaviour's OnGUI.
		public static void ResetState()
		{
			depth = 0;
			matrix = Matrix4x4.identity;
			currentSkin = defaultSkin;
			GUILayout.Reset();
		}

		internal static Rect ToScreen(Rect r)
		{
			Vector3 s = matrix.scale, t = matrix.translation;
			// Only the matrix's scale and translation are applied here, so any rotation is
			// ignored; Unity applies the whole matrix.
			return new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
		}

		internal static GUIRecord Record(string kind, Rect position, string text, Texture image)
		{
			GUIRecord r = new GUIRecord { kind = kind, text = text, texture = image == null ? null : image.name, rect = ToScreen(position) };
			drawn.Add(r);
			return r;
		}

		internal static bool TakeClick(Rect screenRect)
		{
			if (click == null || !screenRect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return TakeClick(Record("button", position, text, null).rect); }
		public static bool Button(Rect position, Texture image) { return TakeClick(Record("button", position, null, image).rect); }
		public static bool Button(Rect position, GUIContent content) { return TakeClick(Record("button", position, content.text, content.image).rect); }

		/// <summary>
		/// Labels, boxes and textures are only appended to drawn; nothing is rendered, unlike
		/// Unity.
		/// </summary>
		public static void Label(Rect position, string text) { Record("label", position, text, null); }
		public static void Label(Rect position, Texture image) { Record("label", position, null, image); }

		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image); }

		public static void Box(Rect position, string text) { Record("box", position, text, null); }
		public static void Box(Rect position, GUIContent content) { Record("box", position, content.text, content.image); }

		// Only has an effect inside a window, and no GUI.Window is ever opened here.
		public static void DragWindow(Rect position) { }
	}
}
