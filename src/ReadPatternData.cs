using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#if UNITY_WP8
using System.IO.IsolatedStorage;
#endif
using System.IO;
using System;
using LitJson;

public class ReadPatternData : MonoBehaviour {


	// all map data inscene
	private IList<PatternNodeData> patternDatas = null;

	// group name to the levels it holds
	private Dictionary<string, List<string>> levelGroupToLevels;

	// the key to determine which data came from which place
	private  Dictionary<int,string> allLevelMapAndPerfabStringDatas = new  Dictionary<int,string> ();

	//all data in map,index for key 10000...
	private int dictionaryKeyCount = 10000;

	/// <summary>
	///stringDataList = nameValue data   for dictionary key
	/// </summary>
	private List<StringData> stringDataList = new List<StringData>();

	// Use this for initialization
	void Start () {
		GetPushMapLvelMap ();
	}


	/// <summary>
	/// Loads the level in scene.
	/// </summary>
	void LoadSceneLevel()
	{
		patternDatas = new List<PatternNodeData>() ;
		ObstacleSorter[] sorters = FindObjectsOfType<ObstacleSorter>();
		foreach(ObstacleSorter sorter in sorters)
		{
			PatternNodeData everySorter = new PatternNodeData();
			everySorter = ReadPatternGameObjectDataInSence (sorter.gameObject);
			patternDatas.Add(everySorter);
		}
		Debug.LogError ("Get patterndata in scene is compelet..............");
		Debug.LogError ("patternDatas[0].patternNodeName   " + patternDatas [0].patternNodeName);
		WrritePatterDataInOneFile (patternDatas);

	}

	void GetPushMapLvelMap()
	{
		List<string> allLevelMapString = new List<string> ();

		string levelMapString;

		// add sea path to all levelMap
		// level_map_500 *
		for (int i = 0; i < 45; i++) {
			if (i < 10) {
                levelMapString = "level_map_500" + i;
			} else if (i >= 0 && i < 100) {
                levelMapString = "level_map_50" + i;
			} else {
                levelMapString = "level_map_5" + i;
			}
            allLevelMapString.Add (levelMapString);
		}

		allLevelMapString.Add ("level_map");
		// add road path to all levelMap
		// level_map_100 *
		for (int i = 0; i < 21; i++) {
			if (i < 10) {
                levelMapString = "level_map_100" + i;
			} else if (i >= 0 && i < 100) {
                levelMapString = "level_map_10" + i;
			} else {
                levelMapString = "level_map_1" + i;
			}
            allLevelMapString.Add (levelMapString);
		}
        allLevelMapString.Add ("level_map_1100");


		string[] alllevelMapString = new string[allLevelMapString.Count];
		alllevelMapString = allLevelMapString.ToArray ();

		// group to level
		levelGroupToLevels = new Dictionary<string, List<string>> ();
        string[] levelGroups = ((TextAsset)Resources.Load("level_groups")).text.Split(new[] { '\n' });
        for (int i = 0; i < levelGroups.Length; i++)
        {
            if (levelGroups[i].Trim().Length == 0)
            {
                break;
            }
            string[] levelGroup = levelGroups[i].Split(new[] { '\t', ' ' });
            levelGroup = DeleteStringBlank.DeleteBlank(levelGroup);
            string groupName = levelGroup[0].Trim();
            if (!levelGroupToLevels.ContainsKey(groupName))
            {
                levelGroupToLevels[groupName] = new List<string>();
            }
            for (int j = 1; j < levelGroup.Length; j++)
            {
                if (levelGroup[j].Trim().Length > 0)
                {
                    levelGroupToLevels[groupName].Add(levelGroup[j].Trim());
                }
            }
        }

		for (int j = 0; j < alllevelMapString.Length; j++) {

			WrittedLevelData (alllevelMapString[j] );
		}


		GetPushMapLevelMapCommon ();

		StartCoroutine (WrittedAllStringInDictionaryLater ());
	}

	void GetPushMapLevelMapCommon()
	{
		List<string> allCommonLevelMapString = new List<string> ();

		allCommonLevelMapString.Add ("sea_lv1");
		allCommonLevelMapString.Add ("sea_lv2");
		allCommonLevelMapString.Add ("sea_lv3");
		allCommonLevelMapString.Add ("sea_lv4");
		allCommonLevelMapString.Add ("sea_lv_dummy");
		allCommonLevelMapString.Add ("sea_lv_Guide");
		allCommonLevelMapString.Add ("sea_lv_end");
		allCommonLevelMapString.Add ("sea_fudao");
		allCommonLevelMapString.Add ("WaveContainer");
        allCommonLevelMapString.Add("lv_alley_1");
        allCommonLevelMapString.Add("lv_alley_1_f");
        allCommonLevelMapString.Add("lv_alley_2");
        allCommonLevelMapString.Add("lv_alley_2_f");
        allCommonLevelMapString.Add("lv_alley_3");
        allCommonLevelMapString.Add("lv_alley_3_f");
		allCommonLevelMapString.Add ("lv_alley_4");
		allCommonLevelMapString.Add ("lv_alley_4_f");

		patternDatas = new List<PatternNodeData> ();
		List<ObstacleSorter> sorterCommons = new List<ObstacleSorter> ();

		foreach (string levelName in allCommonLevelMapString) {
			GameObject tempMapInscene = GameObject.Find (levelName);
			if (tempMapInscene == null) {
				Debug.LogError ("tempMapInscene is null!!!!" + levelName);
			}

			if (tempMapInscene != null && tempMapInscene.GetComponent<ObstacleSorter> () != null) {
				sorterCommons.Add (tempMapInscene.GetComponent<ObstacleSorter> ());
			}
		}

		foreach (ObstacleSorter everySorter in sorterCommons) {

			Debug.Log ("<color=teal>everySorter==" + everySorter + "</color> ");
			PatternNodeData everySorterData = new PatternNodeData ();
			everySorterData = ReadPatternGameObjectDataInSence (everySorter.gameObject);
			patternDatas.Add (everySorterData);
		}
		WrritePatterDataWithLevelName (patternDatas, "level_map_common");
    }


	void WrittedLevelData (string levelName)
	{
		List<string> levelMapLevel = new List<string> ();
		List<string> levelslevellevel = new List<string> ();
        List<string> correctDatas = new List<string>();

		Debug.Log ("<color=teal>" + levelName + "</color> ");
		string[] levels = ((TextAsset)Resources.Load(levelName)).text.Split(new[] { '\n' });
		for (int i = 0; i < levels.Length; i++)
		{
			if (levels[i].Trim().Length == 0)
			{
				break;
			}
			string[] fields = levels[i].Split(new[] { '\t', ' ' });
            fields = DeleteStringBlank.DeleteBlank(fields);
			levelMapLevel.Add (fields [2].ToString ());

		}
		foreach (string s in levelMapLevel) {
			levelslevellevel = levelGroupToLevels[s];

			for (int ii = 0; ii < levelslevellevel.Count; ii++) {
				correctDatas.Add (levelslevellevel [ii]);
				if(!correctDatas.Contains(levelslevellevel [ii]+"_f")){
                    correctDatas.Add(levelslevellevel[ii] + "_f");
				}
			}

		}
		patternDatas = new List<PatternNodeData> ();

		List<ObstacleSorter> sorter_levelslevel = new List<ObstacleSorter> ();
		foreach (string levelName2 in correctDatas) {
			GameObject tempMapInscene2 = GameObject.Find (levelName2);
            if (tempMapInscene2 == null){
                Debug.LogError("tempMapInscene=null!!!!" + levelName2);
            }
			if (tempMapInscene2 != null && tempMapInscene2.GetComponent<ObstacleSorter> () != null) {
				sorter_levelslevel.Add (tempMapInscene2.GetComponent<ObstacleSorter> ());
			}
		}
		foreach (ObstacleSorter everySorter in sorter_levelslevel) {
			PatternNodeData everySorterData = new PatternNodeData ();
			everySorterData = ReadPatternGameObjectDataInSence (everySorter.gameObject);
			patternDatas.Add (everySorterData);
		}
		Debug.LogError ("Get patterndata in scene is compelet..............");
		if (patternDatas.Count > 0) {
			Debug.LogError ("patternDatas[0].patternNodeName   " + patternDatas [0].patternNodeName);
		}
		WrritePatterDataWithLevelName (patternDatas, levelName);
	}



    public PatternNodeData ReadPatternGameObjectDataInSence(GameObject sorterObject)
    {
        PatternNodeData patternDatas = new PatternNodeData();

        int nameKey = GetDataKey(sorterObject.name);
        patternDatas.patternNodeName = nameKey;
        AddLevelMapAndPerfabStringDatas(sorterObject.name,nameKey);

        ObstacleSorter sorter = sorterObject.GetComponent<ObstacleSorter>();
        if (sorter == null)
        {
            Debug.LogError("sorterObject   is not addcompenet  ObstacleSorter");
        }
        else
        {
            IList<ChildsIndedisceSwitch> indiceWithSwith = new List<ChildsIndedisceSwitch>();
            for (int j = 0; j < sorter.childIndices.Length; j++)
            {
                ChildsIndedisceSwitch childsIndedice = new ChildsIndedisceSwitch();
                childsIndedice.index = sorter.childIndices[j];
                indiceWithSwith.Add(childsIndedice);
            }
            patternDatas.childsIndedices = indiceWithSwith;
        }

        patternDatas.childsDada = new List<ChildPatternNode>();
        for (int i = 0; i < sorter.transform.childCount; i++)
        {
            ChildPatternNode childPatternDatas = GetChildNodeData(sorterObject.transform.GetChild(i).gameObject);
            patternDatas.childsDada.Add(childPatternDatas);
        }
        return patternDatas;
    }


    public ChildPatternNode GetChildNodeData(GameObject obj)
    {
        ChildPatternNode childPatternDatas = new ChildPatternNode();
        Transform tr = obj.transform;

        int nameKey = GetDataKey(tr.gameObject.name);
        childPatternDatas.childName = nameKey;
        AddLevelMapAndPerfabStringDatas(tr.gameObject.name, nameKey);

        childPatternDatas.childPostionX = (int)(tr.position.x * 10000);
        childPatternDatas.childPostionY = (int)(tr.position.y * 10000);
        childPatternDatas.childPostionZ = (int)(tr.position.z * 10000);
        childPatternDatas.childLocalPostionX = (int)(tr.localPosition.x * 10000);
        childPatternDatas.childLocalPostionY = (int)(tr.localPosition.y * 10000);
        childPatternDatas.childLocalPostionZ = (int)(tr.localPosition.z * 10000);
        childPatternDatas.childRoationX = (int)(tr.eulerAngles.x * 10000);
        childPatternDatas.childRoationY = (int)(tr.eulerAngles.y * 10000);
        childPatternDatas.childRoationZ = (int)(tr.eulerAngles.z * 10000);
        childPatternDatas.childScaleX = (int)(tr.lossyScale.x * 10000);
        childPatternDatas.childScaleY = (int)(tr.lossyScale.y * 10000);
        childPatternDatas.childScaleZ = (int)(tr.lossyScale.z * 10000);

        childPatternDatas.childs = new List<ChildPatternNode>();

        if (obj.tag == "composite")
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                ChildPatternNode childChildPatternDatas = GetScondLyaerChildNodeData(tr.GetChild(i).gameObject);
                childPatternDatas.childs.Add(childChildPatternDatas);
            }
        }

        return childPatternDatas;
    }

    public ChildPatternNode GetScondLyaerChildNodeData(GameObject obj)
    {
        ChildPatternNode childPatternDatas = new ChildPatternNode();
        Transform tr = obj.transform;

        int nameKey = GetDataKey(tr.gameObject.name);
        childPatternDatas.childName = nameKey;
        AddLevelMapAndPerfabStringDatas(tr.gameObject.name, nameKey);

        childPatternDatas.childPostionX = (int)(tr.position.x * 10000);
        childPatternDatas.childPostionY = (int)(tr.position.y * 10000);
        childPatternDatas.childPostionZ = (int)(tr.position.z * 10000);
        childPatternDatas.childLocalPostionX = (int)(tr.localPosition.x * 10000);
        childPatternDatas.childLocalPostionY = (int)(tr.localPosition.y * 10000);
        childPatternDatas.childLocalPostionZ = (int)(tr.localPosition.z * 10000);
        childPatternDatas.childRoationX = (int)(tr.eulerAngles.x * 10000);
        childPatternDatas.childRoationY = (int)(tr.eulerAngles.y * 10000);
        childPatternDatas.childRoationZ = (int)(tr.eulerAngles.z * 10000);
        childPatternDatas.childScaleX = (int)(tr.lossyScale.x * 10000);
        childPatternDatas.childScaleY = (int)(tr.lossyScale.y * 10000);
        childPatternDatas.childScaleZ = (int)(tr.lossyScale.z * 10000);
        
        return childPatternDatas;
    }
        public void WrritePatterDataWithLevelName (IList<PatternNodeData> datas, string levelName)
    {
        StartCoroutine(WrittedDataWithName(datas, levelName));
	}


    public void WrritePatterDataInOneFile(IList<PatternNodeData> datas)
    {
        StartCoroutine(WrittedData(datas));
    }

    private IEnumerator WrittedDataWithName(IList<PatternNodeData> datas, string levelName)
    {

        yield return null;
        ObjectPatternData finalData = new ObjectPatternData();
        finalData.datas = datas;

        int index = GetDataKey(levelName);
        finalData.name = index;
        AddLevelMapAndPerfabStringDatas(levelName, index);

		byte[] patternDataByte = Serializer.ObjectToBytes (finalData);

		Debug.LogError ("patternDataByte.Length   " + patternDataByte.Length);
		WritteToNative (Application.dataPath + "/StreamingAssets", "p"+levelName, patternDataByte);
    }

	public int GetDataKey(string stringData)
	{
		if(!allLevelMapAndPerfabStringDatas.ContainsValue(stringData))
		{
			dictionaryKeyCount++;
		}else{
			foreach (KeyValuePair<int, string> item in allLevelMapAndPerfabStringDatas) {
				if (item.Value == stringData) {
					return item.Key;
				}
			}
		}
		return dictionaryKeyCount;
	}

	private void AddLevelMapAndPerfabStringDatas(string stringData , int indexKey)
	{
		if(!allLevelMapAndPerfabStringDatas.ContainsValue(stringData))
		{
			allLevelMapAndPerfabStringDatas.Add(indexKey, stringData);
			StringData stringDataHolder = new StringData ();
			stringDataHolder.index = indexKey;
			stringDataHolder.stringValue = stringData;
			stringDataList.Add (stringDataHolder);
		}
	}

	private IEnumerator WrittedAllStringInDictionaryLater()
	{
		yield return null;
		yield return null;
		WrittedAllStringInDictionary ();
	}

	private void WrittedAllStringInDictionary()
	{
		
		string allGameString = JsonMapper.ToJson (stringDataList);
		Debug.LogError ("..................... allStringInGame ");
		WritteToNativeText (Application.dataPath + "/StreamingAssets/allStringInGame.txt", allGameString);
	}


    private  IEnumerator WrittedData(IList<PatternNodeData> datas)
    {
        yield return null;
        ObjectPatternData finalData = new ObjectPatternData();
        finalData.datas = datas;

		int keyIndexThere = GetDataKey("all");
		finalData.name = keyIndexThere;
		AddLevelMapAndPerfabStringDatas("all",keyIndexThere);

		byte[] patternDataByte = Serializer.ObjectToBytes (finalData);

		Debug.LogError ("patternDataByte.Length   " + patternDataByte.Length);
		WritteToNative (Application.dataPath + "/StreamingAssets", "patternData", patternDataByte);
    }
    
    void WritteToNativeText(string path, string data)
    {
        try
        {
				File.WriteAllText (path, data);
			Debug.LogError ("writted  .................");

        }
        catch (Exception ex)
        {
            Debug.LogError ("wrrite game need string datas failed");
            Debug.Log (ex.Message);
        }
    }

	void WritteToNative(string path, string name, byte[] info)
	{

        // create file path
        try
        {
            string direcotryName = System.IO.Path.GetDirectoryName(path + "/" + name);
            if (!Directory.Exists(direcotryName))
            {
                Directory.CreateDirectory(direcotryName);
            }
        }
        catch (Exception)
        {
            Debug.Log("Create file  "+ name + " failed  ........");
        }

        // write file
        try
        {
				File.WriteAllBytes (path + "/" + name+".bytes", info);
			Debug.Log ("write   "+name+"  file   complete.......");


        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
			Debug.Log ("write   "+name+"  file   failed.......");
        }
    }



    private byte[] ReadNativeByte(string path)
    {
        byte[] bytes = new byte[0] ;
		try
		{
			string direcotryName = System.IO.Path.GetDirectoryName(path );
			if (!Directory.Exists(direcotryName))
			{
				Debug.LogError ("file    "+ name + "    not exit.....");

			}
		}
		catch (Exception)
		{
			Debug.Log ("path  is not  exit");
		}

		try
		{
			bytes = File.ReadAllBytes(path );
			Debug.LogError ("file    "+ name + "    read complete .....");
		}
		catch (Exception ex)
		{
			Debug.Log (ex.Message);

		}
		return bytes;
	}
}



[Serializable]
public class ObjectPatternData:Serializable {
    public int name;
	public IList<PatternNodeData> datas;

}


public class ObjectPatterDatalevelDataSwitch {

	public int name;
	public IList<PatternNodeDatalevelDataSwitch> datas;
}

[Serializable]
public class PatternNodeData: Serializable
{
    public int patternNodeName;
    public IList<ChildsIndedisceSwitch> childsIndedices;
    public IList<ChildPatternNode> childsDada;
}


[Serializable]
public class PatternNodeDatalevelDataSwitch
{
    public int patternNodeName;
    public IList<ChildsIndedisceSwitchlevelDataSwitch> childsIndedices;
    public IList<ChildPatternNodeLevelMager> childsDada;
}

[Serializable]
public class ChildsIndedisceSwitch : Serializable
{
	public int index;
}


[Serializable]
public class ChildsIndedisceSwitchlevelDataSwitch
{
    public int index;
}

[Serializable]
public class StringData
{
	public int index;
	public string stringValue;
}

[Serializable]
public class ChildPatternNode: Serializable
{
    public int childName;
    public int childPostionX;
    public int childPostionY;
    public int childPostionZ;
    public int childLocalPostionX;
    public int childLocalPostionY;
    public int childLocalPostionZ;
    public int childRoationX;
    public int childRoationY;
    public int childRoationZ;
    public int childScaleX;
    public int childScaleY;
    public int childScaleZ;
    public IList<ChildPatternNode> childs;

}
[Serializable]
public class ChildPatternNodeLevelMager
{
    public int childName;
    public float childPostionX;
    public float childPostionY;
    public float childPostionZ;
    public float childLocalPostionX;
    public float childLocalPostionY;
    public float childLocalPostionZ;
    public float childRoationX;
    public float childRoationY;
    public float childRoationZ;
    public float childScaleX;
    public float childScaleY;
    public float childScaleZ;
	public IList<ChildPatternNodeLevelMager> childs;
}
