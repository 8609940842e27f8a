/*
 * Exercises the download chain in three steps. Start downloads test.txt through a DownAssetBundle,
 * and its callback reads the text back through the download server and then starts an image
 * download. The image callback then shows the pooled texture on the teture UITexture.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestDownLoad : MonoBehaviour {


	public UITexture teture;
	// Use this for initialization
	void Start () {
		DownText();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void DownText()
	{
		List<string> downText=new List<string>();
		downText.Add(GaltaLorService.HTTP_IP+"test.txt");
		DownAssetBundle Temp=gameObject.AddComponent<DownAssetBundle>();
		Temp.downloadLists=downText;
		Temp.downLoadAllAsseteCompeleteEvent=new DownAssetBundle.DownLoadAllAsseteCompelete(DownLoadTextCompelete);
		Temp.SartDown();
	}

	private void DownLoadTextCompelete(bool iscompelete)
	{
		if(iscompelete)
		{
		DownAssetBundle downAssetBundle=gameObject.GetComponent<DownAssetBundle>();
			Destroy(downAssetBundle);
			string info=ServiceFactory.SharedFactory.GetDownLoadServer().Load("test");
		Debug.LogError(info);

		}
		// The image download starts whatever the text result was.
		List<string> downImages=new List<string>();
		downImages.Add(GaltaLorService.HTTP_IP+"saishiliebiao5_zi.png");
		DownLoadImage temp=gameObject.AddComponent<DownLoadImage>();

		temp.imagesDownLists=downImages;
		temp.downLoadAllAsseteCompeleteEvent=new DownLoadImage.DownLoadAllAsseteCompelete(DownLoadImagetCompelete);
		temp.SartDownImages();
	}

	private void DownLoadImagetCompelete(bool isComplete)
	{
		DownLoadImage temp=gameObject.GetComponent<DownLoadImage>();

		Destroy(temp);
		if(isComplete)
		{
			// This name matches the key that DownLoadImage stores, which is the URL's file name
			// without its extension.
			Texture2D temptexture=ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages("saishiliebiao5_zi");
			teture.mainTexture=temptexture;
		}
		else
		{
			Debug.LogError("download is error");
		}

	}
}
