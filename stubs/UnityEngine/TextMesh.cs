// Stand-in for UnityEngine.TextMesh.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
