/*
 * Shows floating feedback when skills fire, and flashes a pooled skill-activation effect when a
 * skill is used. Batches of fired skills passed to FeedBackDo are reordered by type and appended
 * to needFeedBackSkills. Update then takes one entry at a time, at least intervalTime apart, and
 * DoSkillFiredEffect turns it into a pooled popup under child 1. That popup runs a chain of
 * HOTween callbacks and ends back in the pool. PlaySkillFireEffct plays the activation effect
 * under child 0, either at once or after a 2-second delay when isJieLi was set beforehand through
 * SetIsJieliFired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class SkillFireEffectmanager : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so GetFireSkillsInstance returns null until this component's Start has
    /// run.
    /// </summary>
    public static SkillFireEffectmanager _instance;
    /// <summary>
    /// Indexed directly by DoSkillFiredEffect, so it needs at least four entries in the inspector.
    /// SCORE_MULTI_UP and SCORE_COUNT_UP both use index 3.
    /// </summary>
    public List<Texture> textures;

    /// <summary>
    /// Queue of popups still to show. FeedBackDo appends at the end and Update removes from the
    /// front.
    /// </summary>
    private List<FireDSkillsData> needFeedBackSkills;

    /// <summary>
    /// Seconds since the last popup was shown. It keeps growing while the queue is empty, so the
    /// first entry of a new batch shows on the next frame.
    /// </summary>
    private float timeSpan = 0f;

    /// <summary>
    /// Incremented once per popup. Its parity picks the popup's side, and its value also becomes
    /// the name of each activation effect.
    /// </summary>
    private int countSkill = 0;

    /// <summary>
    /// When true, the next PlaySkillFireEffct call delays the effect by 2 seconds. JieLeTexiao
    /// clears it again.
    /// </summary>
    private bool isJieLi = false;

    /// <summary>
    /// Minimum gap between two queued popups. With 0.1, a batch of three shows over roughly 0.3
    /// seconds, one per gap.
    /// </summary>
    private float intervalTime=0.1f;
    public static SkillFireEffectmanager GetFireSkillsInstance()
    {
        return _instance;
    }



	// Use this for initialization
	void Start () {

        // Set before the list is created and before the observer is registered, so both exist by
        // the time other code reaches this instance.
        _instance = this;
        needFeedBackSkills = new List<FireDSkillsData>();
        // Registers for the skill-fire-effect notification with the shared notification center.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.SKILL_FIRE_EFFECT);
	
	}
	
	// Update is called once per frame
	void Update () {



        timeSpan += Time.deltaTime;
        // Shows at most one entry per frame. Resetting timeSpan before showing enforces the gap to
        // the next entry.
        if (needFeedBackSkills.Count > 0 && timeSpan>intervalTime)
        {
            Debug.LogError("  needFeedBackSkills   " + needFeedBackSkills.Count);
            timeSpan = 0f;
            // Reads the head before removing it, so the list keeps insertion order (FIFO).
            DoSkillFiredEffect(needFeedBackSkills[0]);
            needFeedBackSkills.RemoveAt(0);
        }
	
	}

    public void SetIsJieliFired(bool isjieli)
    {
        isJieLi = isjieli;

    }
    public void PlaySkillFireEffct()
    {
       
        // Delayed path: JieLeTexiao waits 2 seconds and then spawns the effect itself.
        if (isJieLi)
        {
            StartCoroutine("JieLeTexiao");
            
        }
        else
        {
            // Immediate path: cancels any pending delayed effect started under this coroutine
            // name, so only this call's effect appears.
            StopCoroutine("JieLeTexiao");

            // Returns every effect still under child 0 to the pool, then stops the coroutines that
            // would have returned them a second time.
            if (this.transform.GetChild(0).childCount > 0)
            {
                for (int i = 0; i < this.transform.GetChild(0).childCount; i++)
                {
                    ObjectPool.DefaultObjectPool.returnObjectToPool(transform.GetChild(0).GetChild(i).gameObject);
                }
                StopCoroutine("DestorySkillEffect");


            }


            GameObject skillEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("jinengfadong 1");
            // Renamed to the counter value while it plays. DestorySkillEffect sets the name back
            // to "jinengfadong 1" before returning it.
            skillEffect.name = "" + countSkill;
            skillEffect.transform.parent = this.transform.GetChild(0);
            skillEffect.transform.localPosition = new Vector3(0, 250f, 0);
            skillEffect.transform.localScale = Vector3.one;
            Player.sharedPlayer().SkillActiveAudio.Play();
            // Started by string name so StopCoroutine("DestorySkillEffect") elsewhere can cancel
            // it.
            StartCoroutine("DestorySkillEffect", skillEffect);
        }
    
    }

    /// <summary>
    /// Runs when isJieLi was set: waits 2 seconds, clears the flag, replaces any effect under child
    /// 0 and plays a fresh one. The spawn steps match the immediate branch of PlaySkillFireEffct.
    /// </summary>
    IEnumerator JieLeTexiao()
    {
        yield return new WaitForSeconds(2f);
        isJieLi = false;
        // Only the first child is returned here, unlike the immediate path, which loops over all
        // children.
        if (this.transform.GetChild(0).childCount > 0)
        {
            StopCoroutine("DestorySkillEffect");
            ObjectPool.DefaultObjectPool.returnObjectToPool(transform.GetChild(0).GetChild(0).gameObject);
        }


        GameObject skillEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("jinengfadong 1");
        skillEffect.transform.parent = this.transform.GetChild(0);
        skillEffect.name = "" + countSkill;
        skillEffect.transform.localPosition = new Vector3(0, 250f, 0);
        skillEffect.transform.localScale = Vector3.one;
        Player.sharedPlayer().SkillActiveAudio.Play();
       StartCoroutine("DestorySkillEffect", skillEffect);
    }






    /// <summary>
    /// Keeps the activation effect visible for 2 seconds, restores the name it was fetched under,
    /// then hands it back to the pool.
    /// </summary>
    IEnumerator DestorySkillEffect(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        obj.name = "jinengfadong 1";
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
        
    }



    
 
    /// <summary>
    /// Queues a batch of fired skills. Callers must pass at least one entry, because a single-entry
    /// list goes straight to index 0 and an empty list makes that index throw.
    /// </summary>
    public void FeedBackDo(List<FireDSkillsData> firedSkillsList)
    {
       
        List<FireDSkillsData> temp = new List<FireDSkillsData>();
        if (firedSkillsList.Count > 1)
        {

            // Multi-entry batches are reordered first. The returned list holds only entries whose
            // type matches one of the five passes in SwithFiredList.
            temp = SwithFiredList(firedSkillsList);
            for (int i = 0; i < temp.Count; i++)
            {
                needFeedBackSkills.Add(temp[i]);
            }

        }
       else
        {
            
            needFeedBackSkills.Add(firedSkillsList[0]);
        
        }

    
    
    }

    /// <summary>
    /// Returns a new list grouped by type in this order: multiplier, score count, coin, KPI, then fly energy.
    /// Entries of the same type keep their input order.
    /// </summary>
    private List<FireDSkillsData> SwithFiredList(List<FireDSkillsData> firedSkillsList)
    {
        // Built with one pass over the input per type. For example [COIN_UP 5, SCORE_MULTI_UP 2,
        // FLY_ENERGY_UP 1, SCORE_COUNT_UP 3] becomes [SCORE_MULTI_UP 2, SCORE_COUNT_UP 3, COIN_UP
        // 5, FLY_ENERGY_UP 1].
        List<FireDSkillsData> tempRightList = new List<FireDSkillsData>();
        // 排序算法：

        //　1、分数kpi增* 倍
        for (int i = 0; i < firedSkillsList.Count; i++)
        {
            if (firedSkillsList[i].skillFiredType == SkillFiredType.SCORE_MULTI_UP)
            {

                tempRightList.Add(firedSkillsList[i]);
            }
        }

        //　2、分数kpi增x
        for (int i = 0; i < firedSkillsList.Count; i++)
        {
            if (firedSkillsList[i].skillFiredType == SkillFiredType.SCORE_COUNT_UP)
            {

                tempRightList.Add(firedSkillsList[i]);
            }
        }

        //3、 金币增加
        for (int i = 0; i < firedSkillsList.Count; i++)
        {
            if (firedSkillsList[i].skillFiredType == SkillFiredType.COIN_UP)
            {

                tempRightList.Add(firedSkillsList[i]);
            }
        }

        //4、 kpi增加
        for (int i = 0; i < firedSkillsList.Count; i++)
        {
            if (firedSkillsList[i].skillFiredType == SkillFiredType.SCORE_KPI_UP)
            {

                tempRightList.Add(firedSkillsList[i]);
            }
        }


        // fly energy
        for (int i = 0; i < firedSkillsList.Count; i++)
        {
            if (firedSkillsList[i].skillFiredType == SkillFiredType.FLY_ENERGY_UP)
            {

                tempRightList.Add(firedSkillsList[i]);
            }
        }

        //   5   补充  一种技能 先激活 增加的判断：

        for (int i = 0; i < firedSkillsList.Count; i++)
        {

            // One pass over the caller's list, done in place: if two neighbours share a type and
            // the first has the larger count, they swap. For [COIN 5, COIN 2] the list becomes
            // [COIN 2, COIN 5].
            if (i + 1 < firedSkillsList.Count &&
                firedSkillsList[i].skillFiredType ==
                firedSkillsList[i + 1].skillFiredType &&
                firedSkillsList[i].skillFiredCount >
                firedSkillsList[i + 1].skillFiredCount)
            {
                Debug.LogError("chu xian le tong  shi chufa jieneng yao jiao huan chufa  sunxu de qiangkuang ");
                FireDSkillsData temp = new FireDSkillsData();

                temp = firedSkillsList[i];
                firedSkillsList[i] = firedSkillsList[i+1];
                firedSkillsList[i+1] = temp;
            }
        }

        // Returns the grouped list built by the five passes above.
        return tempRightList;
    
    
    }



  

    /// <summary>
    /// Builds one popup for a queued entry. It places the popup above the player in UI space, picks
    /// a texture and label from the skill type, then starts the tween chain that ends in
    /// DestoryComplete.
    /// </summary>
    private void DoSkillFiredEffect(FireDSkillsData firedSkill)
    {

        GameObject skillEffectObj = ObjectPool.DefaultObjectPool.GetObjectFromPool("SkillFireExpUp");

       
       

        //-----------        position    ------------------
        skillEffectObj.transform.position =Vector3.zero ;

        // Takes a point one unit above the player, projects it to screen space with the main
        // camera, then back into world space with the camera on this object's grandparent. The
        // popup therefore appears over the player on the UI layer.
        Vector3 playerPos = Camera.main.WorldToScreenPoint(Player.sharedPlayer().transform.position + new Vector3(0f, 1f, 0f));

        Vector3 pos = transform.parent.parent.GetComponent<Camera>().ScreenToWorldPoint(playerPos);

        float multi = 1136f / Screen.height;


        // Parented under child 1 so popups stay separate from the activation effects under child
        // 0, which PlaySkillFireEffct clears.
        skillEffectObj.transform.parent = this.transform.GetChild(1);

        skillEffectObj.transform.position +=new Vector3(pos.x,pos.y,0);

        // Resets this manager's own local position, not the popup's.
        this.transform.localPosition = Vector3.zero;

        //-----------    scale    -----------


       skillEffectObj.transform.localScale =new Vector3(0.5f,0.5f,0.5f) ;


       // Alternates sides: counts 0, 2, 4 shift 50 to the right, counts 1, 3 shift 140 to the
       // left, so back-to-back popups don't overlap.
       if (countSkill % 2 == 0)
       {
           skillEffectObj.transform.localPosition += new Vector3(50, 0f, 0f);
       }
       else
       {
           skillEffectObj.transform.localPosition += new Vector3(-140f, 0f, 0f);
       }

       
      
      



        countSkill++;




       //------------------- SKillData     -------------------

        SkillFiredType FiredType = firedSkill.skillFiredType;
        // Kept as float so fractional amounts can be shown as they are.
        float FiredCount = firedSkill.skillFiredCount;

        
       //------------- SKillSprite    --------------------

        UITexture skillEffectSprite = skillEffectObj.GetComponent<UITexture>();
        // A type that matches none of these branches keeps whatever texture the pooled object last
        // had.
        if (FiredType == SkillFiredType.SCORE_KPI_UP)
        {
            skillEffectSprite.mainTexture = textures[0];
        }
        else if (FiredType == SkillFiredType.COIN_UP)
        {
            skillEffectSprite.mainTexture = textures[1];
        }
        else if (FiredType == SkillFiredType.FLY_ENERGY_UP)
        {

            skillEffectSprite.mainTexture = textures[2];

        }
        else if (FiredType == SkillFiredType.SCORE_MULTI_UP)
        {
            skillEffectSprite.mainTexture = textures[3];
        }
        else if (FiredType == SkillFiredType.SCORE_COUNT_UP)
        {
            skillEffectSprite.mainTexture = textures[3];
        }
        // Alpha is reset because the final tween of a previous use fades the pooled object out.
        skillEffectSprite.alpha = 1f;


       //  -------------lable  number       ----------------



        UILabel   number = skillEffectObj.transform.GetChild(0).GetComponent<UILabel>();

        // Child 0 is the "+N" label and child 1 the "xN" label. The prefab needs both children in
        // that order.
        UILabel   number_type_multi = skillEffectObj.transform.GetChild(1).GetComponent<UILabel>();

        if (FiredType == SkillFiredType.SCORE_MULTI_UP)
        {

            // Whole values drop the decimal part: 2.0 shows "x2", while 1.5 shows "x1.5". The else
            // branch formats "+N" the same way.
            if (FiredCount == (int)FiredCount)
            {
                number_type_multi.text = "x"+(int)FiredCount;
            }
            else
            {
                number_type_multi.text = "x" + FiredCount;
            }
        }
        else
        {
            if (FiredCount == (int)FiredCount)
            {
                number.text = "+"+(int)FiredCount;
            }
            else
            {
                number.text = "+" + FiredCount;
            }

          


        }
        // Also decides which of the two labels is visible.
        SetLableColor(number, number_type_multi, FiredType);
        




        //----------------------ani------------


        HOTween.To(skillEffectObj.GetComponent<UITexture>(), 1.2f, new TweenParms().Prop("alpha", 1));
        // Grows from the 0.5 set above to 1.2 over 0.6 seconds. The position tween below starts
        // the chain at the same moment.
        HOTween.To(skillEffectObj.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)));
        // A 0.1-second nudge of one unit upward. Its callback then starts the 80-unit rise, so the
        // full popup lasts about 0.9 seconds.
        HOTween.To(skillEffectObj.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(skillEffectObj.transform.localPosition.x, skillEffectObj.transform.localPosition.y+1f, skillEffectObj.transform.localPosition.z)).OnComplete(SkillExpComplet ,skillEffectObj));
     

    }

    public void PlaySkillExpUpEffect(Notification notif)
    {
    }
   


    /// <summary>
    /// Shows the "+N" label and hides the "xN" label, except for SCORE_MULTI_UP, which shows the
    /// "xN" label in white. Types not listed here keep the label's previous colours.
    /// </summary>
    public void SetLableColor(UILabel lable, UILabel lable1,SkillFiredType type)
    {
        lable.gameObject.SetActive(true);
        lable1.gameObject.SetActive(false);
        if (type == SkillFiredType.SCORE_KPI_UP)
        {
            lable.color = new Color(189f / 255f, 1f, 10f / 255f);
            lable.effectColor = new Color(59 / 255f, 133 / 255f, 0);
        }
        else if (type == SkillFiredType.COIN_UP)
        {
            lable.color = new Color(255f / 255f, 243 / 255f, 56f / 255f);
            lable.effectColor = new Color(152 / 255f, 61 / 255f, 0);
        }
        else if (type == SkillFiredType.FLY_ENERGY_UP)
        {
            lable.color = new Color(201f / 255f, 109f / 255f, 255 / 255f);
            lable.effectColor = new Color(71 / 255f, 0, 156f / 255f);
        }
        else if (type == SkillFiredType.SCORE_MULTI_UP)
        {
            lable.gameObject.SetActive(false);
            lable1.gameObject.SetActive(true);
            lable1.color = new Color(1, 1, 1);
            lable1.effectColor = new Color(161 / 255f, 126 / 255f, 163 / 255f);

        }
        else if (type == SkillFiredType.SCORE_COUNT_UP)
        {
            lable.color = new Color(60f / 255, 253 / 255f, 1f);
            lable.effectColor = new Color(0, 88 / 255f, 187 / 255f);
        }
    
    }



    /// <summary>
    /// Takes the object from the tween event's first parameter and scales it back to 1 over 0.3
    /// seconds.
    /// </summary>
    void Enlarge(TweenEvent go)
    {

        
        GameObject obj =go.parms[0] as GameObject;
        HOTween.To(obj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
    }




    /// <summary>
    /// Second step of the popup chain: rises 80 units over 0.6 seconds, then hands the same object
    /// to DexstoryInFinal.
    /// </summary>
    void SkillExpComplet(TweenEvent go)
    {
        GameObject obj = go.parms[0] as GameObject;
        HOTween.To(obj.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 80f, obj.transform.localPosition.z)).OnComplete(DexstoryInFinal ,obj));
     }


    void DexstoryInFinal(TweenEvent go)
    {

        GameObject obj = go.parms[0] as GameObject;

        // Third step: over 0.2 seconds it sets alpha to 0 and scale to 0.7 at the current
        // position, then hands off to DestoryComplete.
        HOTween.To(obj.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y , obj.transform.localPosition.z)).Prop("alpha",0).Prop("localScale", new Vector3(.7f, .7f, .7f)).OnComplete(DestoryComplete, obj));
    }

    void DestoryComplete(TweenEvent go)
    {
        GameObject obj = go.parms[0] as GameObject;

        // Last step of the chain: the popup goes back to the pool, and DoSkillFiredEffect resets
        // its texture, alpha, labels and scale on the next use.
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
    }
}
