// Stand-in for the Unity engine (not Unity's code): the UI components the game touches and one event type.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		/// <summary>Stands for the RectTransform size; SetNativeSize copies the sprite's rect size.</summary>
		public Vector2 size;

		public void SetNativeSize() { if (!(sprite is null)) size = new Vector2(sprite.rect.width, sprite.rect.height); }
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}

// eConfigButtonType.cs names this namespace and uses nothing in it.
namespace UnityEngine.Events
{
	public class UnityEvent { }
}
