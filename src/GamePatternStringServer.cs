/*
 * Loads game pattern data from Unity Resources and turns it into lookup tables keyed by resolved
 * names. A JSON asset supplies an index-to-string table. Binary pattern assets are deserialized
 * into ObjectPatternData, and their nodes are copied into switch objects whose fixed-point
 * transforms are divided by 10000, then indexed by node name. ReadGamePatternDatas must run before
 * ReadPatternObjectData, because resolving a name reads the string table. ReadPatternObjectData
 * rebuilds the per-level maps and then adds the common asset's nodes, which fill only names the
 * level has not taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePatternStringServer : IGamePatternStringServer
{
    /// <summary>
    /// Filled by ReadGamePatternDatas and null until then, so any name lookup made before that call
    /// throws.
    /// </summary>
    Dictionary<int, string> allPatternStringDatas;

    /// <summary>
    /// Cached deserialized level_map asset, which ReadPatternObjectData reuses once
    /// levelMapDataIsInit is true.
    /// </summary>
    ObjectPatternData level_Map_detailData;

    bool allStringDataIsinit = false;

    bool levelMapDataIsInit = false;

    /// <summary>
    /// Holds the converted nodes of the current level followed by those of the common asset.
    /// </summary>
    ObjectPatterDatalevelDataSwitch patternDatasLevelManger;

    /// <summary>
    /// Maps a resolved node name to the child indices of its first occurrence; level nodes are
    /// added before common ones, so a level node wins a name clash.
    /// </summary>
    Dictionary<string, List<int>> mapChilds = new Dictionary<string, List<int>>();

    /// <summary>
    /// Built at the end of LoadConmonPatternData from patternDatasLevelManger.datas in order, so
    /// level entries again take precedence over common ones.
    /// </summary>
    Dictionary<string, PatternNodeDatalevelDataSwitch> mAllPatternNodeDatalevelMagerLists = new Dictionary<string, PatternNodeDatalevelDataSwitch>();

    /// <summary>
    /// Name column of the downloaded level_map text, fetched lazily while the list is empty.
    /// </summary>
    List<string> levelMapDataLists = new List<string>();

    #region  allStringData

    public void ReadGamePatternDatas()
    {
        TextAsset gameStringData = (TextAsset)Resources.Load("allStringInGame");

        allPatternStringDatas = new Dictionary<int, string>();


        List<StringData> readStringData = new List<StringData>();

        // The deserialized list replaces the empty one created just above.
        readStringData = LitJson.JsonMapper.ToObject<List<StringData>>(gameStringData.text);

        for (int i = 0; i < readStringData.Count; i++)
        {

            // A repeated index is skipped, so the first value read for it is kept.
            if (!allPatternStringDatas.ContainsKey(readStringData[i].index))
            {
                allPatternStringDatas.Add(readStringData[i].index, readStringData[i].stringValue);
            }

        }
        allStringDataIsinit = true;

    }

    public string GetObjectedNameWithIndex(int indexId)
    {
        // Throws KeyNotFoundException for an unknown index, and NullReferenceException if the
        // table has not been loaded yet.
        return allPatternStringDatas[indexId];
    }

    public bool GetallStringDataIsinit()
    {
        return allStringDataIsinit;
    }

    public bool GetlevelMapDataIsInit()
    {
        return levelMapDataIsInit;
    }

    #endregion

    #region levelMapioData

    public void ReadLevelMapDetailData()
    {
        level_Map_detailData = new ObjectPatternData();

        TextAsset binAsset = (TextAsset)Resources.Load("plevel_map");

        byte[] filebytes = binAsset.bytes;



        System.Type type = level_Map_detailData.GetType();
        // Deserializes the whole byte array from offset 0; the empty instance created above only
        // supplies the target type.
        level_Map_detailData = (ObjectPatternData)Serializer.BytesToObjectFastNew(filebytes, type, 0, filebytes.Length);

        levelMapDataIsInit = true;

    }
    public ObjectPatternData GetLevelMapDetailData()
    {

        return level_Map_detailData;
    }

    #endregion

    #region  patternIoData

    public void ReadPatternObjectData(string levelMapName)
    {
        float startTime = UnityEngine.Time.realtimeSinceStartup;

        ObjectPatternData allPatternIOdata = new ObjectPatternData();
        // The level_map name reuses the cached detail data; any other name loads the asset with a
        // "p" prefix, so "forest" loads "pforest".
        if (levelMapName == "level_map") //地图数据
        {
            if (!GetlevelMapDataIsInit())
            {
                ReadLevelMapDetailData();
            }
            allPatternIOdata = level_Map_detailData;
        }
        else
        {
            TextAsset binAsset = (TextAsset)Resources.Load("p" + levelMapName);
            
            byte[] filebytes = binAsset.bytes;

            System.Type type = allPatternIOdata.GetType();
            allPatternIOdata = (ObjectPatternData)Serializer.BytesToObjectFastNew(filebytes, type, 0, filebytes.Length);
        }
        // A new manager replaces the previous one on every call, and mapChilds and
        // mAllPatternNodeDatalevelMagerLists are cleared, so only the current level's names stay
        // mapped.
        patternDatasLevelManger = new ObjectPatterDatalevelDataSwitch();

        mapChilds.Clear();

        mAllPatternNodeDatalevelMagerLists.Clear();

        patternDatasLevelManger.name = allPatternIOdata.name;

        patternDatasLevelManger.datas = new List<PatternNodeDatalevelDataSwitch>();

        // Must come after the manager is created, because conversion appends to
        // patternDatasLevelManger.datas.
        SwitchPatterDatasTopatternDatasLevelManger(allPatternIOdata);

        foreach (PatternNodeData item in allPatternIOdata.datas)
        {
            List<int> childsIndexs = new List<int>();
            for (int i = 0; i < item.childsIndedices.Count; i++)
            {
                childsIndexs.Add(item.childsIndedices[i].index);
            }
            // patternNodeName is an index into the string table, so the key is the resolved
            // string; a later node whose name resolves to the same string keeps the earlier node's
            // child list.
            if (!mapChilds.ContainsKey(GetObjectedNameWithIndex(item.patternNodeName)))
            {
                mapChilds.Add(GetObjectedNameWithIndex(item.patternNodeName), childsIndexs);
            }

        }

        // Reports the elapsed seconds through the error log.
        Debug.LogError("the time of chang1e level byte data to string is  ....." + (UnityEngine.Time.realtimeSinceStartup - startTime));

        // Common data is loaded only after the level nodes are mapped, so level entries claim
        // names first; the name-to-node map is built only inside this call.
        LoadConmonPatternData();

    }

    public List<int> GetPatternChilds(string levelPatternName)
    {
        // Throws KeyNotFoundException when the name is in neither the level nor the common data.
        return mapChilds[levelPatternName];
    }

    public PatternNodeDatalevelDataSwitch GetpatternNodeDatalevelMager(string levelname)
    {
        // Empty until LoadConmonPatternData finishes, so lookups made before then throw
        // KeyNotFoundException.
        return mAllPatternNodeDatalevelMagerLists[levelname];
    }
    void LoadConmonPatternData()
    {
        float  startTime = UnityEngine.Time.realtimeSinceStartup;
        ObjectPatternData allPatternIOdata = new ObjectPatternData ();

        TextAsset binAsset = (TextAsset)Resources.Load("plevel_map_common");
        byte[] filebytes = binAsset.bytes;
        //  物体模式,物体数据。
        System.Type type = allPatternIOdata.GetType();

        allPatternIOdata = (ObjectPatternData)Serializer.BytesToObjectFastNew(filebytes, type, 0, filebytes.Length);

        // Appends the common nodes after the level nodes already held by the manager.
        SwitchPatterDatasTopatternDatasLevelManger(allPatternIOdata);

        foreach (PatternNodeData item in allPatternIOdata.datas)
        {
            List<int> childsIndexs = new List<int>();
            for (int i = 0; i < item.childsIndedices.Count; i++)
            {
                childsIndexs.Add(item.childsIndedices[i].index);
            }
            // Names already taken by the current level are left unchanged.
            if (!mapChilds.ContainsKey(GetObjectedNameWithIndex(item.patternNodeName)))
            {
                mapChilds.Add(GetObjectedNameWithIndex(item.patternNodeName), childsIndexs);
            }

        }
        // Walks the level and common nodes together; for each resolved name only the first node is
        // stored.
        foreach (PatternNodeDatalevelDataSwitch item in patternDatasLevelManger.datas)
        {
            string modName = GetObjectedNameWithIndex(item.patternNodeName);
            if (!mAllPatternNodeDatalevelMagerLists.ContainsKey(modName))
            {
                mAllPatternNodeDatalevelMagerLists.Add(modName, item);
            }
        }

        Debug.LogError("the time of chang1e common byte data to string is  ===" + (UnityEngine.Time.realtimeSinceStartup - startTime));
	}

	/// <summary>
	/// Converts each node into a switch node, copying its child indices and scaling every transform
	/// component by 1/10000. Only two levels of childsDada are copied: each copied grandchild gets
	/// an empty childs list, and anything nested below it is not carried over.
	/// </summary>
	private void SwitchPatterDatasTopatternDatasLevelManger(ObjectPatternData data)
    {


        foreach (PatternNodeData item in data.datas)
        {
            PatternNodeDatalevelDataSwitch patter = new PatternNodeDatalevelDataSwitch();
            patter.patternNodeName = item.patternNodeName;

            patter.childsIndedices = new List<ChildsIndedisceSwitchlevelDataSwitch>();

            for (int i = 0; i < item.childsIndedices.Count; i++)
            {
                ChildsIndedisceSwitchlevelDataSwitch childIndeces = new ChildsIndedisceSwitchlevelDataSwitch();
                childIndeces.index = item.childsIndedices[i].index;
                patter.childsIndedices.Add(childIndeces);
            }

            patter.childsDada = new List<ChildPatternNodeLevelMager>();
            for (int i = 0; i < item.childsDada.Count; i++)
            {
                ChildPatternNodeLevelMager childData = new ChildPatternNodeLevelMager();

                // A stored value of 15000 becomes 1.5f and -2500 becomes -0.25f; the same scaling
                // applies to the position, rotation and scale fields below.
                childData.childLocalPostionX = item.childsDada[i].childLocalPostionX / 10000f;
                childData.childLocalPostionY = item.childsDada[i].childLocalPostionY / 10000f;
                childData.childLocalPostionZ = item.childsDada[i].childLocalPostionZ / 10000f;

                childData.childPostionX = item.childsDada[i].childPostionX / 10000f;
                childData.childPostionY = item.childsDada[i].childPostionY / 10000f;
                childData.childPostionZ = item.childsDada[i].childPostionZ / 10000f;

                childData.childRoationX = item.childsDada[i].childRoationX / 10000f;
                childData.childRoationY = item.childsDada[i].childRoationY / 10000f;
                childData.childRoationZ = item.childsDada[i].childRoationZ / 10000f;

                childData.childScaleX = item.childsDada[i].childScaleX / 10000f;
                childData.childScaleY = item.childsDada[i].childScaleY / 10000f;
                childData.childScaleZ = item.childsDada[i].childScaleZ / 10000f;

                childData.childName = item.childsDada[i].childName;
                childData.childs = new List<ChildPatternNodeLevelMager>();
                if (item.childsDada[i].childs.Count != 0)
                {
                    for (int j = 0; j < item.childsDada[i].childs.Count; j++)
                    {
                        ChildPatternNodeLevelMager childChildData = new ChildPatternNodeLevelMager();

                        childChildData.childLocalPostionX = item.childsDada[i].childs[j].childLocalPostionX / 10000f;
                        childChildData.childLocalPostionY = item.childsDada[i].childs[j].childLocalPostionY / 10000f;
                        childChildData.childLocalPostionZ = item.childsDada[i].childs[j].childLocalPostionZ / 10000f;

                        childChildData.childPostionX = item.childsDada[i].childs[j].childPostionX / 10000f;
                        childChildData.childPostionY = item.childsDada[i].childs[j].childPostionY / 10000f;
                        childChildData.childPostionZ = item.childsDada[i].childs[j].childPostionZ / 10000f;

                        childChildData.childRoationX = item.childsDada[i].childs[j].childRoationX / 10000f;
                        childChildData.childRoationY = item.childsDada[i].childs[j].childRoationY / 10000f;
                        childChildData.childRoationZ = item.childsDada[i].childs[j].childRoationZ / 10000f;

                        childChildData.childScaleX = item.childsDada[i].childs[j].childScaleX / 10000f;
                        childChildData.childScaleY = item.childsDada[i].childs[j].childScaleY / 10000f;
                        childChildData.childScaleZ = item.childsDada[i].childs[j].childScaleZ / 10000f;

                        childChildData.childName = item.childsDada[i].childs[j].childName;
                        // Grandchildren always get an empty list, whatever the source node holds.
                        childChildData.childs = new List<ChildPatternNodeLevelMager>();

                        childData.childs.Add(childChildData);
                    }

                }
                // A child is added only after its nested children are filled in.
                patter.childsDada.Add(childData);
            }
            patternDatasLevelManger.datas.Add(patter);
        }
    }

    /// <summary>
    /// Returns true only when every name parsed from eventMapData is present in the level_map name
    /// list; input that yields no names returns true.
    /// </summary>
    public bool CheackEventLevelIsContainsInLevelMap(string eventMapData)
    {

        List<string> mapDatalists = new List<string>();
        mapDatalists = LoadLevelMapDataFromString(eventMapData);

        if (levelMapDataLists.Count == 0)
        {
            // Fetched through the download server on first use; if parsing gives an empty list,
            // the fetch repeats on the next call.
            string levelMapString = ServiceFactory.SharedFactory.GetDownLoadServer().Load("level_map");
            levelMapDataLists = LoadLevelMapDataFromString(levelMapString);
        }
        foreach (string item in mapDatalists)
        {
            if (!levelMapDataLists.Contains(item))
            {
                return false;
            }
                     
        }

        return true;
    }

    List<string> LoadLevelMapDataFromString(string data)
    {
        List<string> datasFromMapData = new List<string>();
        // Parsing stops at the first blank or whitespace-only line, so any lines after it are
        // ignored.
        string[] wordsName = data.Split('\n');
        for (int i = 0; i < wordsName.Length; i++)
        {
            if (wordsName[i].Trim().Length == 0)
            {
                break;
            }

            // The third field is taken, so "a\tb\tname" yields "name"; adjacent separators produce
            // empty fields that still count, and a line with fewer than three fields throws
            // IndexOutOfRangeException.
            string[] dataOneline = wordsName[i].Split(new char[] { '\t', ' ' });
            // Trim removes surrounding whitespace, including a trailing carriage return left by
            // splitting on '\n'.
            datasFromMapData.Add(dataOneline[2].Trim());

        }

        return datasFromMapData;
    }
    #endregion
}
