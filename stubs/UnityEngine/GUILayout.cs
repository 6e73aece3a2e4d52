// Stand-in for UnityEngine.GUILayout: controls stack down the current area, side by side in a horizontal group.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUILayoutOption
	{
		internal bool isWidth;
		internal float value;
	}

	public static class GUILayout
	{
		/// <summary>
		/// Controls get this fixed height unless Height is given; Unity sizes them from their
		/// content and style.
		/// </summary>
		const float defaultHeight = 20f;

		class Group
		{
			public Rect rect;
			public bool horizontal;
			public float cursor, across;
		}

		static readonly List<Group> stack = new List<Group>();

		internal static void Reset()
		{
			stack.Clear();
			stack.Add(new Group { rect = new Rect(0f, 0f, Screen.width, Screen.height) });
		}

		static Group Top { get { if (stack.Count == 0) Reset(); return stack[stack.Count - 1]; } }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { isWidth = true, value = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { value = height }; }

		static GUIRecord Place(string kind, string text, Texture image, GUILayoutOption[] options)
		{
			float? w = null, h = null;
			foreach (GUILayoutOption o in options)
				if (o.isWidth) w = o.value; else h = o.value;
			Group g = Top;
			float height = h ?? defaultHeight;
			if (!g.horizontal)
			{
				GUIRecord v = GUI.Record(kind, new Rect(g.rect.x, g.rect.y + g.cursor, w ?? g.rect.width, height), text, image);
				g.cursor += height;
				return v;
			}
			// A control with no Width takes the rest of the row.
			float width = w ?? System.Math.Max(0f, g.rect.width - g.cursor);
			GUIRecord r = GUI.Record(kind, new Rect(g.rect.x + g.cursor, g.rect.y, width, height), text, image);
			g.cursor += width;
			if (height > g.across) g.across = height;
			return r;
		}

		public static void Label(string text, params GUILayoutOption[] options) { Place("label", text, null, options); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { Place("label", content.text, content.image, options); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.TakeClick(Place("button", text, null, options).rect); }

		/// <summary>
		/// The text comes back unchanged because no typing reaches this stub; Unity returns the
		/// user's edits.
		/// </summary>
		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			Place("textarea", text, null, options);
			return text;
		}

		public static void Space(float pixels)
		{
			Top.cursor += pixels;
		}

		public static void BeginArea(Rect screenRect) { BeginArea(screenRect, null); }

		public static void BeginArea(Rect screenRect, Texture image)
		{
			if (image != null) GUI.Record("texture", screenRect, null, image);
			stack.Add(new Group { rect = screenRect });
		}

		public static void EndArea() { stack.RemoveAt(stack.Count - 1); }

		public static void BeginHorizontal()
		{
			Group p = Top;
			Group g = new Group { horizontal = true };
			g.rect = p.horizontal
				? new Rect(p.rect.x + p.cursor, p.rect.y, p.rect.width - p.cursor, 0f)
				: new Rect(p.rect.x, p.rect.y + p.cursor, p.rect.width, 0f);
			stack.Add(g);
		}

		public static void EndHorizontal()
		{
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			Group p = Top;
			p.cursor += p.horizontal ? g.cursor : g.across;
		}
	}
}
