/*
 * Fetches a list of images into AssetBundelPool's image pool, keyed by file name without
 * extension. It uses a copy saved under persistentDataPath/ImageData when one exists, and
 * otherwise downloads the image and saves it there as a PNG. The callback receives true only if
 * every entry was counted as done. Each failed download raises false and leaves the final true
 * unsent, and an empty list raises false at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DownLoadImage : MonoBehaviour {

	public List<string> imagesDownLists=null;
	public delegate void DownLoadAllAsseteCompelete(bool isComplete);
	public DownLoadAllAsseteCompelete downLoadAllAsseteCompeleteEvent;
	private float delayTime=0;
	private List<string> hasDownLoad=new List<string>();

	public void SartDownImages()
	{
		if(imagesDownLists.Count==0)
		{
			if(downLoadAllAsseteCompeleteEvent!=null)
			{
				downLoadAllAsseteCompeleteEvent(false);
			}
			return ;
		}
		StartCoroutine(DownLoadImages(imagesDownLists));
	}

	IEnumerator  DownLoadImages(List<string> images)
	{
		Debug.Log("start DownLoadImages");
		// Cleared so that the completion count covers only this run's list.
		hasDownLoad.Clear();
		for(int i=0;i<images.Count;++i)
		{
			string[] names=images[i].Split('/');
			// Key example: x/y/icon.big.png gives the file name icon.big.png and the key icon.
			string [] name=names[names.Length-1].Split('.');
			string nameWithoutExtra=name[0];
			
			delayTime=0;
			string filePath = Application.persistentDataPath + "/ImageData/" + names[names.Length-1];
			
			FileInfo fi= new FileInfo(filePath);
			if (fi.Exists)
			{
			// A file already in the pool is not decoded again, but it still counts as done.
			if(!AssetBundelPool.Instance().imagePool.ContainsKey(nameWithoutExtra))
				{
				byte[] temptextureByte=ReadNativeByte(filePath);
				// The 2x2 size is only a starting size, because LoadImage resizes the texture to
				// the decoded image.
				Texture2D t_dynamic_tx = new Texture2D(2, 2, TextureFormat.ARGB32, false);

				t_dynamic_tx.LoadImage(temptextureByte);
		
				AssetBundelPool.Instance().AddImageWithName(nameWithoutExtra,t_dynamic_tx);
				hasDownLoad.Add(images[i]);
				}
				else
				{
					hasDownLoad.Add(images[i]);
				}
				
			}
			else
			{
				
				WWW image=new WWW(images[i]);
				Debug.LogWarning("before In~~");
				yield return image;
				Debug.LogWarning("In~~");
				Debug.LogError("download image "+nameWithoutExtra);
				if(!string.IsNullOrEmpty(image.error))
				{
					Debug.LogError("www download error  "+image.error);
					Debug.LogError("address  "+images[i]);
					if(downLoadAllAsseteCompeleteEvent!=null)
					{
						downLoadAllAsseteCompeleteEvent(false);
					}
				}
				if(image.isDone)
				{
					if(image.error==null)
					{

						Texture2D temptexture = image.texture;
						// An 8 by 8 texture is discarded without being cached but is still
						// counted, so it does not block the final true.
						if(temptexture.width == 8&&temptexture.height==8)
						{
							Destroy(temptexture);
							hasDownLoad.Add(images[i]);
						}
						else
						{
						// The image is loaded into a new ARGB32 texture, which is written to disk
						// and added to the pool, and the request's own texture is then destroyed.
						Texture2D t_dynamic_tx = new Texture2D(temptexture.width, temptexture.height, TextureFormat.ARGB32, false);
							image.LoadImageIntoTexture(t_dynamic_tx);
							WritteToNative(Application.persistentDataPath + "/ImageData",names[names.Length-1],t_dynamic_tx.EncodeToPNG());
							Destroy(temptexture);
							AssetBundelPool.Instance().AddImageWithName(nameWithoutExtra,t_dynamic_tx);
							
						hasDownLoad.Add(images[i]);
						}
					}

					
				}

			}
			
		}
		if(images.Count==hasDownLoad.Count)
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
			File.WriteAllBytes((path + "/" + name),info);

			Debug.Log("wrette  compelete");
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}
	
	private byte[] ReadNativeByte(string path)
	{
		byte[] info=new byte[0];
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
			Debug.Log("path  is not  failed");
		}
		try
		{
			info = File.ReadAllBytes(path);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
	
		return info;
	}
}
