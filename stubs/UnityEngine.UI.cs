// A plain stand-in for Unity's UI, not the engine: the fields that the game sets. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Color color;
	}

	public class Button : Component { }
}
