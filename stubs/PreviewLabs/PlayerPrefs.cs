// Replacement for the PreviewLabs.PlayerPrefs plug-in: typed keys kept in memory and saved to one file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> store;
		private static bool encrypt;
		private static readonly object fileLock = new object();

		private static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PreviewLabsPlayerPrefs.txt"); }
		}

		private static Dictionary<string, object> Store
		{
			get
			{
				if (store == null)
					ReloadFromDisk();
				return store;
			}
		}

		public static void ReloadFromDisk()
		{
			store = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return;
			string text = File.ReadAllText(FilePath);
			if (!text.Contains("\t"))
				text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
			foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = line.Split('\t');
				string value = Uri.UnescapeDataString(parts[2]);
				switch (parts[0])
				{
					case "I": store[Uri.UnescapeDataString(parts[1])] = int.Parse(value, CultureInfo.InvariantCulture); break;
					case "F": store[Uri.UnescapeDataString(parts[1])] = float.Parse(value, CultureInfo.InvariantCulture); break;
					case "B": store[Uri.UnescapeDataString(parts[1])] = bool.Parse(value); break;
					default: store[Uri.UnescapeDataString(parts[1])] = value; break;
				}
			}
		}

		public static void Flush()
		{
			lock (fileLock)
			{
				StringBuilder text = new StringBuilder();
				foreach (KeyValuePair<string, object> pair in Store)
				{
					string tag = pair.Value is int ? "I" : pair.Value is float ? "F" : pair.Value is bool ? "B" : "S";
					text.Append(tag).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t')
						.Append(Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
				}
				Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
				File.WriteAllText(FilePath, encrypt ? Convert.ToBase64String(Encoding.UTF8.GetBytes(text.ToString())) : text.ToString());
			}
		}

		// Flush writes at once, so this only waits for a write another thread has under way.
		public static void StopFlush()
		{
			lock (fileLock)
			{
			}
		}

		public static void EnableEncryption(bool enabled)
		{
			encrypt = enabled;
		}

		public static bool HasKey(string key)
		{
			return Store.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Store.Remove(key);
		}

		public static void DeleteAll()
		{
			Store.Clear();
		}

		public static void SetString(string key, string value, bool save = false)
		{
			Set(key, value, save);
		}

		public static void SetInt(string key, int value, bool save = false)
		{
			Set(key, value, save);
		}

		public static void SetFloat(string key, float value, bool save = false)
		{
			Set(key, value, save);
		}

		public static void SetBool(string key, bool value, bool save = false)
		{
			Set(key, value, save);
		}

		private static void Set(string key, object value, bool save)
		{
			Store[key] = value;
			if (save)
				Flush();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Store.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Store.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Store.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			return Store.TryGetValue(key, out object value) && value is bool b ? b : defaultValue;
		}
	}
}
