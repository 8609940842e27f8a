// Stand-in for Unity's WWW (engine not here): a real HTTP GET (POST with data) run in the background; file:// addresses read the file.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		internal static int pending;
		volatile bool done;
		byte[] data = new byte[0];
		string failure;
		AssetBundle bundle;

		public string url { get; }

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			Interlocked.Increment(ref pending);
			Task.Run(() => Fetch(postData));
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
				else
				{
					HttpResponseMessage response;
					if (postData == null) response = await http.GetAsync(url);
					else
					{
						var content = new ByteArrayContent(postData);
						content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
						response = await http.PostAsync(url, content);
					}
					using (response)
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { failure = e.Message; }
			done = true;
			Interlocked.Decrement(ref pending);
		}

		public bool isDone => done;
		public string error => done ? failure : null;
		public byte[] bytes => done ? data : new byte[0];
		public string text => TextAsset.Decode(bytes);

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public AssetBundle assetBundle => !done || failure != null ? null : bundle ?? (bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(url) });

		public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);

		/// <summary>
		/// version is ignored and nothing is cached, so each call downloads again, unlike Unity,
		/// which keeps the bundle and reuses it while the version matches.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
	}
}
