// Stand-in for Unity's Application (engine not here): folders the host sets; levels have no scene, a load records the name and unloads what is not kept.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string Folder(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-standin", name)).FullName;

		/// <summary>
		/// In Unity these are read-only and chosen by the platform; here they are temp folders that
		/// the host may replace.
		/// </summary>
		public static string persistentDataPath { get; set; } = Folder("persistent");
		public static string dataPath { get; set; } = Folder("data");
		public static bool isPlaying => true;
		public static int targetFrameRate { set { } }
		public static string loadedLevelName { get; internal set; }
		public static string LastLoadRequested { get; set; }

		static AsyncOperation Load(string name, bool additive)
		{
			// Any name is taken here, while Unity logs an error and loads nothing when the level
			// isn't in the build settings.
			LastLoadRequested = name;
			if (!additive)
			{
				foreach (GameObject g in EngineLoop.objects.ToArray())
					if (g.transform.parent == null && !g.keep) Object.Destroy(g);
				loadedLevelName = name;
			}
			return new AsyncOperation();
		}

		public static void LoadLevel(string name) => Load(name, false);
		public static AsyncOperation LoadLevelAsync(string name) => Load(name, false);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Load(name, true);

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		public static void Quit() => Debug.Log("Application.Quit");
		public static void CaptureScreenshot(string filename) => Debug.Log("Application.CaptureScreenshot: " + filename);
	}
}
