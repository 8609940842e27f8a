// Stand-in for Unity's PlayerPrefs (engine not here): the engine's own key store, read from and saved to a file in the persistent folder.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "UnityPlayerPrefs.json");

		static Dictionary<string, object> Store
		{
			get
			{
				// The store is read from the file again whenever Application.persistentDataPath
				// differs from the path last read, which drops values set but not saved; in Unity
				// that path stays fixed while the game runs.
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
						foreach (string key in data.Keys) store[key] = data[key].IsInt ? (object)(int)data[key] : (string)data[key];
					}
				}
				return store;
			}
		}

		public static bool HasKey(string key) => Store.ContainsKey(key);
		public static string GetString(string key, string defaultValue = "") => Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => Store[key] = value;
		public static void SetInt(string key, int value) => Store[key] = value;

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonMapper.ToJson(Store));
		}
	}
}
