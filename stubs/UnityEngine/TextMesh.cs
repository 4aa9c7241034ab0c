// Stand-in for the Unity engine (UnityEngine): Font (a blank asset) and TextMesh, which keeps its
// text and color; nothing is drawn.
namespace UnityEngine
{
	public class Font : Object {}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
