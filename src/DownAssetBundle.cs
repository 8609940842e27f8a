/*
 * Downloads a list of text files one after another, saves each on disk under the persistent data
 * path and in AssetBundelPool's text pool, and reports the outcome through a callback. SartDown
 * starts the coroutine, so downloadLists and the callback must be set before it is called. A
 * failed request falls back to the copy saved by an earlier run. Update works as a watchdog:
 * delayTime is reset as each item starts, and once more than 10 seconds pass with the finished
 * count still short of the list, it reports false and restarts the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class DownAssetBundle : MonoBehaviour {

	public List<string> downloadLists=null;
	public static readonly string pathLoacal=Application.persistentDataPath+"/TextFloder/";

	private List<string> hasDownLoadList=new List<string>();

	public delegate void DownLoadAllAsseteCompelete(bool isComplete);
	public DownLoadAllAsseteCompelete downLoadAllAsseteCompeleteEvent;
	private float delayTime=0;

	public void SartDown()
	{
		StartCoroutine(DownLoadGameObject(downloadLists));
	}


	void  Update()
	{
		delayTime+=Time.deltaTime;
		if(delayTime>10)
		{
		if(hasDownLoadList.Count!=downloadLists.Count)
			{
			if(downLoadAllAsseteCompeleteEvent!=null)
				{
				downLoadAllAsseteCompeleteEvent(false);
				}
			delayTime=0;

			}
		}
	}
	IEnumerator  DownLoadGameObject(List<string> needDownLists)
	{
		for(int i=0;i<needDownLists.Count;++i)
		{
			delayTime=0;
			string[] names=needDownLists[i].Split('/');
			// The pool key is the last path segment up to its first dot; for example,
			// x/y/level_map.txt gives level_map.
			string [] name=names[names.Length-1].Split('.');
			string nameWithoutExtra=name[0];
			WWW  bundleCash= new WWW(needDownLists[i]);
			yield return bundleCash;
			if(bundleCash.isDone)
			{
				// On a request error the text saved by an earlier run is read instead. If that
				// file is missing the read yields an empty string, and the item still counts as
				// done.
				if(bundleCash.error!=null)
				{
					string   text=ReadNativeByte(pathLoacal+nameWithoutExtra+".txt").ToString();
				
					AssetBundelPool.Instance().AddAssetBundleWithName(nameWithoutExtra,text);
					hasDownLoadList.Add(needDownLists[i]);
				}
				else
				{
					WritteToNative(pathLoacal,nameWithoutExtra+".txt",bundleCash.bytes);
			
					string temptext=bundleCash.text;
					AssetBundelPool.Instance().AddAssetBundleWithName(nameWithoutExtra,temptext);

					hasDownLoadList.Add(needDownLists[i]);

				}

			}
		}
		if(needDownLists.Count==hasDownLoadList.Count)
		{
			if(downLoadAllAsseteCompeleteEvent!=null)
			{
				downLoadAllAsseteCompeleteEvent(true);
			}
		}
	} 
	private void WritteToNative(string path, string name, byte[] info)
	{
		try
		{
			string dir = System.IO.Path.GetDirectoryName(path + "/" + name);
			//setup the dir 
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log("create file failed");
		}

		try
		{
			File.WriteAllBytes(path + "/" + name, info);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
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
			
			Debug.Log("read  compelete");
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}

		return info;
	}

}
