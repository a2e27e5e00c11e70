// Stand-in for the Unity engine (not Unity's code): text assets, textures, sprites, legacy animation and meshes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}

	/// <summary>Pixels start clear (0,0,0,0); nothing is decoded or drawn.</summary>
	public class Texture2D : Object
	{
		Color[] pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public int width { get; }
		public int height { get; }
		Color[] Pixels { get { return pixels ?? (pixels = new Color[width * height]); } }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("GetPixels block is outside the texture");
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(Pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != width * height)
				throw new ArgumentException("SetPixels needs width * height colours");
			pixels = (Color[])colors.Clone();
		}
		/// <summary>
		/// Apply does nothing in this stub, whereas Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get; private set; }

		/// <summary>
		/// The pivot argument is ignored in this stub, whereas Unity keeps it as the sprite's
		/// pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, textureRect = rect };
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum WrapMode { Default, Loop }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		/// <summary>Seconds; advances by deltaTime * speed each frame while enabled (playing).</summary>
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip is null ? 0f : clip.length; } }

		/// <summary>Loop wraps; otherwise the state stops at its end (time held at length, or at 0 backwards).</summary>
		internal void Advance(float dt)
		{
			time += dt * speed;
			if (wrapMode == WrapMode.Loop && length > 0)
			{
				time %= length;
				if (time < 0) time += length;
			}
			else if (speed > 0 && time >= length) { time = length; enabled = false; }
			else if (speed < 0 && time <= 0) { time = 0; enabled = false; }
		}
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip newClip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = newClip, wrapMode = newClip is null ? WrapMode.Default : newClip.wrapMode });
		}

		/// <summary>Stops the other states; keeps this state's time unless it already ran to its end.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in states) if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
			if (!state.enabled && state.speed > 0 && state.time >= state.length) state.time = 0;
			state.enabled = true;
			return true;
		}
		/// <summary>Stops and rewinds.</summary>
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt) { foreach (AnimationState s in states.ToArray()) if (s.enabled) s.Advance(dt); }
	}

	public class MeshFilter : Component
	{
		/// <summary>
		/// A plain field in this stub: it stays null until set and is never copied, whereas Unity's
		/// mesh property clones the shared mesh on first access.
		/// </summary>
		public Mesh mesh;
	}

	/// <summary>Arrays are copied in and out, as in Unity.</summary>
	public class Mesh : Object
	{
		Color[] colorArray = new Color[0];

		public Color[] colors { get { return (Color[])colorArray.Clone(); } set { colorArray = value == null ? new Color[0] : (Color[])value.Clone(); } }
	}
}
