// Stand-in for the Unity UI types that src/ uses (UnityEngine.UI Image, Button, Text and SpriteState):
// not Unity. Plain holders of what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public SpriteState spriteState;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}
}
