/*
 * Sends a load by name either to the bundles in AssetBundelPool or to Unity's own Resources,
 * depending on whether the last path segment appears in the isReadFromWeb list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
namespace LoadResource
{
	public class Resources {
		
	public static  List<string> loadFromWeb=new List<string>();
	public static UnityEngine.Object Load(string name)
	{
		UnityEngine.Object obj=new UnityEngine.Object();
		string[] info=name.Split('/');
		bool isLoadedFromWeb=CheacIsDownLoadFromWeb(info[info.Length-1]);

		if(isLoadedFromWeb)
		{
			Debug.Log(name+ "      is loaded form web ");
			obj=AssetBundelPool.Instance().GetAssetBundle(info[info.Length-1]);
			Debug.LogError(obj);
		}
		else
		{
			Debug.Log(name+ "      is loaded form native ") ;
			obj=UnityEngine.Resources.Load(name);
		}




		return obj;
	}
	
	public static bool CheacIsDownLoadFromWeb(string name)
	{

			// The list is built on first use from each line's first tab- or space-separated token,
			// stopping at the first blank line; for example, the line "hero\t1" adds hero.
			if(loadFromWeb.Count==0)
			{
				TextAsset temp= (TextAsset)UnityEngine.Resources.Load("isReadFromWeb");
				string[] loadFromWebbPaths=temp.text.Split('\n');
				
				for(int i=0;i<loadFromWebbPaths.Length;++i)
				{
					if(loadFromWebbPaths[i].Trim().Length==0)
						break;
					string[] info =loadFromWebbPaths[i].Split('\t',' ');
					
					loadFromWeb.Add(info[0]);
				}
				
				
			}
			if(loadFromWeb.Contains(name))
			{
				return true;
			}
		
		return false;
	}
	
}
}
