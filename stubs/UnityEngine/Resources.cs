// Stand-in for the Unity engine (not Unity's code): Resources, read from the Resources folder beside the running assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>.txt gives TextAsset, .wav AudioClip, .png Sprite; names match case-insensitively; loads are cached.</summary>
	public static class Resources
	{
		static readonly string[] extensions = { ".txt", ".wav", ".png" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			string[] parts = Parts(path);
			string dir = parts.Length == 0 ? null : Folder(parts.Take(parts.Length - 1));
			if (dir == null) return null;
			string file = Directory.GetFiles(dir)
				.Where(f => Same(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1]) && extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
			return file == null ? null : LoadFile(file);
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		/// <summary>Every loadable file under the folder (subfolders too, sorted by path) that gives a T.</summary>
		public static T[] LoadAll<T>(string folder) where T : Object
		{
			string dir = Folder(Parts(folder));
			if (dir == null) return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				.Where(f => extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(LoadFile).OfType<T>().ToArray();
		}

		static string[] Parts(string path)
		{
			return (path ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>The existing folder under Resources that the names lead to (matched case-insensitively), or null.</summary>
		static string Folder(IEnumerable<string> names)
		{
			string dir = Root;
			foreach (string name in names)
			{
				if (!Directory.Exists(dir)) return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => Same(Path.GetFileName(d), name));
				if (dir == null) return null;
			}
			return Directory.Exists(dir) ? dir : null;
		}

		internal static void ClearCache() { cache.Clear(); }

		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		static Object LoadFile(string file)
		{
			string key = Path.GetFullPath(file);
			if (cache.TryGetValue(key, out Object cached)) return cached;
			string name = Path.GetFileNameWithoutExtension(file);
			Object loaded;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".wav": loaded = AudioClip.FromWav(name, file); break;
				case ".png": loaded = LoadPng(name, file); break;
				default:
					loaded = new TextAsset { name = name, text = File.ReadAllText(file) };
					break;
			}
			cache[key] = loaded;
			return loaded;
		}

		/// <summary>Only the IHDR size is read; the pixels stay clear.</summary>
		static Sprite LoadPng(string name, string file)
		{
			byte[] b = new byte[24];
			int w = 0, h = 0;
			using (FileStream s = File.OpenRead(file))
				if (s.Read(b, 0, 24) == 24)
				{
					w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
					h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				}
			Texture2D texture = new Texture2D(w, h) { name = name };
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}
	}
}
