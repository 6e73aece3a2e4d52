// Stand-in for UnityEngine.Texture and Texture2D: size and pixels only.
namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// These are writable fields here; in Unity, width and height are properties.
		/// </summary>
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		Color[] staged;
		public Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			staged = new Color[width * height];
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { staged[y * width + x] = color; }

		public void Apply() { System.Array.Copy(staged, pixels, staged.Length); }
	}
}
