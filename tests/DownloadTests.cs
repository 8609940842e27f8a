/*
 * Runs the table and picture downloaders against a local game server started for each test on free
 * ports. It then checks the files under the persistent data path and what the download service's
 * Load and LoadImages return. The constructor points the client addresses at that server and
 * empties both asset pools. Dispose restores the Resources root and stops the server. The download
 * helpers attach a downloader, keep its first completion result and step engine frames with short
 * sleeps until a result arrives, failing if RunUntil gives up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Data download at start (job 17): tables and pictures from the game server stand-in into the cache, then Load by name.</summary>
public class DownloadTests : GameTest, IDisposable
{
	private readonly string resourcesRoot = UnityEngine.Resources.Root;

	public DownloadTests()
	{
		GaltaLorService.IP = "127.0.0.1";
		// Two separate free ports are used, one for the socket and one for HTTP, and the server is
		// started on both.
		JFSocket.serverPort = ServerTests.FreePort();
		GaltaLorService.HTTP_IP = "http://127.0.0.1:" + ServerTests.FreePort() + "/";
		GameServer.Start("127.0.0.1", JFSocket.serverPort, new Uri(GaltaLorService.HTTP_IP).Port);
		// The pools are emptied so content loaded by an earlier test cannot answer a Load here.
		AssetBundelPool.Instance().textPool.Clear();
		AssetBundelPool.Instance().imagePool.Clear();
	}

	public void Dispose()
	{
		UnityEngine.Resources.Root = resourcesRoot;
		GameServer.Stop();
	}

	// Runs frames (with time for the HTTP answers) until the downloader reports.
	private static bool DownloadTables(List<string> names)
	{
		bool? complete = null;
		DownAssetBundle down = new GameObject("download").AddComponent<DownAssetBundle>();
		down.downloadLists = names;
		// complete ?? ok keeps only the first report, so a later callback cannot overwrite the
		// result.
		down.downLoadAllAsseteCompeleteEvent = ok => complete = complete ?? ok;
		down.SartDown();
		Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(2); return complete != null; }, 500));
		return complete.Value;
	}

	private static bool DownloadImages(List<string> urls)
	{
		bool? complete = null;
		DownLoadImage down = new GameObject("images").AddComponent<DownLoadImage>();
		down.imagesDownLists = urls;
		down.downLoadAllAsseteCompeleteEvent = ok => complete = complete ?? ok;
		down.SartDownImages();
		Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(2); return complete != null; }, 500));
		return complete.Value;
	}

	// Load must answer from the cache: Resources is emptied so its fallback cannot.
	private static string LoadFromCache(string name)
	{
		AssetBundelPool.Instance().textPool.Clear();
		// Resources now points at a new empty directory, so any text found must come from the
		// download cache.
		UnityEngine.Resources.Root = Directory.CreateDirectory(System.IO.Path.Combine(Application.persistentDataPath, "no-resources")).FullName;
		return ServiceFactory.SharedFactory.GetDownLoadServer().Load(name);
	}

	[Fact]
	public void TablesAreDownloadedCachedAndLoadedByName()
	{
		// The local version.txt is the expected content for the cached file and for Load.
		string version = File.ReadAllText(System.IO.Path.Combine(UnityEngine.Resources.Root, "version.txt"));
		bool complete = DownloadTables(new List<string> {
			GaltaLorService.HTTP_IP + GaltaLorService.HTTP_Folder_Name + "version.txt",
			GaltaLorService.HTTP_IP + "test.txt" });

		Assert.True(complete);
		Assert.Equal(version, File.ReadAllText(DownAssetBundle.pathLoacal + "version.txt"));
		// Load takes the name without its .txt extension.
		Assert.Equal(version, LoadFromCache("version"));
	}

	[Fact]
	public void PicturesAreDownloadedIntoThePool()
	{
		Assert.True(DownloadImages(new List<string> { GaltaLorService.HTTP_IP + "saishiliebiao5_zi.png" }));
		Texture2D picture = ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages("saishiliebiao5_zi");
		// The served picture is 1 pixel wide. It is also written to disk under ImageData.
		Assert.Equal(1, picture.width);
		Assert.True(File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "ImageData", "saishiliebiao5_zi.png")));
	}

	[Fact]
	public void OfflineStartReadsTheCopyCachedByAnEarlierRun()
	{
		string url = GaltaLorService.HTTP_IP + "version.txt";
		Assert.True(DownloadTables(new List<string> { url }));
		string cached = File.ReadAllText(DownAssetBundle.pathLoacal + "version.txt");
		// With the server stopped and the pool empty, the table download still reports success,
		// and both the pool and Load return the copy cached earlier. A picture never downloaded
		// before reports failure.
		GameServer.Stop();
		AssetBundelPool.Instance().textPool.Clear();

		Assert.True(DownloadTables(new List<string> { url }));
		Assert.Equal(cached, AssetBundelPool.Instance().GetAssetBundleWithName("version"));
		Assert.Equal(cached, LoadFromCache("version"));
		Assert.False(DownloadImages(new List<string> { GaltaLorService.HTTP_IP + "saishiliebiao5_hui.png" }));
	}
}
