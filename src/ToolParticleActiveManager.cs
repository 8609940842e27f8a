/*
 * Takes particle effects from ObjectPool, parents them under fixed child paths of the player or of
 * the PlayingUI object, and returns them to the pool after a delay or on a matching Recycle call.
 * Four buff effects share one slot by priority: enlarge, then shield, then magnet, then double
 * coin. SetParticleSequnece returns the lower effects when a higher one shows, and
 * ResetCurrnetParticle re-creates the highest buff effect whose duration is still running. Both
 * read activeSelf as whether an effect is showing, which is why Start fills those four fields with
 * an inactive placeholder. The pause and play handlers freeze and resume the accelerator effect
 * together with SpeedManager.nothing.
 */
using UnityEngine;

public class ToolParticleActiveManager : MonoBehaviour {

    public GameObject shieldParticle;
    public GameObject rushParticle;
    public GameObject rushLineParticle;
    public GameObject magnetParticle;
    public GameObject enlargeParticle;
    public GameObject doubleCoinParticle;

    /// <summary>
    /// Found by name in Start, which overwrites any value set on the component.
    /// </summary>
    public GameObject playingUI;

    /// <summary>
    /// Each effect field holds the last object taken from the pool, so a Recycle call returns that
    /// one.
    /// </summary>
    public GameObject touchSideObsticeleParicle;
    public GameObject acceleratorParticle;
    public GameObject getToolParticle;
    public GameObject startRushLine;

    // null object for placeholder
    public GameObject nullObj;

    public GameObject rebirthButtonParticle;

    
    // Use this for initialization
    void Start()
    {
        // Cached once; the UI-parented effects hang under fixed child indices of this object.
        playingUI = GameObject.Find("PlayingUI").gameObject;
        // The placeholder keeps the buff fields non-null and inactive, so SetParticleSequnece and
        // ResetCurrnetParticle can test activeSelf before any buff effect exists.
        nullObj = new GameObject();
        // set to false to hide it initially
        nullObj.gameObject.SetActive(false);
        shieldParticle = nullObj;
        magnetParticle = nullObj;
        enlargeParticle = nullObj;
        doubleCoinParticle = nullObj;

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.PAUSE_PARTICEL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.PLAY_PARTICEL);               
    }

    public void CreateGetFlyEnergyParticle()
    {
        // A short one-shot feedback effect, placed 0.75 above the player child that effects attach
        // to and returned after 1s. The water and diamond versions below differ only in the pool
        // path.
        getToolParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/feixingnengliangfankui");
        getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        getToolParticle.transform.localScale = Vector3.one;
        getToolParticle.transform.localPosition = new Vector3(0,0.75f,0);
        getToolParticle.transform.localRotation = Quaternion.identity;

        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle, 1f);
    }

    public void CreateEatWaterParticle()
    {
        getToolParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shuidishiqu");
        getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        getToolParticle.transform.localScale = Vector3.one;
        getToolParticle.transform.localPosition = new Vector3(0, 0.75f, 0);
        getToolParticle.transform.localRotation = Quaternion.identity;

        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle, 1f);
    }

    public void CreateEatDiamondParticle()
    {
        getToolParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/zuanshishiqu");
        getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        getToolParticle.transform.localScale = Vector3.one;
        getToolParticle.transform.localPosition = new Vector3(0, 0.75f, 0);
        getToolParticle.transform.localRotation = Quaternion.identity;

        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle, 1f);
    }

    public void CreateGetToolParticle()
    {
        // Same pattern, but placed at the anchor's origin and returned after 0.5s.
        getToolParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chidaoju");
        getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        getToolParticle.transform.localScale = Vector3.one;
        getToolParticle.transform.localPosition = Vector3.zero;
        getToolParticle.transform.localRotation = Quaternion.identity;

        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle, 0.5f);
    }    

    public void CreateTouchSideObsticeleParicle()
    {
        touchSideObsticeleParicle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/pengzhuang");
        touchSideObsticeleParicle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        touchSideObsticeleParicle.transform.localScale = Vector3.one;
        touchSideObsticeleParicle.transform.localPosition = Vector3.zero;
        touchSideObsticeleParicle.transform.localRotation = Quaternion.identity;
        // Besides showing the effect, each wall touch adds 1 to the task KPI for
        // TARGET_TYPE_AGAINST_WALL.
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_AGAINST_WALL, 1);  

        // Returned after 0.2s, unless RecycleTouchSideObsticeleParicle returns it sooner.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(touchSideObsticeleParicle,0.2f);
    }

    public void RecycleTouchSideObsticeleParicle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(touchSideObsticeleParicle);
    }

    public void CreateRebirthButtonParticle()
    {
        rebirthButtonParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/mianfeifuhuo");
        // Anchored deep in the PlayingUI hierarchy at a fixed child path.
        rebirthButtonParticle.transform.parent = playingUI.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(1);
        rebirthButtonParticle.transform.localScale = Vector3.one;
        rebirthButtonParticle.transform.localPosition = new Vector3(0, -94f, 5000);
        rebirthButtonParticle.transform.localRotation = Quaternion.identity;
        // Returned after 8s, unless RecycleRebirthButtonParticle returns it first.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(rebirthButtonParticle, 8);
    }

    public void RecycleRebirthButtonParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(rebirthButtonParticle);
    }

    /// <summary>
    /// The Create methods share one pattern: take an object from the pool, parent it under the
    /// player's anchor child, then set scale to one and position and rotation to identity.
    /// </summary>
    public void CreateShieldParticle()
    {
        shieldParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun");
        shieldParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        shieldParticle.transform.localScale = Vector3.one;
        shieldParticle.transform.localPosition = Vector3.zero;
        shieldParticle.transform.localRotation = Quaternion.identity; 
        
        // A new shield hides any magnet and double coin effects, and is itself hidden if enlarge
        // is showing.
        SetParticleSequnece();
    }

    public void RecycleShieldParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(shieldParticle);
        // Swaps the shield for a one-shot break effect that is returned after 2s, then lets
        // ResetCurrnetParticle bring back the next buff effect that is still running.
        GameObject hudunPengzhaungXiaoshi = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun_pengzhuangxiaoshi");
        hudunPengzhaungXiaoshi.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        hudunPengzhaungXiaoshi.transform.localPosition = Vector3.zero;
        hudunPengzhaungXiaoshi.transform.localRotation = Quaternion.identity;
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(hudunPengzhaungXiaoshi, 2);
        
        ResetCurrnetParticle();
    }

    public void CreateRushParticle()
    {
        // The rush effect sits on the player's anchor child like the buff effects, but it is not
        // part of their priority.
        rushParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/congci");
        rushParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        rushParticle.transform.localScale = Vector3.one;
        rushParticle.transform.localPosition = Vector3.zero;
        rushParticle.transform.localRotation = Quaternion.identity;

        // Also places a screen-space line effect under PlayingUI; RecycleRushParticle returns
        // both.
        startRushLine = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jizhongxian");
        ParticleHelper.ResetAllParticles(startRushLine);
        startRushLine.transform.parent = playingUI.transform.GetChild(0).GetChild(0).transform;
        startRushLine.transform.localScale = Vector3.one;
        startRushLine.transform.localPosition = new Vector3(0,50,0);
        startRushLine.transform.localRotation = Quaternion.identity; 
    }
    public void RecycleRushParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(rushParticle);
        ObjectPool.DefaultObjectPool.returnObjectToPool(startRushLine);
    }

    public void CreatAcceleratorParticle()
    {
        // If an accelerator effect is still attached under the player's fifth child, the previous
        // one is returned before a new one is taken.
        for (int i = 0; i < Player.sharedPlayer().transform.GetChild(4).childCount; i++)
        {
            if (Player.sharedPlayer().transform.GetChild(4).GetChild(i).gameObject.name == "particles/Xiaocongci")
                RecycleAcceleratorParticle();
        }
        acceleratorParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/Xiaocongci");
        ParticleHelper.ResetAllParticles(acceleratorParticle);
        acceleratorParticle.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        acceleratorParticle.transform.localScale = Vector3.one;        
        acceleratorParticle.transform.localPosition = Vector3.zero;
        acceleratorParticle.transform.localRotation = Quaternion.identity;

        SetParticleSequnece();
        
        // A second line effect under PlayingUI goes with the boost and is returned together with
        // it.
        rushLineParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jizhongxian");
        ParticleHelper.ResetAllParticles(rushLineParticle);
        rushLineParticle.transform.parent = playingUI.transform.GetChild(0).GetChild(0).transform;
        rushLineParticle.transform.localScale = Vector3.one;
        rushLineParticle.transform.localPosition = new Vector3(0, 50, 0);
        rushLineParticle.transform.localRotation = Quaternion.identity; 
    }
    public void RecycleAcceleratorParticle()
    {
        Debug.LogError("return acc particle");
        // Returns both accelerator effects together; SpeedManager also reaches this through its
        // tween's completion callback.
        ObjectPool.DefaultObjectPool.returnObjectToPool(acceleratorParticle);
        ObjectPool.DefaultObjectPool.returnObjectToPool(rushLineParticle);
    }

    public void CreateEnlargeParticle()
    {
        // Enlarge has the top priority, so creating it hides any other buff effect.
        enlargeParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/juesebianda");
        ParticleHelper.ResetAllParticles(enlargeParticle);
        enlargeParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        enlargeParticle.transform.localScale = Vector3.one;
        enlargeParticle.transform.localPosition = Vector3.zero;
        enlargeParticle.transform.localRotation = Quaternion.identity;

        SetParticleSequnece();
    }
    /// <summary>
    /// Once enlarge goes away, a shield, magnet or double coin buff that is still running can show
    /// its effect again.
    /// </summary>
    public void RecycleEnlargeParticle()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(enlargeParticle);
        ResetCurrnetParticle();
    }

    public void CreateDoubleCoinParticle()
    {
        doubleCoinParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shuangbeijinbi");
        ParticleHelper.ResetAllParticles(doubleCoinParticle);
        doubleCoinParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        doubleCoinParticle.transform.localScale = Vector3.one;
        doubleCoinParticle.transform.localPosition = Vector3.zero;
        doubleCoinParticle.transform.localRotation = Quaternion.identity;

        SetParticleSequnece();
    }
    public void RecycleDoubleCoinParticle()
    {
        // Returns only the double coin effect; no other buff effect is brought back here.
        ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
    }    

    public void CreateMagnetParticle()
    {
        magnetParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/citie");
        ParticleHelper.ResetAllParticles(magnetParticle);
        magnetParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        magnetParticle.transform.localScale = Vector3.one;
        magnetParticle.transform.localPosition = Vector3.zero;
        magnetParticle.transform.localRotation = Quaternion.identity;

        SetParticleSequnece();
    }
    public void RecycleMagnetParticle()
    {
        // After the magnet effect is returned, ResetCurrnetParticle shows the next buff that is
        // still running.
        ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
        ResetCurrnetParticle();
    }
    /// <summary>
    /// Applies the priority in three steps, and each step returns the lower effects as a group,
    /// even those not showing. Example: with enlarge and magnet showing, the first step returns
    /// shield, magnet and double coin. With shield and double coin showing, the second step returns
    /// magnet and double coin.
    /// </summary>
    public void SetParticleSequnece()
    {
        if (enlargeParticle.activeSelf)
        {
            if (shieldParticle.activeSelf || magnetParticle.activeSelf || doubleCoinParticle.activeSelf)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(shieldParticle);
                ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
                ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
            }
        }

        if (shieldParticle.activeSelf)
        {
            if (magnetParticle.activeSelf || doubleCoinParticle.activeSelf)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
                ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
            }
        }

        if (magnetParticle.activeSelf && doubleCoinParticle.activeSelf)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
        }
        
    }

    /// <summary>
    /// Durations come from the Shield, MagnetManager and DoubleCoinManager components on this
    /// object, and a positive value means the buff is still running. At most one effect is created,
    /// following the same priority. Example: after the shield ends with shield duration 0 and
    /// magnet duration 3, and enlarge is not showing, the magnet effect is created.
    /// </summary>
    public void ResetCurrnetParticle()
    {
        float shieldDuration = transform.GetComponent<Shield>().GetDuration();        
        float magnetDuration = transform.GetComponent<MagnetManager>().GetDuration();
        float doubleCoinDuration = transform.GetComponent<DoubleCoinManager>().GetDuration();        

        // Shield is tried first, and a shield effect already showing blocks the lower branches.
        if (!shieldParticle.activeSelf && shieldDuration > 0 && !enlargeParticle.activeSelf)
        {
            CreateShieldParticle();
            return; 
        }
        
        if (!magnetParticle.activeSelf && magnetDuration > 0 && !enlargeParticle.activeSelf && !shieldParticle.activeSelf)
        {
            CreateMagnetParticle();
            return; 
        }
        
        // Double coin shows only when none of the three higher effects is showing.
        if (!doubleCoinParticle.activeSelf && doubleCoinDuration > 0 && !enlargeParticle.activeSelf && !shieldParticle.activeSelf && !magnetParticle.activeSelf)
        {
            CreateDoubleCoinParticle();
            return; 
        }
        
    }

    /// <summary>
    /// Pauses every ParticleSystem under the accelerator effect, and also the tween whose
    /// completion recycles it, so the effect is not returned mid-pause.
    /// </summary>
    void PauseParticle()
    {        
        //致死冲刺模式下的粒子去掉了不会主动消停，有赞赏在暂停时暂停掉
        if (acceleratorParticle != null)
        {            
            ParticleSystem[] accelerationSystems = acceleratorParticle.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < accelerationSystems.Length; i++)
            {
                Debug.LogError("comehere");
                accelerationSystems[i].Pause();
            }
            SpeedManager.nothing.Pause();
            Debug.LogError("STOP TX");
        }        
    }

    /// <summary>
    /// Resumes what PauseParticle stopped.
    /// </summary>
    void PlayParticle()
    {
        if (acceleratorParticle != null)
        {
            ParticleSystem[] accelerationSystems = acceleratorParticle.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < accelerationSystems.Length; i++)
            {
                Debug.LogError("comehere1");
                accelerationSystems[i].Play();
            }
            SpeedManager.nothing.Play();
            Debug.LogError("PLAY TX");
        }
    }

    
}
