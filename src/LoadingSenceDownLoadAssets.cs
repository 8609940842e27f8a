/*
 * At Start, attaches a DownAssetBundle to this object and has it download a fixed set of text
 * tables from GaltaLorService.HTTP_IP, one URL per name with .txt appended.
 */
using UnityEngine;
using System.Collections.Generic;
public class LoadingSenceDownLoadAssets : MonoBehaviour {

	public delegate void DownLoadCompelete();
	public DownLoadCompelete downLoadCompeleteEvent;
	private List<string> doanLoadLists;

	string[] needDwonTextNames={"TasklistEX","level_map","buyCardProbability","buyPetProbability","gameDataTable","PetGameData","TailGameData","ToolDataList","MailData","ExchangeList"};

	// Use this for initialization
	void Start () {
		DownAssetBundle temp=gameObject.AddComponent<DownAssetBundle>();
		InitDownLoadLists();
		temp.downloadLists=doanLoadLists;
		temp.downLoadAllAsseteCompeleteEvent=new DownAssetBundle.DownLoadAllAsseteCompelete(DownLoadComPlete);
		temp.SartDown();
	}


	private void InitDownLoadLists()
	{
		doanLoadLists=new List<string>();
		for(int i=0;i<needDwonTextNames.Length;++i)
		{
			// Names are trimmed before the URL is built, and the file name without .txt becomes
			// the key that DownAssetBundle stores the text under.
			doanLoadLists.Add(GaltaLorService.HTTP_IP+needDwonTextNames[i].Trim()+".txt");
		}
	}

	private void DownLoadComPlete(bool isSuccessed)
	{

	}
}
