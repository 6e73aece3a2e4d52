// Stand-in for UnityEngine.TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		/// <summary>
		/// A writable field here; Unity's TextAsset.text is a read-only property.
		/// </summary>
		public string text;

		public TextAsset(string text) { this.text = text; }
	}
}
