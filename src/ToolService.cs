/*
 * Loads the game's item table and mystery-box table once in the constructor, then answers lookups
 * and keeps per-player item state in PreviewLabs.PlayerPrefs. Items come from text returned by the
 * download service, one row per item, with fields split on tabs or spaces and a cost-price-value
 * triple for each level. Boxes come from a JSON array in a Unity Resources asset. The item's
 * stored level picks which triple's value becomes its base duration, and the skill service adds
 * its permanent bonus to that. The active box is a stored id, with -1 meaning none, and item
 * counts and levels are stored per type name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System;
using LitJson;
using PreviewLabs;

public class ToolService : IToolService
{

    //道具数据文件
    private TextAsset allToolsTextData;
    //神秘宝箱数据文件
    private TextAsset allMyseriousBoxesTextData;
    private float shieldDuration = 9f;
    private float dieRushDuration = 2f;
    private float magnetDuration = 7f;
    private float enlargeDuration = 8f;
	private float doubleCoinDuration = 8f;
    //存储所有道具类型数据
    private IList<ToolInGame> allTools;
    //构造存储所有神秘宝箱的数据源
    private IList<MyseriousBox> allMyseriousBoxes;

    //GUI key
    public static string TOTAL_TOOL_KEY = "TOTAL_TOOL_KEY";

    public static string TOTAL_COIN_KEY = "TOTAL_COIN_KEY";
    //神秘宝箱key
    public static string MYSTERIOUS_BOX_KEY = "MYSTERIOUS_BOX_KEY";


    /// <summary>
    /// Both tables load here before any lookup can run; a missing box asset or a malformed item row
    /// throws from the constructor, so no instance is created.
    /// </summary>
    public ToolService()
    {
        LoadAllTools();
        LoadAllMyseriousBoxes();
    }


    //加载所有的神秘宝箱
    private void LoadAllMyseriousBoxes()
    {
        allMyseriousBoxes = new List<MyseriousBox>();
        //读取载入到内存
        allMyseriousBoxesTextData =  (TextAsset)(Resources.Load("myseriousBoxData"));
        // The asset must be a JSON array of objects with id, desc and skills; if it is missing the
        // cast leaves null, and calling ToString on it throws.
        JsonData jsonObject = JsonMapper.ToObject(allMyseriousBoxesTextData.ToString());
        IList<MyseriousBox> tempList = new List<MyseriousBox>();
        for (int i = 0; i < jsonObject.Count; i++)
        {
            ///1.返回ID
            int id = int.Parse(jsonObject[i]["id"].ToString());
            ///2.返回描述
            string disc = jsonObject[i]["desc"].ToString();
            ///3.返回技能
            JsonData altiSkill = jsonObject[i]["skills"];
            MyseriousBox myserious = new MyseriousBox();
            myserious.id = id;
            myserious.desc = disc;
            // Skills are kept as raw JsonData and turned into strings only in
            // GetNowActiveMyseriousBoxSkill.
            myserious.skill = altiSkill;
            tempList.Add(myserious);
        }
        allMyseriousBoxes = tempList;


    }

    //加载所有的道具
    private void LoadAllTools()
    {
        allTools = new List<ToolInGame>();

        //读取载入到内存
        string[] toolDataList = ServiceFactory.SharedFactory.GetDownLoadServer().Load("ToolDataList").Split('\n');
        //逐行读取，因为文件内第一行为描述性字符 所以 i从1开始
        for (int i = 1; i < toolDataList.Length; i++)
        {

            ToolInGame toolInGame = new ToolInGame();
            ///0.判断是否为空白行，如果为空白行则结束
            //文件末尾默认会有一个空行换行符，所以当为空行的时候跳出循环
            if (toolDataList[i].Trim().Length == 0)
            {
                // Reading stops at the first blank line, so any rows after a blank line in the
                // middle of the data are ignored.
                break;
            }
            ///1.返回ID
            string[] s = toolDataList[i].Split('\t', ' ');
            //去掉数组中的空值
            s = DeleteStringBlank.DeleteBlank(s);
            // Fields split on both tabs and spaces, so names and descriptions must contain
            // neither; "2 MAGNET Magnet Pull 1 100 5 1 200 7" gives id 2, type MAGNET, name
            // "Magnet", description "Pull", then two levels.
            int id = int.Parse(s[0]);
            toolInGame.id = id;
            ///2.返回type类型
            TOOL_TYPE type = (TOOL_TYPE)Enum.Parse(typeof(TOOL_TYPE), s[1].ToString());
            toolInGame.toolType = type;
            ///3.返回名称
            string name = s[2].ToString();
            toolInGame.name = name;
            ///4.返回描述
            string disc = s[3].ToString().Trim();
            toolInGame.disc = disc;
            ///5.返回各级别DATA类型

            IList<ToolInGameData> tlist = new List<ToolInGameData>();
            //剩余属性条目
            int remainProRecords = (s.Length - 4) / 3;
            //进入相应的刷选
            for (int k = 0; k < remainProRecords; k++)
            {
                ToolInGameData tmp = new ToolInGameData();
                // Level k reads cost type, price and value at indexes 4 + 3k, 5 + 3k and 6 + 3k;
                // the group count (s.Length - 4) / 3 drops a trailing incomplete group, e.g. 11
                // fields give 2 levels.
                int costType = int.Parse(s[3 + k * 3 + 1].ToString());
                tmp.costType = costType;
                int price = int.Parse(s[3 + k * 3 + 2].ToString());
                tmp.price = price;
                // Only the value is parsed with the invariant culture, so "7.5" reads the same
                // under any locale; the integer fields use the current culture.
                float value = float.Parse(s[3 + k * 3 + 3].ToString(), CultureInfo.InvariantCulture);
                tmp.value = value;
                tlist.Add(tmp);

            }
            // The position in this list is the level number, because GetToolTime reads
            // toolData[level].
            toolInGame.toolData = tlist;

            allTools.Add(toolInGame);
        }

    }

    //通过类型寻找ID
    private int ConvertTypeToId(TOOL_TYPE type)
    {
        for (int i = 0; i < allTools.Count; i++)
        {
            if (type == allTools[i].toolType)
            {
                // Returns the id of the first row with this type; -1 when no row has it.
                return allTools[i].id;
            }
        }
        return -1;
    }

    //返回所有工具的数据
    public IList<ToolInGame> GetAllToolsData()
    {



        IList<ToolInGame> result = new List<ToolInGame>();
        // The internal list itself is returned, so callers that change it change the service's
        // data.
        result = allTools;
        return result;

    }


    #region 神秘宝箱
    //通过神秘宝箱的ID获取神秘宝箱的数据
    public MyseriousBox GetMyseriousBox(int myseriousBoxId)
    {
        for (int i = 0; i < allMyseriousBoxes.Count; i++)
        {
            if (allMyseriousBoxes[i].id == myseriousBoxId)
            {
                // Linear search by id; null is returned when no loaded box has it.
                return allMyseriousBoxes[i];
            }
        }
        return null;
    }

    //买神秘宝箱
    public MyseriousBox BuyMyseriousBox()
    {
        System.Random rd = new System.Random();
        // Next(0, 10) yields 0 to 9 inclusive. The id is stored as active even when no box has it,
        // and then both this call and later GetActiveMyseriousBox calls return null.
        int ran = rd.Next(0, 10);
        PreviewLabs.PlayerPrefs.SetInt(MYSTERIOUS_BOX_KEY, ran, true);
        return GetMyseriousBox(ran);
    }

    //买特指的神秘宝箱
    public void BuyMyseriousBoxIndex(int myseriousIndex)
    {
        System.Random rd = new System.Random();
        int ran = myseriousIndex;
        // Stores the given id as active without checking that a box exists; passing -1 clears the
        // active box just as UseMyseriousBox does.
        PreviewLabs.PlayerPrefs.SetInt(MYSTERIOUS_BOX_KEY, ran, true);
    }

    //获得神秘宝箱，如果没有已开启则返回为null
    public MyseriousBox GetActiveMyseriousBox()
    {
        if (!PreviewLabs.PlayerPrefs.HasKey(MYSTERIOUS_BOX_KEY))
        {
            //设置先開啟
            PreviewLabs.PlayerPrefs.SetInt(MYSTERIOUS_BOX_KEY, -1, true);
            // The first call seeds the key with -1, the value meaning no active box, and returns
            // null.
            return null;
        }
        int activeCheck = PreviewLabs.PlayerPrefs.GetInt(MYSTERIOUS_BOX_KEY);
        if (activeCheck != -1)
        {
            return GetMyseriousBox(activeCheck);
        }
        else
        {
            return null;
        }
    }

    //使用神秘宝箱
    public void UseMyseriousBox()
    {
        // Writing -1 clears the active box, so GetActiveMyseriousBox and
        // GetNowActiveMyseriousBoxSkill return null until another box is bought.
        PreviewLabs.PlayerPrefs.SetInt(MYSTERIOUS_BOX_KEY, -1, true);
    }

    //获取当前神秘宝箱技能
    public string[] GetNowActiveMyseriousBoxSkill()
    {
        MyseriousBox box = GetActiveMyseriousBox();
        // Null stands both for no active box and for a box whose skill list is empty.
        if (box != null && box.skill.Count != 0)
        {
            string[] result = new string[box.skill.Count];
            // Every skill is copied into the array.
            for (int i = 0; i < box.skill.Count; i++)
            {
                result[i] = box.skill[i].ToString();
            }
            return result;
        }
        else
        {
            return null;
        }
    }
    #endregion



    //获取当前状态的level
    public int GetToolLevel(TOOL_TYPE toolType)
    {
        // The level key is the enum name plus "_LEVEL", e.g. "MAGNET_LEVEL"; a missing level is
        // saved as 0, so every type starts at its first data row.
        string keyLevel = toolType.ToString() + "_LEVEL";

        if (!PreviewLabs.PlayerPrefs.HasKey(keyLevel))
        {
            PreviewLabs.PlayerPrefs.SetInt(keyLevel, 0, true);
        }
        int level = PreviewLabs.PlayerPrefs.GetInt(keyLevel);
        return level;
    }

    //升级
    public void UpgradeLevel(TOOL_TYPE toolType)
    {
        int level = GetToolLevel(toolType);
        string keyLevel = toolType.ToString() + "_LEVEL";
        // No limit is checked, and GetToolTime needs the level to stay below the number of loaded
        // level rows. From level 2, the new level 3 is saved and 4 is passed to the task service.
        PreviewLabs.PlayerPrefs.SetInt(keyLevel, level + 1, true);
        //注册升级任务
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PROP_UPGRADE, (level + 1) + 1);

    }

    //根据道具类型获取icon路径
    public string GetToolIcon(TOOL_TYPE toolType)
    {
        if (toolType == TOOL_TYPE.DIE_RUSH)
        {

            // DIE_RUSH and MAGNET both map to "magnetIcon"; a type without a branch, such as
            // SCORE_MULTIPLIER_UP, logs and gets null.
            string iconPath = "magnetIcon";
            return iconPath;

        }
        else if (toolType == TOOL_TYPE.ENLARGE)
        {

            string iconPath = "EnlargeIcon";
            return iconPath;

        }
        else if (toolType == TOOL_TYPE.MAGNET)
        {

            string iconPath = "magnetIcon";
            return iconPath;

        }
        else if (toolType == TOOL_TYPE.DOULE_COIN)
        {

            string iconPath = "DoubleCoinIcon";
            return iconPath;

        }
        else if (toolType == TOOL_TYPE.SHIELD)
        {

            string iconPath = "shieldIcon";
            return iconPath;
        }
        //不可能出现的
        Debug.Log("fault 404");
        return null;
    }

    /// <summary>
    /// 根据道具类型返回 道具时间,不考虑任何加成!
    /// </summary>
    public float GetToolTimeWithoutSkill(TOOL_TYPE type){
        return GetToolTime(type);
    }

    //根据道具类型和当前等级返回 道具时间,不考虑加成
    private float GetToolTime(TOOL_TYPE type){
        int id =  ConvertTypeToId(type);
        // -1 means the type has no row; returning 0 here keeps it from being used as a list index.
        if (id == -1)
        {
            return 0f;

        }
        int lv = GetToolLevel(type);
        // The id is used as a list index, so ids must equal row positions counted from 0; e.g. id
        // 2 at level 1 reads allTools[2].toolData[1].value.
        ToolInGameData toolLvData =  allTools[id].toolData[lv];
        return toolLvData.value;
    }

    //根据道具类型返回 最终道具时间,考虑永久加成 技能加成
    public float GetToolDuration(TOOL_TYPE toolType)
    {
        if (toolType == TOOL_TYPE.DIE_RUSH)
        {
            // Every branch adds the skill service's permanent bonus for the same type to the level
            // value, e.g. a base of 7 plus a bonus of 1.5 gives 8.5; types without a branch log
            // and get 0.
            return GetToolTime(TOOL_TYPE.DIE_RUSH)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);

        }
        else if (toolType == TOOL_TYPE.ENLARGE)
        {
            return GetToolTime(TOOL_TYPE.ENLARGE)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);

        }
        else if (toolType == TOOL_TYPE.MAGNET)
        {
            return GetToolTime(TOOL_TYPE.MAGNET)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);


        }
        else if (toolType == TOOL_TYPE.DOULE_COIN)
        {
            return GetToolTime(TOOL_TYPE.DOULE_COIN)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);
        }
        else if (toolType == TOOL_TYPE.SHIELD)
        {
            return GetToolTime(TOOL_TYPE.SHIELD)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);

        }
		//分数加倍：持续时间 或 次数，不影响
		else if (toolType==TOOL_TYPE.SCORE_MULTIPLIER_UP){
			return GetToolTime(TOOL_TYPE.SCORE_MULTIPLIER_UP)+ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(toolType);
		}
        //不可能出现的
        Debug.Log("fault 404");
        return 0f;
    }
    /// <summary>
    /// 根据类型获取道具数量
    /// </summary>
    public int GetToolCount(TOOL_TYPE toolType)
    {
        // The key is the prefix joined to the enum name, e.g. "TOTAL_TOOL_KEYSHIELD"; for a key
        // never written, the value is whatever PlayerPrefs returns by default.
        int result = PreviewLabs.PlayerPrefs.GetInt(TOTAL_TOOL_KEY + toolType.ToString());

        return result;

    }
    /// <summary>
    /// 在user道具数量上 改变delta
    /// </summary>
    public void AddToolCount(TOOL_TYPE toolType, int delta)
    { 
        int result = PreviewLabs.PlayerPrefs.GetInt(TOTAL_TOOL_KEY + toolType.ToString());
        // Delta may be negative, and nothing here keeps the result at or above zero, so callers
        // must check GetToolCount before spending.
        PreviewLabs.PlayerPrefs.SetInt(TOTAL_TOOL_KEY + toolType.ToString(), result + delta, true);

        // Logs only the key prefix, not the type or the new count.
        Debug.Log("totalTool=" + TOTAL_TOOL_KEY);



    }

}
