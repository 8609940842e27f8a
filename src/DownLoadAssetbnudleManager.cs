/*
 * Loads every listed asset bundle from StreamingAssets through Unity's versioned cache, running
 * one coroutine per entry at the same time. Each loaded bundle is added to AssetBundelPool, and
 * downloadCompelete is called once the finished count equals the list length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DownLoadAssetbnudleManager : MonoBehaviour {

	public List<DownLoadInfo> downPathListInfo=null;
	public delegate void DownLoadCompelete();
	
	private List<string> downedPathListInfo=new List<string>();
	public DownLoadCompelete downloadCompelete=null;
	

	IEnumerator LoadGameObject(string path  ,int version)
	{
		// The path is given without an extension and ".assetbundle" is appended; the version
		// number decides whether the cached copy is reused.
		WWW download = WWW.LoadFromCacheOrDownload ("file://" + Application.dataPath+ "/StreamingAssets/" + path + ".assetbundle",version);
		yield return download;

		AssetBundelPool.Instance().AddAssetBundle(download.assetBundle);
		downedPathListInfo.Add(path);
		if(downedPathListInfo.Count==downPathListInfo.Count&&downloadCompelete!=null)
		{
			downloadCompelete();
		}
	}
	public void StartDown()
	{
		for(int i=0;i<downPathListInfo.Count;++i)
		{
			StartCoroutine(LoadGameObject(downPathListInfo[i].path,downPathListInfo[i].versionInfo));
		}	
	}
}
public class DownLoadInfo
{
	public string path;
	public int versionInfo;
}
