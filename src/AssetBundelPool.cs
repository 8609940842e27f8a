/*
 * A single shared cache, created on the first Instance() call, that the download components fill
 * and the loaders read. It holds text by name, textures by name, and a list of loaded asset
 * bundles that are searched in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundelPool{

	private static AssetBundelPool _Instance=null;

	public List<AssetBundle> AssetBundlesInGame=new List<AssetBundle>();
	public Dictionary<string,string> textPool=null;
	public Dictionary<string,Texture2D> imagePool=null;

	private AssetBundelPool()
	{
		textPool=new Dictionary<string, string>();
		imagePool=new Dictionary<string, Texture2D>();
	}

	public static AssetBundelPool Instance()
	{
		if(_Instance==null)
		{
			_Instance=new AssetBundelPool();
		}
		return _Instance;
	}



	/// <summary>
	/// Returns string.Empty rather than null when the name is missing, and callers test for
	/// string.Empty to fall back to other sources.
	/// </summary>
	public string GetAssetBundleWithName(string name)
	{
		if(textPool.ContainsKey(name))
		{ 
			return textPool[name];
		}
		return string.Empty;
	}

	public  void AddAssetBundle(AssetBundle temp)
	{
		AssetBundlesInGame.Add(temp);

	}
	public  Object GetAssetBundle(string name)
	{
		Object obj=null;
		Debug.LogError(name);
		// Stops at the first bundle whose Load finds the name, so an earlier-added bundle wins
		// when two hold the same asset; the result is null if none does.
		for(int i=0;i<AssetBundlesInGame.Count;++i)
		{
		Debug.LogError(AssetBundlesInGame.Count+AssetBundlesInGame[i].name);
			obj=AssetBundlesInGame[i].Load(name);
			if(obj!=null)
				break;
		}
		
		return obj;
	}



	public void AddAssetBundleWithName(string name,string text)
	{
		if(textPool.ContainsKey(name))
		{
			textPool[name]=text;
		}
		else
		{
			textPool.Add(name,text);
		}
	}

	public Texture2D GetImageWithName(string name)
	{
		if(imagePool.ContainsKey(name))
		{ 
			return imagePool[name];
		}
		return null;
	}
	
	public void AddImageWithName(string name,Texture2D texture)
	{
		if(imagePool.ContainsKey(name))
		{
			imagePool[name]=texture;
		}
		else
		{
			imagePool.Add(name,texture);
		}
	}

}
