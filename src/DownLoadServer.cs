/*
 * A component created on first use on a new object named downLoad, shared through GetInstance. It
 * returns text and textures by name from AssetBundelPool and, when the pool has no entry, fills it
 * from slower sources.
 */
using UnityEngine;
using System.IO;

public class DownLoadServer : MonoBehaviour {
	private DownAssetBundle down;
	private DownLoadImage downImages;
	
	private static DownLoadServer Instance = null;
	
	
	public static DownLoadServer GetInstance()
	{
		if(Instance == null)
		{
			GameObject temp = new GameObject("downLoad");
			Instance = temp.AddComponent<DownLoadServer>();
		}
		return Instance;
	}
	

	public string Load(string txtName)
	{
		string info=string.Empty;
		info=AssetBundelPool.Instance().GetAssetBundleWithName(txtName);
		// When the pool has no entry, the copy saved in DownAssetBundle's folder is read and
		// stored, even when it is empty, so the Resources fallback below still runs.
		if(info==string.Empty)
		{
			string  temp=	ReadNativeByte(DownAssetBundle.pathLoacal+txtName+".txt");
			AssetBundelPool.Instance().AddAssetBundleWithName(txtName,temp);
			info=temp;
		}
		if(info==string.Empty)
		{
			Debug.Log("ReadResource~~~~");
			TextAsset temp=(TextAsset)Resources.Load(txtName);
			info=temp.text;
		}
		return info;
	}

	private string ReadNativeByte(string path)
	{
		string info=string.Empty;
		try
		{
			string dir = System.IO.Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
			{
				Debug.LogError("not exit");	
				
			}
		}
		catch (System.Exception e)
		{
			Debug.Log("create file failed");
		}
		
		try
		{
			info = File.ReadAllText(path);
			
			
		}
		catch (System.Exception e)
		{
			Debug.Log("Exception"+e.Message);
		}
		
		return info;
	}

		public Texture2D LoadImages(string name)
	{
		Texture2D img=null;
		img=AssetBundelPool.Instance().GetImageWithName(name);
		// Falls back to Resources and caches whatever Load returns, including null.
		if(img==null)
		{
			Texture2D temp=Resources.Load(name) as Texture2D;
			AssetBundelPool.Instance().AddImageWithName(name,temp);
			img=temp;
		}
	
		return img;
	}
}
