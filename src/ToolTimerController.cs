/*
 * Manages the on-screen countdown timers for the four pickup tools (double coin, enlarge, magnet,
 * shield). It reacts to notifications from the shared NotificationCenter. When a tool starts,
 * CreatNewToolCountDown reuses that tool's fixed timer object and stacks newly shown timers
 * downward. It also rebuilds the row of extra-skill icons when SetToolIsPlayerselfGet was called
 * beforehand, and restarts the countdown. KillAllTools ends every tool effect on the player and
 * announces it. Timers and their order depend on child 0's children staying at fixed indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToolTimerController : MonoBehaviour {
    /// <summary>
    /// Local position of the first timer slot. Each later slot sits spaceY lower.
    /// </summary>
    const float initalPositionX = -260f;
    const float initalPositionY =393f;
    const float spaceY = 140f;
    /// <summary>
    /// Counts countdown requests. Each newly shown timer is named after the current value.
    /// </summary>
    int index = 0;

    private IToolService myToolService;

    GameObject magnetObj;
    GameObject doublieCoinObj;
    GameObject enlargeObj;
    GameObject shiledObj;

    /// <summary>
    /// One-shot flag set by SetToolIsPlayerselfGet. The next CreatNewToolCountDown reads it to add
    /// extra-skill icons, then clears it.
    /// </summary>
    bool  toolIsGetInGame=false;
    // Use this for initialization
    void Start()
    {
        myToolService = ServiceFactory.SharedFactory.GetToolService();
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN);
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.INGAME_KILL_ALL_TOOLS);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.TOOL_IS_PLAYERGET_INGAME);

        // Child indices fix the mapping: 0 double coin, 1 enlarge, 2 magnet, 3 shield.
        magnetObj = this.transform.GetChild(0).GetChild(2).gameObject;
        doublieCoinObj = this.transform.GetChild(0).GetChild(0).gameObject;
        enlargeObj = this.transform.GetChild(0).GetChild(1).gameObject;
        shiledObj = this.transform.GetChild(0).GetChild(3).gameObject;

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_INTO_SCREEN); 

   
      
        
    }

    // Update is called once per frame
    void Update()
    {

        
    
    }

    void CountDown()
    {
    }

    void HideIcon()
    {
        
    
    
    
    }

    /// <summary>
    /// Requires Shield, DoubleCoinManager, Enlarge and MagnetManager on the player object. The kill
    /// notification goes out after all four are ended.
    /// </summary>
    void KillAllTools()
    {
        Player.sharedPlayer().GetComponent<Shield>().KillShield();
        Player.sharedPlayer().GetComponent<DoubleCoinManager>().KillDoubleCoin();
        Player.sharedPlayer().GetComponent<Enlarge>().KillEnlarge();
        Player.sharedPlayer().GetComponent<MagnetManager>().KillMagnet();
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);   
    }



    public void InGameUiIntoScreen()
    {

        // Skipped while the player reports the pause-dodge status. Otherwise every child of child
        // 0 must carry ToolTimerSelfControl.
        if (!Player.sharedPlayer().GetIsNeedPuaseDodgeStatus())
        {
            for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
            {
                this.transform.GetChild(0).GetChild(i).GetComponent<ToolTimerSelfControl>().InGameUiIntoScreen();
            }

        }
    
    }

    /// <summary>
    /// 设置道具是已经被玩家获取状态
    /// </summary>
    public void  SetToolIsPlayerselfGet()
    {
        toolIsGetInGame = true;
    
    }
    /// <summary>
    /// Shows either an icon (child 0) or a time label (child 1) on a cloned skill entry.
    /// TOOL_TIME_UP shows the label, so addCount 3 reads "+3s". Other types pick a sprite, and a
    /// type not listed keeps the template's sprite.
    /// </summary>
    private void SetTempSkillsData(GameObject temp,GetToolPermanetSkill data)
    {

        Debug.LogError("set data   ```````````````````````");

        if (data.permanetSkillUp != ToolPerManetSkillType.TOOL_TIME_UP)
        {
            temp.transform.GetChild(0).gameObject.SetActive(true);
            temp.transform.GetChild(1).gameObject.SetActive(false);
            if (data.permanetSkillUp == ToolPerManetSkillType.COIN_UP)
            {
                
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "jinbi";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.EXP_UP)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "shuangbeijingyan_icon";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.SCORE_UP)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "jingyanbeizeng_icon";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.DOUBLECOIN_EFFECT)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "shuangbeijinbi_icon";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.ENLARGE_EFFECT)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "biandayaoshui_icon";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.MAGNET_EFFECT)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "IconSkillMagnet";
            }
            else if (data.permanetSkillUp == ToolPerManetSkillType.SHIED_EFFECT)
            {
                temp.transform.GetChild(0).GetComponent<UISprite>().spriteName = "IconSkillShield";
            }

        }
        else
        {
            temp.transform.GetChild(0).gameObject.SetActive(false);
            temp.transform.GetChild(1).gameObject.SetActive(true);
            temp.transform.GetChild(1).GetComponent<UILabel>().text = "+"+data.addCount+"s";


        }


        temp.SetActive(true);
    }

    public void CreatNewToolCountDown(Notification notif)
    {
        GameObject tool =new GameObject();

        List<GetToolPermanetSkill> tempList = new List<GetToolPermanetSkill>();

        // The notification must carry a "ToolType" entry whose text is a TOOL_TYPE member name, or
        // Enum.Parse throws.
        TOOL_TYPE type =(TOOL_TYPE) System.Enum.Parse(typeof(TOOL_TYPE), notif.data["ToolType"].ToString());          
        if (toolIsGetInGame)
        {
            tempList = ServiceFactory.SharedFactory.GetSkillService().GetToolExtraSkill(type);
        }

        // Stays null for any type other than the four below, and the childCount read just after
        // would then throw.
        GameObject skillInfoParent  =null ;
        if (type == TOOL_TYPE.DOULE_COIN)
        {

            tool = doublieCoinObj;
            skillInfoParent = doublieCoinObj.transform.GetChild(7).gameObject;


        }
        else if (type == TOOL_TYPE.MAGNET)
        {
            tool = magnetObj;
            skillInfoParent = magnetObj.transform.GetChild(7).gameObject;
        }
        else if (type == TOOL_TYPE.ENLARGE)
        {
            tool = enlargeObj;
            skillInfoParent = enlargeObj.transform.GetChild(7).gameObject;
        }
        else if (type == TOOL_TYPE.SHIELD)
        {

            tool = shiledObj;
            // The shield timer keeps its skill container at child 6, the other three at child 7.
            skillInfoParent = shiledObj.transform.GetChild(6).gameObject;
        }
        // Child 0 of the container is the template, so only clones from index 1 on are removed.
        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop.
        if (skillInfoParent.transform.childCount > 1)
        {
            for (int i = 1; i < skillInfoParent.transform.childCount; i++)
            {

                Destroy(skillInfoParent.transform.GetChild(i).gameObject);
            
            
            }
        }
        GameObject tempGo = skillInfoParent.transform.GetChild(0).gameObject;
        if (toolIsGetInGame)
        {
            for (int i = 0; i < tempList.Count; i++)
            {

                GameObject temp = Instantiate(tempGo) as GameObject;
                temp.transform.parent = skillInfoParent.transform;
                temp.transform.localScale = Vector3.one;
                // Clones are spaced 33 units apart: the third skill (i = 2) sits at x = 66.
                temp.transform.localPosition = i * new Vector3(33f, 0f, 0f);
                temp.SetActive(true);
                SetTempSkillsData(temp, tempList[i]);
            }

            // Returns a previous activation effect, which sits at child 1 of this object, before a
            // new one may be spawned.
            if (this.transform.childCount > 1)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(this.transform.GetChild(1).gameObject);
            }

            if (tempList.Count > 0)
            {
                GameObject skillEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("jinengfadong 1");
                skillEffect.transform.parent = this.transform;
                skillEffect.transform.localPosition = new Vector3(0, 250f, 0);
                skillEffect.transform.localScale = Vector3.one;

                StartCoroutine(DestorySkillEffect(skillEffect));
            }

            toolIsGetInGame = false;
        
        
        }



        // An already visible timer keeps its slot and only restarts the countdown below.
        if (!tool.activeSelf)
        {

            tool.SetActive(true);
            // Counted after activation, so the new timer includes itself. With two timers already
            // shown, num is 3 and y = 393 - 140 * 2 = 113.
            int num = calculateCount();

            tool.transform.localPosition = new Vector3(initalPositionX, initalPositionY-spaceY*(num-1),0);



            tool.name = index.ToString();


        }
        
        


        

        float time = myToolService.GetToolDuration(type);
        Debug.Log("<color=red>ToolDuration</color> " +time);

        // Restarts the countdown with the service's duration, whether or not the timer was already
        // visible.
        tool.GetComponent<ToolTimerSelfControl>().StartCountDown(time);



        index++;
    }

    /// <summary>
    /// Returns the activation effect to the pool after 2 seconds, so it stays no longer than that.
    /// </summary>
    IEnumerator DestorySkillEffect(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
    }

    /// <summary>
    /// Counts the active timers under child 0, which gives the 1-based slot of the timer just
    /// shown.
    /// </summary>
    private int calculateCount()
    {
        int count = 0;
        for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
        {
            if (this.transform.GetChild(0).GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
            
        }
        return count;
    }
}
