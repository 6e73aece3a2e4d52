// Stand-in for UnityEngine.GUISkin, GUIStyle, GUIStyleState, GUIContent and TextAnchor: they hold values only.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// Nothing in these GUI stubs reads the styles, so changing them alters no recorded control.
	/// </summary>
	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { alignment = TextAnchor.UpperCenter };
		public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
		public GUIStyle label = new GUIStyle { alignment = TextAnchor.UpperLeft };
		public GUIStyle textArea = new GUIStyle { alignment = TextAnchor.UpperLeft };
	}

	public class GUIContent
	{
		public static readonly GUIContent none = new GUIContent("");

		public string text;
		public Texture image;

		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}
}
