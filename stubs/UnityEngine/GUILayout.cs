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
		const float defaultHeight = 20f;

		class Group
		{
			public Rect rect;
			public bool horizontal;
			public float cursor, across, fixedWidth, stretchWidth;
			public int key, stretch;
			public List<KeyValuePair<GUIRecord, float>> items = new List<KeyValuePair<GUIRecord, float>>();
		}

		static readonly List<Group> stack = new List<Group>();
		// Per horizontal group of the last frame: (fixed width, number of stretching controls), to size this frame's row.
		static readonly Dictionary<int, KeyValuePair<float, int>> lastRows = new Dictionary<int, KeyValuePair<float, int>>();
		static int rowCount;

		internal static void NewFrame() { rowCount = 0; }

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
			float width = w ?? g.stretchWidth;
			GUIRecord r = GUI.Record(kind, new Rect(g.rect.x + g.cursor, g.rect.y, width, height), text, image);
			g.items.Add(new KeyValuePair<GUIRecord, float>(r, w ?? -1f));
			if (w.HasValue) g.fixedWidth += width; else g.stretch++;
			g.cursor += width;
			if (height > g.across) g.across = height;
			return r;
		}

		public static void Label(string text, params GUILayoutOption[] options) { Place("label", text, null, options); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { Place("label", content.text, content.image, options); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.TakeClick(Place("button", text, null, options).rect); }

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			Place("textarea", text, null, options);
			return text;
		}

		public static void Space(float pixels)
		{
			Group g = Top;
			g.cursor += pixels;
			if (!g.horizontal) return;
			g.fixedWidth += pixels;
			g.items.Add(new KeyValuePair<GUIRecord, float>(null, pixels));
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
			Group g = new Group { horizontal = true, key = rowCount++ };
			g.rect = p.horizontal
				? new Rect(p.rect.x + p.cursor, p.rect.y, p.rect.width - p.cursor, 0f)
				: new Rect(p.rect.x, p.rect.y + p.cursor, p.rect.width, 0f);
			KeyValuePair<float, int> last;
			g.stretchWidth = lastRows.TryGetValue(g.key, out last) && last.Value > 0
				? System.Math.Max(0f, (g.rect.width - last.Key) / last.Value)
				: g.rect.width;
			stack.Add(g);
		}

		public static void EndHorizontal()
		{
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			lastRows[g.key] = new KeyValuePair<float, int>(g.fixedWidth, g.stretch);
			float stretchWidth = g.stretch > 0 ? System.Math.Max(0f, (g.rect.width - g.fixedWidth) / g.stretch) : 0f;
			float x = g.rect.x;
			foreach (KeyValuePair<GUIRecord, float> item in g.items)
			{
				float width = item.Value >= 0f ? item.Value : stretchWidth;
				if (item.Key != null)
				{
					Rect r = GUI.ToScreen(new Rect(x, g.rect.y, width, 0f));
					item.Key.rect.x = r.x;
					item.Key.rect.width = r.width;
				}
				x += width;
			}
			Group p = Top;
			p.cursor += p.horizontal ? x - g.rect.x : g.across;
		}
	}
}
