// Stand-in for Unity's Resources and TextAsset (engine not here): data files under Resources.Root load as TextAssets; other assets are missing (null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => Decode(bytes);
		public override string ToString() => text;

		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { this.bytes = bytes; }

		internal static string Decode(byte[] bytes) => new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8).ReadToEnd();
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		internal static readonly Dictionary<string, TextAsset> cache = new Dictionary<string, TextAsset>();

		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			if (cache.TryGetValue(path, out TextAsset found)) return found;
			string[] parts = path.Split('/');
			string dir = Root, file = null;
			for (int i = 0; i < parts.Length && Directory.Exists(dir); i++)
			{
				if (i < parts.Length - 1) dir = Directory.GetDirectories(dir).FirstOrDefault(d => Same(Path.GetFileName(d), parts[i]));
				else file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
					.FirstOrDefault(f => Same(Path.GetFileNameWithoutExtension(f), parts[i]) && textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
			}
			if (file == null) return null;
			return cache[path] = new TextAsset(File.ReadAllBytes(file)) { name = parts[parts.Length - 1] };
		}

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Nothing is unloaded here: every loaded TextAsset stays in the cache, unlike Unity, which
		/// frees assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
