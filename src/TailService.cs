/*
 * Builds the list of tails from the text asset "TailDataTest" and keeps each tail's bought flag,
 * level and the equipped tail id in PreviewLabs PlayerPrefs. The constructor parses each text row
 * into TailData, turns the rows into a LitJson array, and then builds Tail objects, reading the
 * saved level and bought state for each. On first run tail 0 is bought and equipped. Buying,
 * upgrading and equipping report KPI changes to the task service obtained from ServiceFactory.
 */
using LitJson;
using PreviewLabs;
using System.Collections.Generic;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class TailService : ITailService
{
    public static string USED_TAIL_ID_KEY = "USED_TAIL_ID_KEY";//使用中的飞行器ID记录
    public static string TAILS_KEY = "TAILS_KEY";

    /// <summary>
    /// Per-tail keys are this prefix plus the id, for example "TAIL_IS_BOUGHT_KEY3" for tail 3.
    /// </summary>
    private static string TAIL_IS_BOUGHT_KEY = "TAIL_IS_BOUGHT_KEY";
    private static string TAIL_LEVEL_KEY = "TAIL_LEVEL_KEY";
    private IList<Tail> Tails;

    public TailService()
    {
        //从文本中读取数据
        TextAsset TailTexAsset = (TextAsset)Resources.Load("TailDataTest");
        JsonData TailList = null;

        // Rows are separated by '\n' only, so a '\r' from CRLF line endings stays at the end of
        // the last field.
        string[] d = TailTexAsset.text.Split('\n');

        IList<TailData> tailData = new List<TailData>();

        for (int j = 0; j < d.Length; j++)
        {
            // Tabs and spaces both split fields, so name, desc and other text columns cannot
            // contain spaces; lines with no fields are skipped, and every other line needs at
            // least nine non-blank fields after blanks are removed.
            string[] bArray = d[j].Split(new char[] { '\t', ' ' });
            bArray = DeleteStringBlank.DeleteBlank(bArray);
            if (bArray.Length == 0)
                continue;
            TailData tail = new TailData();
            tail.name = bArray[0];
            tail.id = bArray[1];
            tail.topLevel = bArray[2];
            tail.price = bArray[3];
            tail.priceType = bArray[4];
            tail.model = bArray[5];
            tail.desc = bArray[6];
            tail.image = bArray[7];
            tail.skills = bArray[8];

            tailData.Add(tail);
        }

        #region Mock TailList By TailData
        TailList = new JsonData();
        TailList.SetJsonType(JsonType.Array);
        //转换回JSON
        for (int j = 0; j < tailData.Count; j++)
        {
            JsonData data = new JsonData();
            data["name"] = tailData[j].name;
            data["id"] = tailData[j].id;
            data["topLevel"] = tailData[j].topLevel;
            data["price"] = tailData[j].price;
            data["priceTpye"] = tailData[j].priceType;
            data["3dmodel"] = tailData[j].model;
            data["desc"] = tailData[j].desc;
            data["image"] = tailData[j].image;
            //转换skills
            data["skills"] = JsonMapper.ToObject(tailData[j].skills.ToString());

            TailList.Add(data);
        }
        #endregion

        //初始化数据

        IList<Tail> TailLists = new List<Tail>();

        // Exactly the first 16 parsed rows are used. Fewer rows make TailList[i] fail, and extra
        // rows are ignored.
        for (int i = 0; i < 16; i++)
        {
            string name = TailList[i]["name"].ToString();
            // The id, topLevel and price columns must parse as integers, or int.Parse throws.
            int id = int.Parse(TailList[i]["id"].ToString());
            int topLevel = int.Parse(TailList[i]["topLevel"].ToString());
            int price = int.Parse(TailList[i]["price"].ToString());
            // The "priceTpye" key must match the key written when the JSON was built.
            string priceTpye = TailList[i]["priceTpye"].ToString();
            string desc = TailList[i]["desc"].ToString();
            string model = TailList[i]["3dmodel"].ToString();
            string image = TailList[i]["image"].ToString();
            JsonData skills = TailList[i]["skills"];

            Tail tail = new Tail();
            tail.name = name;
            tail.id = id;
            tail.level = GetTailLevel(tail.id);
            tail.topLevel = topLevel;
            tail.price = price;
            tail.priceTpye = priceTpye;
            tail.isBought = GetTailIsBouhtStatus(tail.id);
            tail.desc = desc;
            tail.model = model;
            tail.image = image;
            tail.skills = skills;

            TailLists.Add(tail);
        }

        this.Tails = TailLists;

        // The order matters: Tails must be assigned first, because BuyTail looks the tail up in
        // this list. BuyTail and UseTail also call the task service, so ServiceFactory must be
        // able to supply it while this constructor runs.
        if (GetTailIsBouhtStatus(0) == false)
        {
            BuyTail(0);
            UseTail(0);
        }
    }

    private void SetTailIsBouhtStatus(int tailId, bool isBought)
    {
        string tailIsboughtKey = TAIL_IS_BOUGHT_KEY + tailId.ToString();
        PlayerPrefs.SetBool(tailIsboughtKey, isBought, true);
    }

    private bool GetTailIsBouhtStatus(int tailId)
    {
        string tailIsBoughtStatusKey = TAIL_IS_BOUGHT_KEY + tailId.ToString();
        //默认状态为false
        if (!PlayerPrefs.HasKey(tailIsBoughtStatusKey))
            PlayerPrefs.SetBool(tailIsBoughtStatusKey, false, false);
        bool isBought = PlayerPrefs.GetBool(tailIsBoughtStatusKey);
        return isBought;
    }

    private void SetTailLevel(int tailId, int level)
    {
        string tailLevelKey = TAIL_LEVEL_KEY + tailId.ToString();
        PlayerPrefs.SetInt(tailLevelKey, level, true);
    }

    private int GetTailLevel(int tailId)
    {
        string tailLevelKey = TAIL_LEVEL_KEY + tailId.ToString();
        //默认等级为1
        if (!PlayerPrefs.HasKey(tailLevelKey))
            PlayerPrefs.SetInt(tailLevelKey, 1, false);
        int tailLevel = PlayerPrefs.GetInt(tailLevelKey);
        return tailLevel;
    }

    /// <summary>
    /// tailId must be in the list, because GetTail returns null for an unknown id. The KPI is
    /// reported with value 1 on every call, even if the tail was already bought.
    /// </summary>
    public void BuyTail(int tailId)
    {
        Tail tail = GetTail(tailId);
        tail.isBought = true;
        SetTailIsBouhtStatus(tail.id, tail.isBought);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_BUY, 1);
    }

    /// <summary>
    /// A first draw unlocks the tail, and repeat draws raise its level up to topLevel. For example,
    /// level 2 with topLevel 3 becomes 3, and the next draw only logs. No KPI is reported here.
    /// </summary>
    public void GiveTail(int tailId)
    {
        Tail tail = GetTail(tailId);
        if (!tail.isBought)
        {
            //抽出飞行器
            tail.isBought = true;
            SetTailIsBouhtStatus(tail.id, tail.isBought);
        }
        else if (tail.level < tail.topLevel)
        {
            //重复抽出飞行器级数+1
            tail.level = tail.level + 1;
            SetTailLevel(tail.id, tail.level);
        }
        else
        {
            Debug.Log("currentTailLevel Max");
        }

    }

    /// <summary>
    /// No topLevel check is made here. The KPI value is the new level, for example 3 after
    /// upgrading from 2, not a count of 1.
    /// </summary>
    public void UpgradeTail(int tailId)
    {
        Tail tail = GetTail(tailId);
        tail.level = tail.level + 1;
        SetTailLevel(tail.id, tail.level);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_UPGRADE, tail.level);
    }

    /// <summary>
    /// Linear search that returns the first tail with a matching id, or null if none matches.
    /// </summary>
    public Tail GetTail(int tailId)
    {
        for (int i = 0; i < Tails.Count; i++)
        {
            if (Tails[i].id == tailId)
            {
                return Tails[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null both when no tail is equipped and when the equipped tail has no skills, so
    /// callers cannot tell these cases apart.
    /// </summary>
    public string[] GetNowUsedTailSkills()
    {
        Tail tail = GetUsedTail();
        if (tail != null)
        {
            if (tail.skills.Count == 0)
            {
                return null;
            }
            else
            {
                string[] tailSkills = new string[tail.skills.Count];
                for (int i = 0; i < tail.skills.Count; i++)
                {
                    tailSkills[i] = tail.skills[i].ToString();
                }
                return tailSkills;
            }
        }
        return null;
    }

    /// <summary>
    /// Works the same way as GetNowUsedTailSkills but for the given id, and returns null for an
    /// unknown id.
    /// </summary>
    public string[] GetNowClicleTailSkillsWithID(int id)
    {
        Tail tail = GetTail(id);
        if (tail != null)
        {
            if (tail.skills.Count == 0)
            {
                return null;
            }
            else
            {
                string[] tailSkills = new string[tail.skills.Count];
                for (int i = 0; i < tail.skills.Count; i++)
                {
                    tailSkills[i] = tail.skills[i].ToString();
                }
                return tailSkills;
            }
        }
        return null;
    }

    public IList<Tail> GetAllTails()
    {
        // Returns the service's own list, so changes to its Tail objects change the state later
        // methods read.
        return this.Tails;
    }

    public Tail GetUsedTail()
    {
        // Returns null if nothing was ever equipped. It also returns null if the stored id matches
        // no tail.
        if (!PlayerPrefs.HasKey(USED_TAIL_ID_KEY))
            return null;
        return GetTail(PlayerPrefs.GetInt(USED_TAIL_ID_KEY));
    }

    public void UseTail(int tailId)
    {
        // The bought flag is not checked before the id is stored.
        PlayerPrefs.SetInt(USED_TAIL_ID_KEY, tailId, true);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_EQUIPMENT, 1);
    }

    public bool HasSkill(int tailId, int skillId)
    {
        // Only the parity of the two ids is compared, and tail data is not consulted. Tail 3 with
        // skill 5 gives true, and tail 2 with skill 5 gives false. Because C# % keeps the sign,
        // tail -3 with skill 1 compares -1 with 1 and gives false.
        if (tailId % 2 == skillId % 2)
        {
            return true;
        }
        return false;
    }

}
