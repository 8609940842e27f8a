/*
 * Loads the skill and buff tables from text resources, then gathers the skills carried by the
 * current lineup cards, tail, pet and active box into permanent, task-triggered and timed lists,
 * and answers gameplay and UI queries from those lists. GetAllSkillList and GetAllBuffList must
 * run first: SetAllGameSkillList looks skills up by number, and the queries resolve buffs by id,
 * through the dictionaries those two fill. SetAllGameSkillList then rebuilds the lists, registers
 * the distinct task ids of task skills with the task service, and records whether a box supplied
 * skills. During play, FireSkillWithTaskID applies the buffs of task skills matching a given task
 * id to the player and hands over a feedback list. The Get methods sum buff fields of permanent
 * skills active in the current game mode into tool time, coin, score, energy and settlement
 * bonuses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps no reference to other services. Each call reaches the lineup, card, tail, pet, tool, task
/// and mode services through ServiceFactory.SharedFactory, so results follow whatever is selected
/// at the moment of the call.
/// </summary>
public class SkillService : ISkillService
{
    //quanju
    private List <Skill> permanantSkills;

    //shijianhuode
    private List <Skill> timeBasedSkills;

    /// <summary>
    /// Task-type skills of the current setup. Each holds a task id; FireSkillWithTaskID fires the
    /// ones whose id matches, and GetToolExtraSkill and GetLeftSkillDetail also scan this list.
    /// </summary>
    private List <Skill> actionBasedSkills;

    /// <summary>
    /// Feedback entries gathered while FireSkillWithTaskID fires its skills. It is cleared at the
    /// start of that call, so entries from an earlier call are not sent again; FireSkill called
    /// directly from elsewhere adds to whatever is still in it.
    /// </summary>
    private List<FireDSkillsData> firedSkillsList = new List<FireDSkillsData>();

    /// <summary>
    /// Raw skill table from the SkilllistEx resource; only its text is read, during
    /// GetAllSkillList.
    /// </summary>
    private TextAsset allSkillsTextData;

    /// <summary>
    /// Skill lookup keyed by skill number, replaced wholesale by each GetAllSkillList call. Rows
    /// are stored through the indexer, so a later row with the same number replaces an earlier one
    /// instead of throwing.
    /// </summary>
    private Dictionary<string,Skill>allskillsdicWithskillnumber;

    /// <summary>
    /// Raw buff table from the BufflistEx resource, read by GetAllBuffList.
    /// </summary>
    private TextAsset allbuffersTextData;

    /// <summary>
    /// Buff lookup keyed by buff id. GetAllBuffList fills it with Add, so a buff id listed twice in
    /// the table throws ArgumentException and stops loading at that row.
    /// </summary>
    private Dictionary<int,Buff>allbuffers;

    /// <summary>
    /// Distinct task ids of the current task skills, rebuilt by each SetAllGameSkillList call
    /// before being passed to the task service.
    /// </summary>
    private List<int> allneedaddtaskid;

    //夹带 神秘玩意儿
    private bool isUsedMyseriousBox;


    /// <summary>
    /// Leaves every field at its default. The dictionaries stay null until GetAllSkillList and
    /// GetAllBuffList run, and the lists stay null until SetAllGameSkillList runs.
    /// </summary>
    public SkillService()
    {
        
    }

    /// <summary>
    /// Rebuilds the three skill lists from the sources in a fixed order: lineup cards, used tail,
    /// used pet, active box. Every source goes through AddSkillInList, which needs the skill
    /// dictionary from GetAllSkillList. The other queries read these lists as last built, so this
    /// must run again whenever the lineup, tail, pet or box changes.
    /// </summary>
    public void SetAllGameSkillList()
    {
        // The lists are cleared rather than kept, so the duplicate checks in AddSkillInList only
        // compare against skills added during this rebuild.
        if (permanantSkills != null)
        {
            permanantSkills.Clear();
        }
        else
        {
            permanantSkills=new List<Skill>();
        }
        
        if (timeBasedSkills != null)
        {
            timeBasedSkills.Clear();
        }
        else
        {
            timeBasedSkills = new List<Skill>();
        }
        
        

        if (actionBasedSkills != null)
        {
            actionBasedSkills.Clear();
        }
        else
        {
            actionBasedSkills = new List<Skill>();
        }
        

        //1 加载lineup
        int[] nowLineUp = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        // Each lineup slot holds a card id; a card for which the card service reports no skills
        // returns null and adds nothing.
        for (int i = 0; i <nowLineUp.Length; i++)
        {
            string[] cardSkills = ServiceFactory.SharedFactory.GetCardService().GetCharacterSkillsWithCardId(nowLineUp[i]);
            if (cardSkills != null)
            {
                AddSkillInList(cardSkills);
            }

        }
        //2 加载尾巴
        string[] tailSkills = ServiceFactory.SharedFactory.GetTailService().GetNowUsedTailSkills();
        if (tailSkills != null)
        {
           AddSkillInList(tailSkills);
        }
        
        //3 加载宠物
        string[] petSkills = ServiceFactory.SharedFactory.GetPetDataService().GetNowUsedPetSkills();
        if (petSkills != null)
        {
            AddSkillInList(petSkills);
        }
        //4 加载神秘盒子
        string[] myseriousBoxSkills =
            ServiceFactory.SharedFactory.GetToolService().GetNowActiveMyseriousBoxSkill();
        // Reset before the check so the flag reflects only the box active now;
        // GetPermanantSkillsUp reads it to decide whether skill s040 adds shield time.
        isUsedMyseriousBox = false;
        if (myseriousBoxSkills != null)
        {
            AddSkillInList(myseriousBoxSkills);
            isUsedMyseriousBox = true;
        }


        // Only task skills contribute task ids; permanent and timed skills never register a task.
        if (allneedaddtaskid != null)
        {
            allneedaddtaskid.Clear();
        }
        else
        {
            allneedaddtaskid=new List<int>();
        }

        foreach (Skill item in actionBasedSkills)
        {
            // Keeps each task id once even when several task skills share it: tasks 5, 5 and 7
            // give the list [5, 7].
            if (!allneedaddtaskid.Contains(item.task))
            {
                Debug.Log(item.task+"----xxxxxxxx------");
                allneedaddtaskid.Add(item.task);
            }
           
        }

        for (int j = 0; j < allneedaddtaskid.Count; j++)
        {
            Debug.Log("abc"+ allneedaddtaskid[j]);
        }

        if (allneedaddtaskid != null)
        {
            ServiceFactory.SharedFactory.GetTaskService().AddSkillActiveTask(allneedaddtaskid);
        }
    }

    /// <summary>
    /// Files each skill number by type into the permanent, task or timed list. A carryPet of "-1"
    /// means the skill needs no companion. Any other value is a comma list of role ids, and the
    /// skill is added only when CheckRoleForm finds every one of them in the current setup. A skill
    /// listed by two sources, such as a card and the pet, resolves to the same dictionary instance,
    /// so the Contains checks keep it once per list.
    /// </summary>
    private void AddSkillInList(string[] skills)
    {
        for (int i = 0; i < skills.Length; i++)
        {
            // Trim strips padding from the source arrays so the number matches the key read from
            // the table.
            Skill skillnow = GetSkillWithSkillNum(skills[i].Trim());
            if (skillnow.skillType == SkillType.PERMANNTE_SKILL)
            {
                if (skillnow.carryPet == "-1")
                {
                    if(!permanantSkills.Contains(skillnow))
                         permanantSkills.Add(skillnow);
                }
                else
                {
                    // Example: carryPet "c003,p012" needs character 3 in the lineup and pet 12 in
                    // use; with only the character present, the skill is left out.
                    bool isContainThisRoleform = CheckRoleForm(skillnow);
                    if (isContainThisRoleform)
                    {
                        if (!permanantSkills.Contains(skillnow))
                            permanantSkills.Add(skillnow);
                    }

                }
            }
            else if (skillnow.skillType == SkillType.TASK_SKILL)
            {
                if (skillnow.carryPet == "-1")
                {
                    if(!actionBasedSkills.Contains(skillnow))
                    actionBasedSkills.Add(skillnow);
                }
                else
                {
                    bool isContainThisRoleform = CheckRoleForm(skillnow);
                    if (isContainThisRoleform)
                    {
                        if (!actionBasedSkills.Contains(skillnow))
                            actionBasedSkills.Add(skillnow);
                    }
                }
            }
            else if (skillnow.skillType == SkillType.TIME_SKILL)
            {
                if (skillnow.carryPet == "-1")
                {
                    if(!timeBasedSkills.Contains(skillnow))
                    timeBasedSkills.Add(skillnow);
                }
                else
                {
                    bool isContainThisRoleform = CheckRoleForm(skillnow);
                    if (isContainThisRoleform)
                    {
                        if (!timeBasedSkills.Contains(skillnow))
                            timeBasedSkills.Add(skillnow);
                    }
                }
            }

        }
    }

    /// <summary>
    /// 检查本技能是否在游戏的本角色阵型中
    /// </summary>
    private bool CheckRoleForm(Skill skillnow)
    {
        // Role ids present now: "c" plus the characterId of each lineup card that exists, "b" plus
        // the used tail id, and "p" plus the used pet id. These ids are built from integers, so
        // they carry no leading zeros.
        List<string> allroleform=new List<string>();
        string petID = string.Empty;
        string tailID = string.Empty;
        // Starts true and is cleared by any required id that is missing; the loop does not stop
        // early.
        bool allContain = true;

        //AddRole
        int[] nowLineUp= ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        for (int i = 0; i < nowLineUp.Length; i++)
        {
            // Lineup cards the card service cannot find are skipped, as are a missing tail or pet,
            // so a skill needing them fails the check.
            if (ServiceFactory.SharedFactory.GetCardService().GetCard(nowLineUp[i]) != null)
            {
                string cardid = ("c"+ServiceFactory.SharedFactory.GetCardService().GetCard(nowLineUp[i]).characterId).Trim();
                allroleform.Add(cardid);
            }
            
        }

        if (ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
        {
            tailID =("b"+ ServiceFactory.SharedFactory.GetTailService().GetUsedTail().id).Trim();
            allroleform.Add(tailID);
        }
       

        if (ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet()!= null)
        {
            petID = ("p"+ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet().id).Trim();
            allroleform.Add(petID);
        }

        // Each carryPet entry is normalised by StringDeleteZero before the lookup, so "c007"
        // becomes "c7" and matches the role id built from character 7.
        string[] skillEffectCharacters = skillnow.carryPet.Split(new char[] {','});
        for (int j = 0; j < skillEffectCharacters.Length; j++)
        {
            skillEffectCharacters[j] = StringDeleteZero(skillEffectCharacters[j]);
            if (!allroleform.Contains(skillEffectCharacters[j]))
            {
                allContain = false;
            }
        }
       

        return allContain;
    }

    //判斷并删除
    private string StringDeleteZero(string skillsequip)
    {
        // Keeps the first character as the prefix and reparses the rest as an integer, which drops
        // leading zeros: "p012" gives "p12" and "b000" gives "b0". An empty entry throws
        // IndexOutOfRangeException, and a remainder that is not a whole number throws
        // FormatException. carryPet lists must therefore hold no blank entries, such as one left
        // by a trailing comma.
        string headID = skillsequip[0].ToString();
        headID = headID + int.Parse(skillsequip.Remove(0, 1));
        return headID;
    }

   

    private IEnumerator CheckTimeBasedSkills()
    {
        for (int i = 0; i < timeBasedSkills.Count; i++)
        {
			yield return new WaitForSeconds(60);
        }

    }

    /// <summary>
    /// Empties the lists but keeps them, so queries that return early on a null list run normally
    /// and find nothing. The task id list and the box flag are left untouched.
    /// </summary>
    public void ClearSkillList()
    {
        if (actionBasedSkills != null)
        {
            actionBasedSkills.Clear();
        }
        if (timeBasedSkills != null)
        {
           timeBasedSkills.Clear();
        }
        if (permanantSkills != null)
        {
            permanantSkills.Clear();
        }
    }

    /// <summary>
    /// Fires every task skill whose task id equals taskid. When at least one matches, the player
    /// skill effect plays once before any buff applies, then each skill goes through FireSkill in
    /// list order. The collected feedback goes to TrigerSkillsFeedBack only if some skill produced
    /// a nonzero total. With no match, nothing happens beyond clearing the feedback list.
    /// </summary>
    public void FireSkillWithTaskID(int taskid)
    {
        firedSkillsList.Clear();
        List<Skill> taskskils=new List<Skill>();

        foreach (Skill item in actionBasedSkills)
        {
            if (item.task == taskid)
            {
                taskskils.Add(item);
            }
        }

        if (taskskils.Count != 0) // 动画特效
        {
            Player.sharedPlayer().PlayerSkillEffect();
            foreach (Skill item in taskskils)
            {
                FireSkill(item);
            }

            if (firedSkillsList.Count != 0)
            {
                Player.sharedPlayer().TrigerSkillsFeedBack(firedSkillsList);
                firedSkillsList.Clear();
            }
        }
    }
    //是否有技能会使用道具变强

    public List<GetToolPermanetSkill> GetToolExtraSkill(TOOL_TYPE toolType)
    {
        // Builds the extras for one tool type in this order: a TOOL_TIME_UP entry from the
        // permanent-skill time bonus, a COIN_UP or SCORE_UP entry from the matching percentage
        // sum, then effect entries from task skills tied to that tool's collect task. Each entry
        // is added only when its value is nonzero, so the list may be empty but is never null.
        List<GetToolPermanetSkill> toolPermanetSkills = new List<GetToolPermanetSkill>();
        //   恒定技能 工具时间增加
        GetToolPermanetSkill toolPermanetSkill = new GetToolPermanetSkill();
        // Example: two permanent skills active in this mode, with magnetTimeadd 2 and 3, give
        // addtime 5 for MAGNET and one TOOL_TIME_UP entry with addCount 5.
        float addtime = GetPermanantSkillsUp(toolType);
        if (addtime != 0f)
        {
            toolPermanetSkill.permanetSkillUp = ToolPerManetSkillType.TOOL_TIME_UP;
            toolPermanetSkill.addCount = addtime;
            toolPermanetSkills.Add(toolPermanetSkill);
        }

        // A second object keeps the time entry already in the list from being overwritten.
        GetToolPermanetSkill toolPermanetSkillCoin = new GetToolPermanetSkill();
        // ENLARGE sums enlargeCoinUpPercent and DOULE_COIN sums doubleCoinUpPercent, both reported
        // as COIN_UP; MAGNET sums magnetCoinUpPercent, reported as SCORE_UP. SHIELD and DIE_RUSH
        // get no second entry.
        if (toolType == TOOL_TYPE.ENLARGE)
        {
            float coinadd = GetEnlargeCoinExtraIncrease();
            if (coinadd != 0f)
            {
                toolPermanetSkillCoin.addCount = coinadd;
                toolPermanetSkillCoin.permanetSkillUp = ToolPerManetSkillType.COIN_UP;
                toolPermanetSkills.Add(toolPermanetSkillCoin);
            }
        }
        else if (toolType == TOOL_TYPE.DOULE_COIN)
        {
            float doubles = GetDoubleCoinExtraPercent();
            if (doubles != 0f)
            {
                toolPermanetSkillCoin.addCount = doubles;
                toolPermanetSkillCoin.permanetSkillUp = ToolPerManetSkillType.COIN_UP;
                toolPermanetSkills.Add(toolPermanetSkillCoin);
            }
        }
        else if (toolType == TOOL_TYPE.MAGNET)
        {
            float magnetadd = GetMagnetScoreExtraIncrease();
            if (magnetadd != 0f)
            {
                toolPermanetSkillCoin.addCount = magnetadd;
                toolPermanetSkillCoin.permanetSkillUp = ToolPerManetSkillType.SCORE_UP;
                toolPermanetSkills.Add(toolPermanetSkillCoin);

            }
        }
		Debug.LogError("toolPermanetSkills  coun "+toolPermanetSkills.Count);

        // For each tool type, only task skills whose task has the matching collect target add
        // entries: SHIELD pairs with the shield target, MAGNET with magnet, DOULE_COIN with double
        // coin and ENLARGE with enlarge. A task id the task service does not know gives null and
        // is skipped.
        if (toolType == TOOL_TYPE.SHIELD)
        {
            
			foreach(var item in actionBasedSkills){
				Task task=ServiceFactory.SharedFactory.GetTaskService().GetTaskWithTaskId(item.task);
				if(task!=null&&task.targetType == TaskService.TARGET_TYPE_SHIELD_COLLECT){
					toolPermanetSkills = Luanquegemingz(toolPermanetSkills, item);
				}
			}
        }
        if (toolType == TOOL_TYPE.MAGNET)
        {
			foreach(var item in actionBasedSkills){
				Task task=ServiceFactory.SharedFactory.GetTaskService().GetTaskWithTaskId(item.task);
				if(task!=null&&task.targetType == TaskService.TARGET_TYPE_MAGNET_COLLECT){
					toolPermanetSkills = Luanquegemingz(toolPermanetSkills, item);
				}
			}
        }
        if (toolType == TOOL_TYPE.DOULE_COIN)
        {
			foreach(var item in actionBasedSkills){
				Task task=ServiceFactory.SharedFactory.GetTaskService().GetTaskWithTaskId(item.task);
				if(task!=null&&task.targetType == TaskService.TARGET_TYPE_DOUBLECION_COLLECT){
					toolPermanetSkills = Luanquegemingz(toolPermanetSkills, item);
				}
			}
        }
        if (toolType == TOOL_TYPE.ENLARGE)
        {
			foreach(var item in actionBasedSkills){
				Task task=ServiceFactory.SharedFactory.GetTaskService().GetTaskWithTaskId(item.task);
				if(task!=null&&task.targetType == TaskService.TARGET_TYPE_ENLARGE_COLLECT){
					toolPermanetSkills = Luanquegemingz(toolPermanetSkills, item);
				}
			}
        }

		Debug.LogError("toolPermanetSkills  coun````````````` "+toolPermanetSkills.Count);
        return toolPermanetSkills;

    }

    /// <summary>
    /// Appends one entry with addCount 1 for each nonzero MagnetGet, doubleCionGet, enlargeGet and
    /// shieldGet flag, in that order, on every resolved buff of the skill with duration -1. The new
    /// list made on the first line is replaced by the argument, so entries go straight into the
    /// caller's list and that same list comes back.
    /// </summary>
    private List<GetToolPermanetSkill> Luanquegemingz(List<GetToolPermanetSkill> toolPermanetSkills,Skill skill)
    {
        List<GetToolPermanetSkill> toolPerManetSkills=new List<GetToolPermanetSkill>();
        toolPerManetSkills = toolPermanetSkills;
        foreach (SkillBuff skillBuff in skill.buffs)
        {
            // Only duration -1 buffs count here, the same filter FireSkill and the settlement
            // queries use; GetPermanantSkillsUp and GetAllBuffInpermanantSkills read every buff
            // regardless of duration.
            if (skillBuff.buffDuration == -1)
            {
                Buff item = GetbuffWithID(skillBuff.buffId);
                if (item != null)
                {
                        

                    if (item.MagnetGet != 0)
                    {
                        GetToolPermanetSkill toolPermanetSkill=new GetToolPermanetSkill();
                        toolPermanetSkill.permanetSkillUp = ToolPerManetSkillType.MAGNET_EFFECT;
                        toolPermanetSkill.addCount = 1;
                        toolPerManetSkills.Add(toolPermanetSkill);


                    }
                    if (item.doubleCionGet != 0)
                    {
                        GetToolPermanetSkill toolPermanetSkill = new GetToolPermanetSkill();
                        toolPermanetSkill.permanetSkillUp = ToolPerManetSkillType.DOUBLECOIN_EFFECT;
                        toolPermanetSkill.addCount = 1;
                        toolPerManetSkills.Add(toolPermanetSkill);


                    }
                    if (item.enlargeGet != 0)
                    {
                        GetToolPermanetSkill toolPermanetSkill = new GetToolPermanetSkill();
                        toolPermanetSkill.permanetSkillUp = ToolPerManetSkillType.ENLARGE_EFFECT;
                        toolPermanetSkill.addCount = 1;
                        toolPerManetSkills.Add(toolPermanetSkill);

                    }
                    if (item.shieldGet != 0)
                    {
                        GetToolPermanetSkill toolPermanetSkill = new GetToolPermanetSkill();
                        toolPermanetSkill.permanetSkillUp = ToolPerManetSkillType.SHIED_EFFECT;
                        toolPermanetSkill.addCount = 1;
                        toolPerManetSkills.Add(toolPermanetSkill);
                    }
                }
            }
        }
        return toolPerManetSkills;
    }

    /// <summary>
    /// Applies each resolved duration -1 buff of one skill to the player and builds one feedback
    /// total. extraCount adds up every numeric bonus applied, while skillFiredType keeps the kind
    /// of the last branch taken in the fixed order below. For example, a buff with
    /// immediatelyCoinCount 50 and immediatelyExpCount 20 reports EXP_UP with a total of 70. Buffs
    /// of other durations, or with ids that do not resolve, do nothing.
    /// </summary>
    public void FireSkill(Skill skill )
    {
        float extraCount = 0f;
        // Every branch that adds to the total also sets the type, so this starting value is never
        // itself reported.
        SkillFiredType skillFiredType = SkillFiredType.COIN_UP;
      
        foreach (SkillBuff skillBuff in skill.buffs)
        {
            if (skillBuff.buffDuration == -1)
            {
                Buff item = GetbuffWithID(skillBuff.buffId);
                if (item != null)
                {
                    
                    //发动特效
                    if (item.reviveCount != 0)
                    {
                        //反馈复活次数增加
                    }
                    #region 注释
                    if (item.playSound != 0)
                    {
                        //播放声音
                    }
                    if (item.playEffet != 0)
                    {
                        //播放特效
                    }
                    if (item.uiAddcout != 0)
                    {
                        //UI增加数据
                    }
                    if (item.uiaddprecent != 0)
                    {
                        //UI增加百分比数据
                    }
                    // doubleCoinUpPercent is read as a permanent bonus by
                    // GetDoubleCoinExtraPercent; met in a fired skill, it only logs an error.
                    if (item.doubleCoinUpPercent != 0)
                    {
                        //双倍飞碟
                        UnityEngine.Debug.LogError("Should not come here !!!!!!!!!!!!!!!! item.doubleCoinUpPercent");
                    }

                    #endregion

                    #region Operation
                    // Only adds to the total here; the multiplier change for this count is applied
                    // once after the loop, with the summed value.
                    if (item.immediatelyAddcount != 0)
                    {
                        //增加分数
                        extraCount += item.immediatelyAddcount;
                        skillFiredType = SkillFiredType.SCORE_MULTI_UP;
                    }
                    // The percentage multiplier change is applied right away, per buff. Skills
                    // s010 and s106 pass true as the third argument and every other skill passes
                    // false; all three calls pass false as the second argument.
                    if (item.immediatelyAddprecent != 0)
                    {
                        
                        {
	                        if (skill.skillNumber == "s010")
	                        {
		                        Player.sharedPlayer().UpdataCurrentScoreMultiplier(item.immediatelyAddprecent, false, true);
	                        }
                            else if (skill.skillNumber == "s106")
                            {
                                //倍率万花筒
                                //给予游戏中的累加倍率
                                //举例2.0加0.2时候 变成2.4；

                                Player.sharedPlayer().UpdataCurrentScoreMultiplier(item.immediatelyAddprecent, false, true);

                            }
	                        else
	                        {
		                        Player.sharedPlayer().UpdataCurrentScoreMultiplier(item.immediatelyAddprecent, false, false);
	                        }
                        }
                    }
                    if (item.immediatelyScoreCount != 0)
                    {

                        // The flat score bonus passes true as the second argument; the percentage
                        // one below passes false.
                        Player.sharedPlayer().UpdataScoreFromTaskSkill(item.immediatelyScoreCount, true);
                        Debug.LogError("item.immediatelyScoreCount" + item.immediatelyScoreCount);
                        extraCount += item.immediatelyScoreCount;
                        skillFiredType = SkillFiredType.SCORE_COUNT_UP;

                    }
                    // The percentage score bonus is applied but not added to extraCount, so a buff
                    // with only this field leaves no feedback entry.
                    if (item.immediatelyScorepercent != 0)
                    {
                        Player.sharedPlayer().UpdataScoreFromTaskSkill(item.immediatelyScorepercent, false);

                    }
                    if (item.immediatelyCoinCount != 0)
                    {
						Debug.LogError("item.immediatelyCoinCount"+item.immediatelyCoinCount);
                        Player.sharedPlayer().UpdataCoinFromTaskSkill(item.immediatelyCoinCount);
                        extraCount += item.immediatelyCoinCount;
                        skillFiredType = SkillFiredType.COIN_UP;
                    }
                    if (item.immediatelyExpCount != 0)
                    {
                        Player.sharedPlayer().UpdataExtraExp(item.immediatelyExpCount);
                        extraCount += item.immediatelyExpCount;
                        skillFiredType = SkillFiredType.EXP_UP;

                    }
                    // The energy gain is a fraction of the current energy: with 40 energy and
                    // flyEnginepercent 0.25, EngineAdd is 10, which is both added to the flight
                    // status and counted in the total.
                    if (item.flyEnginepercent != 0)
                    {
                        float EngineAdd = Player.sharedPlayer().flightStatus.GetFlightEnergy() * item.flyEnginepercent;
                        Player.sharedPlayer().flightStatus.AddFlightEnergy(EngineAdd);
                        extraCount += EngineAdd;
                        skillFiredType = SkillFiredType.FLY_ENERGY_UP;

                    }
                    // Granting a tool calls into a component on the player object, so the player
                    // must carry MagnetManager, Shield, Enlarge and DoubleCoinManager for the
                    // matching flags. GetComponent gives null for a missing component, and the
                    // call then throws NullReferenceException.
                    if (item.MagnetGet != 0)
                    {
                        Player.sharedPlayer().GetComponent<MagnetManager>().OnMagnet();
                        
                    }
                    if (item.magnetTimeadd != 0)
                    {
                        //增长时间
                    }
                    if (item.magnetIconget != 0)
                    {
                        //增长获得圆圈
                    }
                    if (item.shieldGet != 0)
                    {
                        Player.sharedPlayer().GetComponent<Shield>().OnShield();
                    }
                    if (item.shieldTimeadd != 0)
                    {
                        //增长时间
                    }
                    if (item.shieldIconget != 0)
                    {
                        //增长获得法阵
                    }
                    if (item.enlargeGet != 0)
                    {
                        Player.sharedPlayer().GetComponent<Enlarge>().OnEnlarge();
                        //直接可用
                    }
                    if (item.enlargeTimeadd != 0)
                    {
                        //增长时间
                    }
                    if (item.enlargeIconget != 0)
                    {
                        //增长获得法阵
                    }
                    if (item.doubleCionGet != 0)
                    {
                    Player.sharedPlayer().GetComponent<DoubleCoinManager>().OnDoubleCoin();
                        //直接可用
                    }
                    if (item.doubleCionTimeadd != 0)
                    {
                        //增长时间
                    }
                    if (item.doubleCionIconget != 0)
                    {
                        //增长获得
                    }
                    if (item.Expdoubleget != 0)
                    {

                    }
                    if (item.Expdoublepercent != 0)
                    {

                    }
                    if (item.getchongci != 0)
                    {

                    }
                    if (item.chongcitime != 0)
                    {

                    }
                    if (item.booldjieliget != 0)
                    {

                    }
                    if (item.diamodget != 0)
                    {

                    }
                    if (item.cionget != 0)
                    {

                    }

                    #endregion
                }
            }
        }
        // Only a nonzero total produces an entry. A skill that just granted tools or applied
        // percentage changes leaves none and, on its own, keeps TrigerSkillsFeedBack from being
        // called.
        if (extraCount != 0)
        {
            //添加分数特效建议反馈
            FireDSkillsData data = new FireDSkillsData();
            data.skillFiredType = skillFiredType;
            data.skillFiredCount = extraCount;
            // The summed flat multiplier count is applied here with true as the second argument,
            // again splitting s010 and s106 from other skills through the third argument.
            if (skillFiredType == SkillFiredType.SCORE_MULTI_UP)
            {
                if (skill.skillNumber == "s010"||skill.skillNumber=="s106")
                {
                    Player.sharedPlayer().UpdataCurrentScoreMultiplier(extraCount, true, true);
                }
                else
                {
                    Player.sharedPlayer().UpdataCurrentScoreMultiplier(extraCount, true, false);
                }
            }
            if (!firedSkillsList.Contains(data))
            {
                firedSkillsList.Add(data);
            }
            
            extraCount = 0;

        }
    }

    //是否减少飞行状态能量百分比消耗
    public float GetFligthStatusEnergyConsumptionDown()
    {
        // Sums flyEngineConsumedown across the buffs of permanent skills active in the current
        // mode; 0 before the first rebuild.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float downcount = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.flyEngineConsumedown != 0)
            {
                downcount += item.flyEngineConsumedown;
            }
        }
        return downcount;
    }

    /// <summary>
    /// Collects the resolved buffs of permanent skills whose targetMode shares a bit with the
    /// current mode, without checking buff duration. The test is a bitwise AND: mode 2 matches
    /// targetMode 3 (binary 11) but not targetMode 1. A buff listed by two skills, or twice in one
    /// skill, appears twice, and every sum over this list counts each copy. Returns null only when
    /// the permanent list has never been created.
    /// </summary>
    private List<Buff>GetAllBuffInpermanantSkills()
    {
        if (permanantSkills == null)
        {
            return null;
        }
        List<Buff> allBuffer=new List<Buff>();
        int currentMode=ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        foreach (Skill item in permanantSkills)
        {
            if ((currentMode & item.targetMode )>0)
            {
                foreach (SkillBuff skillbuffer in item.buffs)
                {
                    Buff addbuff = GetbuffWithID(skillbuffer.buffId);
                    if (addbuff != null)
                    {
                        allBuffer.Add(addbuff);
                    }
                }
            }
        }

        return allBuffer;
    }
    //飞行状态能量瓶子收集比例增加
    public float GetFligthStatusCoinGetAddPercent()
    {
        // Sums fligthCionUpPercent in the same way: two active skills with 0.5 and 0.25 give 0.75.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float addpercent = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.fligthCionUpPercent != 0)
            {
                addpercent += item.fligthCionUpPercent;
            }
        }
        return addpercent;
    }

    //放大状态道具剪切增加
    public float GetEnlargeCoinExtraIncrease()
    {
        // Sums enlargeCoinUpPercent; GetToolExtraSkill reports the result as the COIN_UP entry for
        // ENLARGE.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float addpercent = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.enlargeCoinUpPercent != 0)
            {
                addpercent += item.enlargeCoinUpPercent;
            }
        }
        return addpercent;

    }
    //吸铁石状态道具剪切增加
    public float GetMagnetScoreExtraIncrease()
    {
        // Sums magnetCoinUpPercent; GetToolExtraSkill reports the result as the SCORE_UP entry for
        // MAGNET.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float addpercent = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.magnetCoinUpPercent != 0)
            {
                addpercent += item.magnetCoinUpPercent;
            }
        }
        return addpercent;
    }

    //增加车辆冲刺次数的技能存在
    public bool GetIfcanDierushFromMyserious()
    {
        // True as soon as one active permanent buff has a nonzero getchongci; false when none
        // does, or before the first rebuild.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return false;
        }

        bool ifCanDie=false;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.getchongci != 0)
            {
                ifCanDie = true;
                break;
            }
        }
        return ifCanDie;
    }

    //飞行状态能量瓶子收集直接增加
    public float GetFligthStatusEnergyBottleExtraUp()
    {
        // Sums flyaddEnginepercent over the active permanent buffs; 0 when none has it.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float addpercent = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.flyaddEnginepercent != 0)
            {
                addpercent += item.flyaddEnginepercent;
            }
        }
        return addpercent;
    }

    //双倍飞碟持续时间增加百分比
    public float GetDoubleCoinExtraPercent()
    {
        // Sums doubleCoinUpPercent; GetToolExtraSkill reports the result as the COIN_UP entry for
        // DOULE_COIN.
        List<Buff> allPermanetBuf = GetAllBuffInpermanantSkills();
        if (allPermanetBuf == null)
        {
            return 0;
        }

        float addpercent = 0;
        foreach (Buff item in allPermanetBuf)
        {
            if (item.doubleCoinUpPercent != 0)
            {
                addpercent += item.doubleCoinUpPercent;
            }
        }
        return addpercent;

    }

    //恒定技能增加道具时间
    public float GetPermanantSkillsUp(TOOL_TYPE type)
    {
        // Sums the time field for the given tool over every resolved buff of active permanent
        // skills, without the duration filter. For SHIELD, skill s040 counts only when
        // isUsedMyseriousBox was set by the last SetAllGameSkillList, while other skills count
        // regardless. For example, s040 with shieldTimeadd 3 plus another skill with 2 give 5 with
        // a box and 2 without. Any tool type besides the five handled gives 0.
        if (permanantSkills == null)
        {
            return 0;
        }
        int currentMode=ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        float extraCount = 0;

        foreach (Skill skill in permanantSkills)
        {
            if ((currentMode & skill.targetMode) > 0)
            {
                foreach (SkillBuff skillBuff in skill.buffs)
                {
                    Buff item = GetbuffWithID(skillBuff.buffId);

                    if (item != null)
                    {
                        // Each tool type reads one field: doubleCionTimeadd, enlargeTimeadd,
                        // shieldTimeadd, magnetTimeadd, or chongcitime for DIE_RUSH.
                        if (type == TOOL_TYPE.DOULE_COIN)
                        {
                            if (item.doubleCionTimeadd != 0)
                            {
                                extraCount += item.doubleCionTimeadd;
                            }
                        }
                        else if (type == TOOL_TYPE.ENLARGE)
                        {
                            if (item.enlargeTimeadd != 0)
                            {
                                extraCount += item.enlargeTimeadd;
                            }
                        }
                        else if (type == TOOL_TYPE.SHIELD)
                        {
                            if (skill.skillNumber == "s040")
                            {
                                if (isUsedMyseriousBox)
                                {
                                    if (item.shieldTimeadd != 0)
                                    {
                                        extraCount += item.shieldTimeadd;
                                    }
                                }
                            }
                            else
                            {
                                if (item.shieldTimeadd != 0)
                                {
                                    extraCount += item.shieldTimeadd;
                                }
                            }
                        }
                        else if (type == TOOL_TYPE.MAGNET)
                        {
                            if (item.magnetTimeadd != 0)
                            {
                                extraCount += item.magnetTimeadd;
                            }
                        }
                        else if (type == TOOL_TYPE.DIE_RUSH)
                        {
                            if (item.chongcitime != 0)
                            {
                                extraCount += item.chongcitime;
                            }
                        }
                    }
                }
            }
        }

        return extraCount;
    }
    //游戏内倍率增加
    //处理累加倍率的技能
    public List<UIScroreAddData> GetPreGameScoreMultiplierDelta()
    {
        // Builds one entry per active permanent skill whose duration -1 buffs give a nonzero
        // uiAddcout or uiaddprecent sum. Both sums restart for each skill, so entries never mix
        // skills. Returns null before the first rebuild and also when no skill qualifies, so
        // callers get null rather than an empty list.
        if (permanantSkills == null)
        {
            return null;
        }
        int currentMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        float extraCount = 0;
        float extraPercent = 0;
        UIScroreAddData uiScroreAddData;
        List<UIScroreAddData> uiScroreAddDatasData = new List<UIScroreAddData>();
        foreach (Skill skill in permanantSkills)
        {
            if ((currentMode & skill.targetMode) > 0)
            {
                extraCount = 0;
                extraPercent = 0;
                foreach (SkillBuff skillBuff in skill.buffs)
                {
                    Buff item = GetbuffWithID(skillBuff.buffId);
                    if (item != null)
                    {
                        if (skillBuff.buffDuration == -1)
                        {

                            //分数处理
                            if (item.uiAddcout != 0)
                            {
                                extraCount += item.uiAddcout;
                            }
                            if (item.uiaddprecent != 0)
                            {
                                extraPercent += item.uiaddprecent;
                            }
                        }
                    }
                }
                uiScroreAddData = new UIScroreAddData();
                uiScroreAddData.skill = skill;
                uiScroreAddData.uiScroreAddCount = extraCount;
                uiScroreAddData.uiScroreAddPercent = extraPercent;
                if ((extraCount != 0) || (extraPercent != 0))
                {
                    uiScroreAddDatasData.Add(uiScroreAddData);
                }

            }
        }
        if (uiScroreAddDatasData.Count == 0)
        {
            return null;
        }
        return uiScroreAddDatasData;
    }

    //旧的显示Skill详细 
    public string GetTailSkillsDescription(int currentTailID)
    {
        
        // Describes only the first skill the tail service lists for this tail id, or returns null
        // when it returns no array. The number is looked up as given, without the Trim used in
        // AddSkillInList.
        string[] NowTailSkills=ServiceFactory.SharedFactory.GetTailService().GetNowClicleTailSkillsWithID(currentTailID);
        if (NowTailSkills == null)
        {
            return null;
        }
        else
        {
            return GetSkillWithSkillNum(NowTailSkills[0]).skillDescription;
        }
    }

    public string GetNowPetSkillsDes(int currentPetID)
    {
        // Same pattern for a pet: the first listed skill's description, or null when the pet has
        // no skill array.
        string[] petSkills= ServiceFactory.SharedFactory.GetPetDataService().GetPetSkillsWithID(currentPetID);
        if (petSkills == null)
        {
            return null;
        }
        else
        {
            return GetSkillWithSkillNum(petSkills[0]).skillDescription;
        }
    }

    public string GetNowClicleCardSkillsDes(int currentCardID)
    {
        // Same pattern for a card id, logging the first skill number before the lookup.
        string[] cardSkills=ServiceFactory.SharedFactory.GetCardService().GetCharacterSkillsWithCardId(currentCardID);
        if (cardSkills == null)
        {
            return null;
        }
        else
        {
            Debug.LogError("cardskills[0]    "+cardSkills[0]);
            return GetSkillWithSkillNum(cardSkills[0]).skillDescription;
        }
    }

    public string GetNowClicleCardSkillsDesInTujian(int currentCharcterID)
    {

        // Same pattern, but the skill numbers come from GetCharacterCharcterIdWithCardId called
        // with a character id.
        string[] cardSkills = ServiceFactory.SharedFactory.GetCardService().GetCharacterCharcterIdWithCardId(currentCharcterID);
        if (cardSkills == null)
        {
            return null;
        }
        else
        {
            return GetSkillWithSkillNum(cardSkills[0]).skillDescription;
        }
    }

    /// <summary>
    /// Linear search of the permanent list by exact skill number; needs SetAllGameSkillList to have
    /// created that list first.
    /// </summary>
    public bool GetPerManertIsContinsKey(string keySkillNumber)
    {
        foreach (Skill o in permanantSkills)
        {
            if (o.skillNumber == keySkillNumber)
            {
                return true;
        }
    }
        return false;
    }
    //结算界面结算加成
    public PostGameBonusData GetPostGameMultiplierDelta()
    {
        // Adds the six gameOver fields of every resolved duration -1 buff of active permanent
        // skills into one PostGameBonusData, keeping counts and percentages apart. With no
        // matching buff, nothing is added to the fresh object; null comes back only before the
        // first rebuild.
        if (permanantSkills == null)
        {
            return null;
        }
        int currentMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        PostGameBonusData postGameBonusData=new PostGameBonusData();
        foreach (Skill skill in permanantSkills)
        {
            if ((currentMode & skill.targetMode) > 0)
            {
                foreach (SkillBuff skillBuff in skill.buffs)
                {
                    Buff item = GetbuffWithID(skillBuff.buffId);
                    if (item != null)
                    {
                        if (skillBuff.buffDuration == -1)
                        {
                            //分数处理
                            if (item.gameOverScoreCount != 0)
                            {
                                postGameBonusData.gameOverScoreCount += item.gameOverScoreCount;
                            }
                            if (item.gameOverScorepercent != 0)
                            {
                                postGameBonusData.gameOverScorepercent += item.gameOverScorepercent;
                            }
                            if (item.gameOverCoinCount != 0)
                            {
                                postGameBonusData.gameOverCoinCount += item.gameOverCoinCount;
                            }
                            if (item.gameOverCoinpercent != 0)
                            {
                                postGameBonusData.gameOverCoinpercent += item.gameOverCoinpercent;
                            }
                            if (item.gameOverExpCount != 0)
                            {
                                postGameBonusData.gameOverExpCount += item.gameOverExpCount;
                            }
                            if (item.gameOverExppercent != 0)
                            {
                                postGameBonusData.gameOverExppercent += item.gameOverExppercent;
                            }
                        }
                    }
                }
            }
        }
        return postGameBonusData;
    }

    public UIScoreDetailJieSuanExtra GetPostGameSkillDetail()
    {
        // Sums the three gameOver percentages like GetPostGameMultiplierDelta and, for each,
        // records a star value and source code from GetTopStar. A stored pair is replaced only
        // when the new star is higher and the new source code is also higher. With a pet pair
        // (star 4, code 2) stored, a tail skill of level 5 has code 1 and leaves it in place,
        // while a card of star 5 (code 3) replaces it.
        UIScoreDetailJieSuanExtra uiScoreDetailJieSuanExtra = new UIScoreDetailJieSuanExtra();
        if (permanantSkills == null)
        {
            return null;
        }
        int currentMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        foreach (Skill skill in permanantSkills)
        {
            if ((currentMode & skill.targetMode) > 0)
            {
                foreach (SkillBuff skillBuff in skill.buffs)
                {
                    Buff item = GetbuffWithID(skillBuff.buffId);
                    if (item != null)
                    {
                        if (skillBuff.buffDuration == -1)
                        {
                            //分数处理
                            if (item.gameOverScorepercent != 0)
                            {
                                uiScoreDetailJieSuanExtra.scoreExtra += item.gameOverScorepercent;
                                int fromId = 0;
                                // fromId comes back as 1 for the tail, 2 for the pet and 3 for a
                                // lineup card, or 0 with star 0 when no source with a star above 0
                                // lists the skill.
                                int star = GetTopStar(skill, out fromId);
                                if (uiScoreDetailJieSuanExtra.scoreTopStart < star)
                                {
                                    if (fromId > uiScoreDetailJieSuanExtra.scoreformId)
                                    {
                                        uiScoreDetailJieSuanExtra.scoreTopStart = star;
                                        uiScoreDetailJieSuanExtra.scoreformId = fromId;
                                    }
                                }
                            }
                            if (item.gameOverCoinpercent != 0)
                            {
                                uiScoreDetailJieSuanExtra.coinExtra += item.gameOverCoinpercent;
                                int fromId = 0;
                                int star = GetTopStar(skill, out fromId);
                                if (uiScoreDetailJieSuanExtra.coinTopStart < star)
                                {
                                    if (fromId > uiScoreDetailJieSuanExtra.coinformId)
                                    {
                                        uiScoreDetailJieSuanExtra.coinTopStart = star;
                                        uiScoreDetailJieSuanExtra.coinformId = fromId;
                                    }
                                }
                            }
                            if (item.gameOverExppercent != 0)
                            {
                                uiScoreDetailJieSuanExtra.expExtra += item.gameOverExppercent;
                                int fromId = 0;
                                int star = GetTopStar(skill, out fromId);
                                if (uiScoreDetailJieSuanExtra.expTopStart < star)
                                {
                                    if (fromId > uiScoreDetailJieSuanExtra.expformId)
                                    {
                                        uiScoreDetailJieSuanExtra.expTopStart = star;
                                        uiScoreDetailJieSuanExtra.expformId = fromId;
                                    }
                                }
                            }                          
                        }
                    }
                }
            }
        }        

        return uiScoreDetailJieSuanExtra;
    }

    /// <summary>
    /// Fills one result from the permanent skills that have a buff with a nonzero time bonus for
    /// this tool; the permanent list must exist. Each match overwrites the last, so the final
    /// matching buff in list order decides the description and source. No mode or duration filter
    /// applies here, and a tool type outside the five handled lets any resolved buff match. Without
    /// a match, the fresh object is returned as made.
    /// </summary>
    public UIScoreDetailLeftSkill GetTollSkillDetail(TOOL_TYPE type)
    {
        UIScoreDetailLeftSkill uiScoreDetailLeftSkill = new UIScoreDetailLeftSkill();
        foreach (Skill skill in permanantSkills)
        {
            foreach (SkillBuff skillBuff in skill.buffs)
            {
                Buff item = GetbuffWithID(skillBuff.buffId);
                if (item != null)
                {
                    if (type == TOOL_TYPE.DOULE_COIN)
                    {
                        if (item.doubleCionTimeadd == 0)
                        {
                            // Moves on to the skill's next buff, so a skill can still match
                            // through another of its buffs.
                            continue;
                        }
                    }
                    else if (type == TOOL_TYPE.ENLARGE)
                    {
                        if (item.enlargeTimeadd == 0)
                        {
                            continue;
                        }
                    }
                    else if (type == TOOL_TYPE.SHIELD)
                    {
                        if (item.shieldTimeadd == 0)
                        {
                            continue;
                        }
                    }
                    else if (type == TOOL_TYPE.MAGNET)
                    {
                        if (item.magnetTimeadd == 0)
                        {
                            continue;
                        }
                    }
                    else if (type == TOOL_TYPE.DIE_RUSH)
                    {
                        if (item.chongcitime == 0)
                        {
                            continue;
                        }
                    }
                    uiScoreDetailLeftSkill.description = skill.skillDescription;
                    int fromtype = 0;
                    // GetSkillIsFrom picks the source by the last match in the order tail, pet,
                    // cards, box.
                    int fromid = GetSkillIsFrom(skill, out fromtype);
                    uiScoreDetailLeftSkill.ID = fromid;
                    uiScoreDetailLeftSkill.typeFrom = fromtype;
                }
            }
        }
        return uiScoreDetailLeftSkill;
    }

    /// <summary>
    /// Lists display entries for task skills first, then permanent skills, keeping only those
    /// CheckSkillIsExtra accepts. A skill number whose detail shows more than one source is
    /// recorded and not listed again; a single-source skill contributes its one entry.
    /// </summary>
    public List<UIScoreDetailLeftSkill> GetLeftSkillDetail()
    {
        List<UIScoreDetailLeftSkill> uIScoreDetailLeftSkills = new List<UIScoreDetailLeftSkill>();
		List<string> allHasAddSkillid=new List<string>();
        foreach (Skill skilldata in actionBasedSkills){
            bool isextraSkill = CheckSkillIsExtra(skilldata);
			//添加重复非效果技能
			if(isextraSkill==true&&!allHasAddSkillid.Contains(skilldata.skillNumber)){
				// Example: a skill carried by both the pet and one card gives two entries, pet
				// first and card second, and its number is recorded.
				List<UIScoreDetailLeftSkill> detail= GetSkillDetailFromList(skilldata);

				if (detail.Count>1)
				{
					allHasAddSkillid.Add(skilldata.skillNumber);
					for (int i = 0; i < detail.Count; i++)
					{
						uIScoreDetailLeftSkills.Add(detail[i]);
					}
				}
				else
				{
					uIScoreDetailLeftSkills.Add(detail[0]);
				}
			}
        }
        foreach (Skill skilldata in permanantSkills)
        {
            bool isextraSkill = CheckSkillIsExtra(skilldata);
			//添加重复非效果技能
			if(isextraSkill==true&&!allHasAddSkillid.Contains(skilldata.skillNumber)){
				List<UIScoreDetailLeftSkill> detail= GetSkillDetailFromList(skilldata);
				
				if (detail.Count>1)
				{
					allHasAddSkillid.Add(skilldata.skillNumber);
					for (int i = 0; i < detail.Count; i++)
					{
						uIScoreDetailLeftSkills.Add(detail[i]);
					}
				}
				else
				{
					uIScoreDetailLeftSkills.Add(detail[0]);
				}
			}
        }
        return uIScoreDetailLeftSkills;
    }

	/// <summary>
	/// Returns one entry per place the skill number appears among the current sources, in this
	/// order: tail (typeFrom 1 with the tail id), pet (2, pet id), lineup cards (3, character id)
	/// and active box (4, box id). Matching is exact string equality without trimming, and a number
	/// listed twice by one source gives two entries.
	/// </summary>
	private List<UIScoreDetailLeftSkill> GetSkillDetailFromList(Skill skill){
		List<UIScoreDetailLeftSkill> uIScoreDetailLeftSkills=new List<UIScoreDetailLeftSkill>();
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
		if (tail != null)
		{
			string[] tailSkllID= ServiceFactory.SharedFactory.GetTailService().GetNowClicleTailSkillsWithID(tail.id);
			if (tailSkllID != null)
			{
				for (int i = 0; i < tailSkllID.Length; i++)
				{
					if (tailSkllID[i] == skill.skillNumber)
					{
						UIScoreDetailLeftSkill uiScoreDetailLeftSkill = new UIScoreDetailLeftSkill();
						uiScoreDetailLeftSkill.ID = tail.id;
						uiScoreDetailLeftSkill.description = skill.skillDescription;
						uiScoreDetailLeftSkill.typeFrom = 1;
						uIScoreDetailLeftSkills.Add(uiScoreDetailLeftSkill);
					}
				}
			}
		}
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		if (pet != null)
		{
			string[] tailSkllID = ServiceFactory.SharedFactory.GetPetDataService().GetPetSkillsWithID(pet.id);
			if (tailSkllID != null)
			{
				if (tailSkllID != null)
				{
					for (int i = 0; i < tailSkllID.Length; i++)
					{
						if (tailSkllID[i] == skill.skillNumber)
						{
							UIScoreDetailLeftSkill uiScoreDetailLeftSkill = new UIScoreDetailLeftSkill();
							uiScoreDetailLeftSkill.ID = pet.id;
							uiScoreDetailLeftSkill.description = skill.skillDescription;
							uiScoreDetailLeftSkill.typeFrom = 2;
							uIScoreDetailLeftSkills.Add(uiScoreDetailLeftSkill);
						}
					}
				}
			}
		}
		// Each lineup card is checked, so two cards sharing a skill give two type 3 entries, each
		// with its own character id.
		int[] lineups = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		foreach (int item in lineups)
		{
			string[] tailSkllID = ServiceFactory.SharedFactory.GetCardService().GetCharacterSkillsWithCardId(item);
			if (tailSkllID != null)
			{
				if (tailSkllID != null)
				{
					for (int i = 0; i < tailSkllID.Length; i++)
					{
						if (tailSkllID[i] == skill.skillNumber)
						{
							UIScoreDetailLeftSkill uiScoreDetailLeftSkill = new UIScoreDetailLeftSkill();
							uiScoreDetailLeftSkill.ID = ServiceFactory.SharedFactory.GetCardService().GetCard(item).characterId;
							uiScoreDetailLeftSkill.description = skill.skillDescription;
							uiScoreDetailLeftSkill.typeFrom = 3;
							uIScoreDetailLeftSkills.Add(uiScoreDetailLeftSkill);
						}
					}
				}
			}
		}

		string[] MyseriousBoxSkillsID = ServiceFactory.SharedFactory.GetToolService().GetNowActiveMyseriousBoxSkill();
		if (MyseriousBoxSkillsID != null)
		{
			for (int i = 0; i < MyseriousBoxSkillsID.Length; i++)
			{
				if (MyseriousBoxSkillsID[i] == skill.skillNumber)
				{
					UIScoreDetailLeftSkill uiScoreDetailLeftSkill = new UIScoreDetailLeftSkill();
					// The box id is read from GetActiveMyseriousBox, which must return a box
					// whenever the skill array above is non-null.
					uiScoreDetailLeftSkill.ID = ServiceFactory.SharedFactory.GetToolService().GetActiveMyseriousBox().id;
					uiScoreDetailLeftSkill.description = skill.skillDescription;
					uiScoreDetailLeftSkill.typeFrom = 4;
					uIScoreDetailLeftSkills.Add(uiScoreDetailLeftSkill);
				}
			}
		}

		return uIScoreDetailLeftSkills;
	}

    /// <summary>
    /// True as soon as one resolved buff of the skill has none of the three gameOver percentages
    /// and none of the five tool time bonuses, that is, a buff shown by neither
    /// GetPostGameSkillDetail nor GetTollSkillDetail. Buffs with id -1 or unknown ids are passed
    /// over, and a skill with no such buff gives false.
    /// </summary>
    public bool CheckSkillIsExtra(Skill skill)
    {
        foreach (SkillBuff skillbuffer in skill.buffs)
        {
            Buff buff = GetbuffWithID(skillbuffer.buffId);
			Debug.LogError("buffer"+buff+"bufferid"+skillbuffer.buffId);
            if (buff != null)
            {
                if ((buff.gameOverExppercent == 0) && (buff.gameOverCoinpercent == 0) && (buff.gameOverScorepercent == 0))
                {
                    if ((buff.shieldTimeadd == 0) && (buff.magnetTimeadd == 0) && (buff.enlargeTimeadd == 0) && (buff.chongcitime == 0) && (buff.doubleCionTimeadd == 0))
                    {
                        return true;
                        
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reports where a skill comes from as fromType 1 (tail), 2 (pet), 3 (lineup card) or 4 (box),
    /// and returns that source's id. All sources are scanned and each match overwrites the last, so
    /// the latest source in that order wins: a skill on both the pet and a card reports type 3 with
    /// the card's character id. No match gives id 0 and type 0.
    /// </summary>
    private int GetSkillIsFrom(Skill skillData, out int fromType)
    {
        fromType = 0;
        int returnid = 0;
        Tail tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
        if (tail != null)
        {
            string[] tailSkllID=ServiceFactory.SharedFactory.GetTailService().GetNowClicleTailSkillsWithID(tail.id);
            if (tailSkllID != null)
            {
                for (int i = 0; i < tailSkllID.Length; i++)
                {
                    if (tailSkllID[i] == skillData.skillNumber)
                    {
                        fromType = 1;
                        returnid = tail.id;
                    }
                }
            }
        }
        Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        if (pet != null)
        {
            string[] tailSkllID = ServiceFactory.SharedFactory.GetPetDataService().GetPetSkillsWithID(pet.id);
            if (tailSkllID != null)
            {
                if (tailSkllID != null)
                {
                    for (int i = 0; i < tailSkllID.Length; i++)
                    {
                        if (tailSkllID[i] == skillData.skillNumber)
                        {
                            fromType = 2;
                            returnid = pet.id;
                        }
                    }
                }
            }
        }
        int[] lineups= ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        // Later lineup cards override earlier ones, so when two cards share the skill, the last
        // card's character id is returned.
        foreach (int item in lineups)
        {
            string[] tailSkllID = ServiceFactory.SharedFactory.GetCardService().GetCharacterSkillsWithCardId(item);
            if (tailSkllID != null)
            {
                if (tailSkllID != null)
                {
                    for (int i = 0; i < tailSkllID.Length; i++)
                    {
                        if (tailSkllID[i] == skillData.skillNumber)
                        {
                            returnid = ServiceFactory.SharedFactory.GetCardService().GetCard(item).characterId;
                            fromType = 3;
                        }
                    }
                }
            }
        }

        string[] MyseriousBoxSkillsID=ServiceFactory.SharedFactory.GetToolService().GetNowActiveMyseriousBoxSkill();
        if (MyseriousBoxSkillsID != null)
        {
            for (int i = 0; i < MyseriousBoxSkillsID.Length; i++)
            {
                if (MyseriousBoxSkillsID[i] == skillData.skillNumber)
                {
                    returnid = ServiceFactory.SharedFactory.GetToolService().GetActiveMyseriousBox().id;
                    fromType = 4;
                }
            }   
        }

        return returnid;
    }

    /// <summary>
    /// Returns the star value of the first source listing the skill, tried in this order: tail
    /// (topLevel, fromID 1), pet (quality, 2) and lineup cards (topStar, 3). topStar is still 0 at
    /// every check, so a match returns only when its value is above 0; a match with value 0 is
    /// passed over and the search goes on. The box is not consulted, so a box-only skill gives 0
    /// with fromID 0.
    /// </summary>
    private int GetTopStar(Skill skillData, out int fromID)
    {
        int topStar = 0;
        fromID = 0;
        Tail tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
        if (tail != null)
        {
            string[] tailSkllID = ServiceFactory.SharedFactory.GetTailService().GetNowClicleTailSkillsWithID(tail.id);
            if (tailSkllID != null)
            {
                for (int i = 0; i < tailSkllID.Length; i++)
                {
                    if (tailSkllID[i] == skillData.skillNumber)
                    {
                        if (tail.topLevel > topStar)
                        {
                            topStar = tail.topLevel;
                            fromID = 1;
                            return topStar;
                        }
                    }
                }
            }
        }
        Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        if (pet != null)
        {
            string[] tailSkllID = ServiceFactory.SharedFactory.GetPetDataService().GetPetSkillsWithID(pet.id);
            if (tailSkllID != null)
            {
                if (tailSkllID != null)
                {
                    for (int i = 0; i < tailSkllID.Length; i++)
                    {
                        if (tailSkllID[i] == skillData.skillNumber)
                        {
                            if (pet.quality > topStar)
                            {
                                topStar = pet.quality;
                                fromID = 2;
                                return topStar;
                            }
                        }
                    }
                }
            }
        }
        int[] lineups = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        foreach (int item in lineups)
        {
            string[] tailSkllID = ServiceFactory.SharedFactory.GetCardService().GetCharacterSkillsWithCardId(item);
            if (tailSkllID != null)
            {
                if (tailSkllID != null)
        {
            for (int i = 0; i < tailSkllID.Length; i++)
            {
                        if (tailSkllID[i] == skillData.skillNumber)
                        {
                            if (ServiceFactory.SharedFactory.GetCardService().GetCard(item).topStar > topStar)
                            {
                                topStar = ServiceFactory.SharedFactory.GetCardService().GetCard(item).topStar;
                                fromID = 3;
                                return topStar;
                            }
                        }
                    }
                }
            }
        }
        return topStar;
    }

    /// <summary>
    /// Parses the SkilllistEx text into the skill dictionary. Rows are split on newline, and the
    /// first three rows are skipped as headers. Each data row is split on tabs and spaces, passed
    /// through DeleteStringBlank.DeleteBlank, and read by column: 0 number, 1 target mode, 2 type,
    /// 3 refresh time, 4 carryPet, 5 task, 6 and 7 descriptions, 8 circle flag, then three buff id
    /// and duration pairs in columns 9 to 14.
    /// </summary>
    public void GetAllSkillList()
    {
        allSkillsTextData = (TextAsset)Resources.Load("SkilllistEx");

        allskillsdicWithskillnumber = new Dictionary<string, Skill>();
		string[] allSkillsRows = allSkillsTextData.text.Split ('\n');
		// The first empty row ends the table. With rows header, header, header, A, empty, B,
		// skillCounts becomes 5, so only row A (index 3) is read before the empty row at index 4
		// stops the loop. With no empty row, skillCounts is the row count.
		int skillCounts = 0;
		for (int i = 0; i < allSkillsRows.Length; i++) {
			if (allSkillsRows [i].Length == 0) {
				skillCounts = i+1;
				break;
			}
			else
				skillCounts= allSkillsRows.Length;
		}

		for (int i = 3; i < skillCounts; i++)
		{
			List<SkillBuff> skillBuffs = new List<SkillBuff>();
            Skill readSkill = new Skill();
			// Trim also ends the table at a row holding only spaces or a carriage return, which
			// the length test above does not catch.
			if(allSkillsRows[i].Trim().Length == 0) {
				break;
			}

            // Spaces split a row too, so no text column, descriptions included, may contain a
            // space or tab; an extra token would shift every later column index.
            string[] onePropertyToRow = allSkillsRows[i].Split(new char[] { '\t', ' ' });

            onePropertyToRow = DeleteStringBlank.DeleteBlank(onePropertyToRow);

            readSkill.skillNumber = onePropertyToRow[0];

			readSkill.targetMode = int.Parse(onePropertyToRow[1]);

			int skillTypeInRead=int.Parse(onePropertyToRow[2]);

			readSkill.refreshskillTime= int.Parse(onePropertyToRow[3]);

			readSkill.carryPet = onePropertyToRow[4];

			readSkill.task = int.Parse(onePropertyToRow[5]);

			readSkill.skillDescription = onePropertyToRow[6];

			readSkill.rewardDescription = onePropertyToRow[7];

            // Column 8 set to 1 turns isClicleEffect on; any other integer leaves it off.
            if (int.Parse(onePropertyToRow[8]) == 1)
            {
                readSkill.isClicleEffect = true;
            }
            else
            {
                readSkill.isClicleEffect = false;
            }

			SkillBuff oneSkillBuffer = new SkillBuff();
			// In each pair, the id sits in the lower column and the duration in the next. Duration
			// -1 is what FireSkill and the settlement queries apply, and id -1 resolves to no buff
			// in GetbuffWithID.
			oneSkillBuffer.buffDuration = int.Parse(onePropertyToRow[10]);
			oneSkillBuffer.buffId = int.Parse(onePropertyToRow[9]);
			skillBuffs.Add(oneSkillBuffer);

			oneSkillBuffer = new SkillBuff();
			oneSkillBuffer.buffDuration = int.Parse(onePropertyToRow[12]);
			oneSkillBuffer.buffId = int.Parse(onePropertyToRow[11]);
			skillBuffs.Add(oneSkillBuffer);

			oneSkillBuffer = new SkillBuff();
			oneSkillBuffer.buffDuration = int.Parse(onePropertyToRow[14]);
			oneSkillBuffer.buffId = int.Parse(onePropertyToRow[13]);
			skillBuffs.Add(oneSkillBuffer);

			readSkill.buffs = skillBuffs;

			// Types 0, 1 and 2 map to permanent, task and timed. Any other value is logged, and
			// the skill keeps the default skillType yet is still stored.
			if (skillTypeInRead == 0)
			{
				readSkill.skillType = SkillType.PERMANNTE_SKILL;
			}
			else if(skillTypeInRead == 1)
			{
				readSkill.skillType = SkillType.TASK_SKILL;
			}
			else if(skillTypeInRead == 2)
			{
				readSkill.skillType = SkillType.TIME_SKILL;
			}
			else
			{
				Debug.Log("Type Not Contain");
			}
			allskillsdicWithskillnumber[readSkill.skillNumber] = readSkill;
		}

    }

    /// <summary>
    /// Returns null for a number not in the table; the dictionary must have been built by
    /// GetAllSkillList.
    /// </summary>
    private Skill GetSkillWithSkillNum(string skillnumber)
    {
        if (!allskillsdicWithskillnumber.ContainsKey(skillnumber))
        {
            return null;
        }
        return allskillsdicWithskillnumber[skillnumber];
    }

    /// <summary>
    /// Parses BufflistEx like the skill table, but skips only row 0 as a header and reads 45
    /// columns per buff. Whole-number columns use int.Parse, and fractional ones use float.Parse
    /// with the invariant culture, so "0.5" reads as one half even on a device whose locale writes
    /// decimals with a comma.
    /// </summary>
    public void GetAllBuffList()
    {
        allbuffersTextData = (TextAsset)Resources.Load("BufflistEx");

        allbuffers = new Dictionary<int, Buff>();

		string[] allSkillsRows = allbuffersTextData.text.Split ('\n');
		int skillCounts = 0;
		for (int i = 0; i < allSkillsRows.Length; i++) {
			if (allSkillsRows [i].Length == 0) {
				skillCounts = i+1;
				break;
			}
			else
				skillCounts= allSkillsRows.Length;
		}

		for (int i = 1; i < skillCounts; i++)
		{
            Buff readBuff = new Buff();

			if(allSkillsRows[i].Trim().Length == 0) {
				break;
			}
            string[] onePropertyToRow = allSkillsRows[i].Split(new char[] { '\t', ' ' });

            onePropertyToRow = DeleteStringBlank.DeleteBlank(onePropertyToRow);

            // Column order is fixed: a new column anywhere shifts every later field, and a row
            // with fewer than 45 tokens throws IndexOutOfRangeException.
            readBuff.buffid = int.Parse(onePropertyToRow[0]);

            readBuff.reviveCount = int.Parse(onePropertyToRow[1]);

            readBuff.playSound = int.Parse(onePropertyToRow[2]);

            readBuff.playEffet = int.Parse(onePropertyToRow[3]);

            readBuff.uiAddcout = float.Parse(onePropertyToRow[4], CultureInfo.InvariantCulture);

            readBuff.uiaddprecent = float.Parse(onePropertyToRow[5], CultureInfo.InvariantCulture);

            readBuff.immediatelyAddcount = float.Parse(onePropertyToRow[6], CultureInfo.InvariantCulture);

            readBuff.immediatelyAddprecent = float.Parse(onePropertyToRow[7], CultureInfo.InvariantCulture);

            // This column and the other int.Parse columns must hold whole numbers; a value such as
            // 1.5 throws FormatException.
            readBuff.immediatelyScoreCount = int.Parse(onePropertyToRow[8]);

            readBuff.immediatelyScorepercent = float.Parse(onePropertyToRow[9], CultureInfo.InvariantCulture);

            readBuff.gameOverScoreCount = int.Parse(onePropertyToRow[10]);

            readBuff.gameOverScorepercent = float.Parse(onePropertyToRow[11], CultureInfo.InvariantCulture);

            readBuff.immediatelyCoinCount = int.Parse(onePropertyToRow[12]);

            readBuff.fligthCionUpPercent = float.Parse(onePropertyToRow[13], CultureInfo.InvariantCulture);

            readBuff.shieldCionUpPercent = float.Parse(onePropertyToRow[14], CultureInfo.InvariantCulture);


            readBuff.enlargeCoinUpPercent = float.Parse(onePropertyToRow[15], CultureInfo.InvariantCulture);

            readBuff.magnetCoinUpPercent = float.Parse(onePropertyToRow[16], CultureInfo.InvariantCulture);

            readBuff.doubleCoinUpPercent = float.Parse(onePropertyToRow[17], CultureInfo.InvariantCulture);

            readBuff.gameOverCoinCount = int.Parse(onePropertyToRow[18]);

            readBuff.gameOverCoinpercent = float.Parse(onePropertyToRow[19], CultureInfo.InvariantCulture);

            readBuff.immediatelyExpCount = int.Parse(onePropertyToRow[20]);

            readBuff.gameOverExpCount = int.Parse(onePropertyToRow[21]);

            readBuff.gameOverExppercent = float.Parse(onePropertyToRow[22], CultureInfo.InvariantCulture);

            readBuff.flyaddEnginepercent = float.Parse(onePropertyToRow[23], CultureInfo.InvariantCulture);

            readBuff.flyEnginepercent = float.Parse(onePropertyToRow[24], CultureInfo.InvariantCulture);

            readBuff.flyEngineConsumedown = float.Parse(onePropertyToRow[25], CultureInfo.InvariantCulture);

            readBuff.MagnetGet = int.Parse(onePropertyToRow[26]);

            readBuff.magnetTimeadd = float.Parse(onePropertyToRow[27], CultureInfo.InvariantCulture);

            readBuff.magnetIconget = int.Parse(onePropertyToRow[28]);

            readBuff.shieldGet = int.Parse(onePropertyToRow[29]);

            readBuff.shieldTimeadd = float.Parse(onePropertyToRow[30], CultureInfo.InvariantCulture);

            readBuff.shieldIconget = int.Parse(onePropertyToRow[31]);

            readBuff.enlargeGet = int.Parse(onePropertyToRow[32]);

            readBuff.enlargeTimeadd = float.Parse(onePropertyToRow[33], CultureInfo.InvariantCulture);

            readBuff.enlargeIconget = int.Parse(onePropertyToRow[34]);

            readBuff.doubleCionGet = int.Parse(onePropertyToRow[35]);

            readBuff.doubleCionTimeadd = float.Parse(onePropertyToRow[36], CultureInfo.InvariantCulture);

            readBuff.doubleCionIconget = int.Parse(onePropertyToRow[37]);

            readBuff.Expdoubleget = int.Parse(onePropertyToRow[38]);

            readBuff.Expdoublepercent = float.Parse(onePropertyToRow[39], CultureInfo.InvariantCulture);

            readBuff.getchongci = int.Parse(onePropertyToRow[40]);

            readBuff.chongcitime = float.Parse(onePropertyToRow[41], CultureInfo.InvariantCulture);

            readBuff.booldjieliget = int.Parse(onePropertyToRow[42]);

            readBuff.diamodget = int.Parse(onePropertyToRow[43]);

            readBuff.cionget = int.Parse(onePropertyToRow[44]);

            // Add throws on a repeated buff id, unlike the skill table's indexer.
            allbuffers.Add(readBuff.buffid, readBuff);
		}
    }

    /// <summary>
    /// Id -1 gives null without a lookup, as does an id absent from the table; every caller here
    /// skips a null buff.
    /// </summary>
    private Buff GetbuffWithID(int BuferID)
    {
        if (BuferID == -1)
        {
            return null;
        }
        if (!allbuffers.ContainsKey(BuferID))//没有取到buff不进行处理
        {
            return null;
        }
        return allbuffers[BuferID];
    }
}
