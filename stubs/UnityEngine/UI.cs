// Stand-in for the Unity engine (not Unity's code): the UI components the game touches and one event type.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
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
		public int fontSize = 14;
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void RemoveListener(Action call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}
}
