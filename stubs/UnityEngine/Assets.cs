// Stand-in for the Unity engine (not Unity's code): textures, sprites, renderers, texts, animators
// and sounds, keeping the state the scripts set and read; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	// Keeps its pixels; a texture never written reads as blank (all zero).
	public class Texture2D : Texture
	{
		public readonly int width, height;
		Color[] pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] block = new Color[blockWidth * blockHeight];
			if (pixels != null)
				for (int row = 0; row < blockHeight; row++)
					Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != width * height) throw new ArgumentException("Array size must be width*height");
			pixels = (Color[])colors.Clone();
		}

		// Nothing to upload: the pixels are already in place.
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material own;

		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour { }

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	// Plays for length seconds of game time from Play, or from the end of the delay.
	public class AudioSource : Behaviour
	{
		public float length = 1f;
		[NonSerialized] float start = float.NegativeInfinity;

		public bool isPlaying { get { return Time.time >= start && Time.time < start + length; } }

		public void Play() { start = Time.time; }
		public void PlayDelayed(float delay) { start = Time.time + delay; }
	}

	public class AudioListener : Behaviour { }

	public static class Resources
	{
		// Nothing is kept under Resources here, so every load finds nothing.
		public static Object Load(string path) { return null; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}
}

namespace UnityEngine.UI
{
	// The UI namespace that MenuGUI imports; nothing of it is used.
	internal static class Namespace { }
}
