/*
 * Drives a pet detail panel in Unity. It reads the displayed (default) pet and the equipped (used)
 * pet from the pet data service, then writes labels, sprites, button visibility and a 3D model
 * preview into fixed child indices of this object. Player actions come in through the public
 * methods: upgrading, buying a locked or unlockable pet, equipping, and opening the event shop.
 * Each action deducts currency through the user info service, changes pet data, posts
 * notifications for other UI, and plays timed particle effects. The whole layout depends on the
 * prefab's child order, so reordering children changes which widget each index reaches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetPageInfo : MonoBehaviour
{
    /// <summary>
    /// Equip and equipped positions are paired: one pair for a pet at its top level, one for all
    /// other pets. RefreshPetInformation picks a pair on every call. The max-level pair sits
    /// further right: equip moves from x -275.38 to -195.53 (about +80), and equipped moves from
    /// -195.53 to -111.38 (about +84).
    /// </summary>
    private Vector3 maxLevelEquipButton = new Vector3(-195.5304f, -370.77f, -100f);
    private Vector3 commonEquipButton = new Vector3(-275.3814f, -370.77f, -100f);

    private Vector3 maxLevelEquiped = new Vector3(-111.3788f, -352.6021f, 0f);
    private Vector3 commonEquiped = new Vector3(-195.5304f, -352.6021f, 0f);
    /// <summary>
    /// Runs after Awake. It adds the observers for the diamond-payment success and failure
    /// notifications, alongside the refresh observer that Awake already added.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_UPGRADE_DIAMINDE_PAY_SUCCESS);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_UPGRADE_DIAMINDE_PAY_FAIL);
    }

    /// <summary>
    /// Fills the container at child 14 with two particle objects. Each is added only if no direct
    /// child has that name yet, so a prefab that already holds them, or a second pass, does not
    /// create duplicates. Each spawned object is renamed to the searched name so that later lookups
    /// match it.
    /// </summary>
    void Awake()
    {
        if (transform.GetChild(14).FindChild("buyPetIconContioner") == null)
        {
            GameObject buyPetIconContioner = (GameObject)GameObject.Instantiate(Resources.Load("particles/buyPetIconContioner"));
            buyPetIconContioner.name = "buyPetIconContioner";
            buyPetIconContioner.transform.parent = transform.GetChild(14).transform;
            buyPetIconContioner.transform.localScale = Vector3.one;
            // The container is parented first and then scaled and positioned, so these values are
            // local to child 14.
            buyPetIconContioner.transform.localPosition = new Vector3(-62, 22, 0);
        }

        if (transform.GetChild(14).FindChild("chongwutubiaolizi") == null)
        {
            GameObject chongwutubiaolizi = (GameObject)GameObject.Instantiate(Resources.Load("particles/chongwutubiaolizi"));
            chongwutubiaolizi.name = "chongwutubiaolizi";
            chongwutubiaolizi.transform.parent = transform.GetChild(14).transform;
            chongwutubiaolizi.transform.localScale = Vector3.one;
            chongwutubiaolizi.transform.localPosition = Vector3.zero;
        }

        // The refresh observer is registered here in Awake, before Start, so it is in place even
        // if a refresh notification is posted before the first frame.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_REFRESH_INFO);
    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
        }
    }

    /// <summary>
    /// Shows a two-second particle effect under child 0, the multiplier area, and then destroys it.
    /// It is started by both upgrade success paths.
    /// </summary>
    IEnumerator OpenTexiao()
    {
        GameObject texiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
        texiao.transform.parent = transform.GetChild(0).transform;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = new Vector3(0f, -34.39327f, -370f);
        yield return new WaitForSeconds(2f);
        GameObject.Destroy(texiao);
    }

    /// <summary>
    /// Rebuilds the whole panel from the default pet. It is public, and UsePet and UsePetNoFx call
    /// it directly after changing which pet is equipped. The order matters: visibility is first set
    /// by ownership and lock state, and then the top-level check below may override the power,
    /// upgrade and maxLevel widgets and reposition the equip buttons.
    /// </summary>
    public void RefreshPetInformation()
    {
        Pet currentPet = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        Pet usedPet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        // The current multiplier is written with one decimal. For example, a multiplier of 1.5
        // shows "1.5", and 2 shows "2.0".
        float i = ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(currentPet.quality, currentPet.level);
        // 更新右侧详细信息
        transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = i.ToString("f1");
        string petName = currentPet.name;

        transform.GetChild(1).GetComponent<UILabel>().text = petName;

        // Shows the level against the top level for the pet's quality. For example, level 3 with a
        // top level of 10 shows "3/10".
        transform.GetChild(2).GetComponent<UILabel>().text = currentPet.level + "/" + ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(currentPet.quality);
        transform.GetChild(3).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetSkillService().GetNowPetSkillsDes(currentPet.id);
        transform.GetChild(3).GetChild(0).gameObject.SetActive(false);


        // Maps quality to a letter used in two sprite names: R becomes C, SR becomes B, SSR
        // becomes A, and SSSR becomes S. For any other quality the letter stays null and an error
        // is logged. String concatenation treats null as empty, so the sprite name becomes just
        // "chongwutujian_".
        string he = null;
        if (currentPet.quality == PetQuality.R)
        {
            he = "C";

        }
        else if (currentPet.quality == PetQuality.SR)
        {
            he = "B";
        }
        else if (currentPet.quality == PetQuality.SSR)
        {
            he = "A";
        }
        else if (currentPet.quality == PetQuality.SSSR)
        {
            he = "S";
        }
        else
        {
            Debug.LogError(currentPet.quality + " Out of range");

        }
        transform.GetChild(4).GetComponent<UISprite>().spriteName = "chongwutujian_" + he;

        GameObject power = transform.GetChild(7).gameObject;
        GameObject upgrade = transform.GetChild(8).gameObject;
        GameObject equip = transform.GetChild(9).gameObject;
        GameObject equipped = transform.GetChild(10).gameObject;

        GameObject maxLevel = transform.GetChild(12).gameObject;

        GameObject lockerButton = transform.GetChild(15).gameObject;
        GameObject lockerPrice = transform.GetChild(16).gameObject;
        GameObject unlockByCoinOrDiamond = transform.GetChild(17).gameObject;
        GameObject lockerByCoinOrDiamond = transform.GetChild(18).gameObject;
        GameObject lockerByTail = transform.GetChild(19).gameObject;
        GameObject lockWhenLevelTen = transform.GetChild(20).gameObject;

        power.SetActive(true);
        upgrade.SetActive(true);
        maxLevel.SetActive(false);
        // These price labels are filled for every pet, even owned ones whose widgets are hidden
        // just below. This keeps the labels current if the widgets are later shown.
        lockerButton.transform.GetChild(3).GetComponent<UILabel>().text = currentPet.onLockLevel + "关";
        lockerPrice.transform.GetChild(0).GetComponent<UILabel>().text = currentPet.lockPrice.ToString();
        unlockByCoinOrDiamond.transform.GetChild(0).GetComponent<UILabel>().text = currentPet.onLockPrice.ToString();
        // An unlock price type of "t008" is treated as coins, and any other value is shown with
        // the diamond icon. BuyOnLockPet applies the same "t008" test, but accepts only "t009" as
        // diamonds.
        if (currentPet.onLockPriceType.Equals("t008"))
        {
            unlockByCoinOrDiamond.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconCoin";
        }
        else
        {
            unlockByCoinOrDiamond.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
        }

        if (currentPet.onLockPriceType.Equals("t008"))
        {
            lockerByCoinOrDiamond.transform.GetChild(3).GetComponent<UISprite>().spriteName = "coinBIG";
        }
        else
        {
            lockerByCoinOrDiamond.transform.GetChild(3).GetComponent<UISprite>().spriteName = "IconDiamond";
        }
        lockerByCoinOrDiamond.transform.GetChild(2).GetComponent<UILabel>().text = currentPet.onLockPrice.ToString();


        // Exactly one of three states decides the buttons. An owned pet gets equip or equipped. An
        // unowned locked pet gets the lock button, its lock price and the coin-or-diamond lock
        // panel. An unowned unlocked pet gets the unlock-by-currency panel.
        if (currentPet.owned)
        {
            // The equipped badge shows only when this pet is the used pet. A null used pet means
            // nothing is equipped, so the equip button is offered.
            if (usedPet != null && currentPet.id == usedPet.id)
            {
                equip.SetActive(false);
                equipped.SetActive(true);
            }
            else
            {
                equip.SetActive(true);
                equipped.SetActive(false);
            }

            upgrade.SetActive(true);

            lockerButton.SetActive(false);
            unlockByCoinOrDiamond.SetActive(false);
            lockerPrice.SetActive(false);
            lockerButton.SetActive(false);
            power.SetActive(true);
            lockerByCoinOrDiamond.SetActive(false);
            lockerByTail.SetActive(false);
            lockWhenLevelTen.SetActive(false);
        }
        else
        {
            power.SetActive(false);
            lockerByTail.SetActive(false);
            lockWhenLevelTen.SetActive(false);
            if (currentPet.isLock)
            {
                equip.SetActive(false);
                upgrade.SetActive(false);
                equipped.SetActive(false);
                lockerButton.SetActive(true);
                unlockByCoinOrDiamond.SetActive(false);
                lockerPrice.SetActive(true);
                lockerByCoinOrDiamond.SetActive(true);
            }
            else
            {
                lockerButton.gameObject.SetActive(false);
                upgrade.SetActive(false);
                equip.SetActive(false);
                equipped.SetActive(false);
                lockerButton.SetActive(false);
                unlockByCoinOrDiamond.SetActive(true);
                lockerPrice.SetActive(false);
                lockerByCoinOrDiamond.SetActive(false);


                // Pet id 16 swaps the currency unlock panel for the two tail and level panels.
                if (currentPet.id == 16)
                {
                    unlockByCoinOrDiamond.SetActive(false);
                    lockerByTail.SetActive(true);
                    lockWhenLevelTen.SetActive(true);
                }
            }
        }
        // Runs for owned and unowned pets alike. At the top level it hides power and upgrade and
        // shows the maxLevel marker, overriding the states set above.
        int maxLevel2 = ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(currentPet.quality);
        if (currentPet.level == maxLevel2)
        {
            power.SetActive(false);
            upgrade.SetActive(false);
            maxLevel.SetActive(true);


            equip.transform.localPosition = maxLevelEquipButton;
            equipped.transform.localPosition = maxLevelEquiped;
        }
        else
        {
            equip.transform.localPosition = commonEquipButton;
            equipped.transform.localPosition = commonEquiped;
            // Previews the next level's multiplier in red. For example, if level 4 gives 2.0 and
            // level 5 gives 2.5, the label reads " x2.5".
            float j = ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(currentPet.quality, currentPet.level + 1);
            power.GetComponent<UILabel>().text = " x" + j.ToString("f1");
            power.GetComponent<UILabel>().color = Color.red;

            // The cost shown is the cost to go from the current level to the next. PetUpdate reads
            // the same pair, so the label matches what is charged.
            upgrade.transform.GetChild(0).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetGameDataService().GetCostOfUpgradePet(currentPet.quality, currentPet.level).ToString();
            string he1 = ServiceFactory.SharedFactory.GetGameDataService().GetCostTypeOfUpgradePet(currentPet.quality, currentPet.level);
            // Only "t008" (coin) and "t009" (diamond) set the icon. Any other type leaves the
            // sprite from the last refresh.
            if (he1 == "t008")
            {
                upgrade.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconCoin";
            }
            else if (he1 == "t009")
            {
                upgrade.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
            }
        }
        transform.GetChild(11).GetComponent<UILabel>().text = currentPet.desc;

        transform.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "chongwutujian_mutai_" + he;




        // 更新右侧单个
        int petId = -1;
        if (GeneralControler.lastSelectPetID != -1)
        {
            petId = ServiceFactory.SharedFactory.GetPetDataService().GetPet(GeneralControler.lastSelectPetID).id;
        }
        Debug.LogError("hahahaha");
        // Child 6 holds the model preview. Only the first child's name is compared with the pet
        // id. If it matches, the existing preview is kept, which avoids reloading the prefab and
        // model when the same pet is refreshed.
        if (transform.GetChild(6).childCount != 0)
        {
            Debug.LogError("1111111111");
            if (transform.GetChild(6).GetChild(0).gameObject.name == currentPet.id + "")
            {
                Debug.LogError("hehe");


            }
            else
            {
                Debug.LogError("2222222222");
                // Unity's Destroy is deferred to the end of the frame, so childCount and the
                // indices stay stable while this loop runs. The new preview is added alongside the
                // old children until they are removed.
                for (int b = 0; b < transform.GetChild(6).childCount; b++)
                {
                    Destroy(transform.GetChild(6).GetChild(b).gameObject);
                }


                // The front prefab is found by pet id and the model by the pet's model field.
                // Resources.Load returns null for a missing path, and Instantiate then fails, so
                // every pet id needs both resources.
                GameObject petCellPrefab = (GameObject)GameObject.Instantiate(Resources.Load("UI/Pet/PetFront" + currentPet.id));
                petCellPrefab.name = "" + currentPet.id;
                petCellPrefab.transform.parent = transform.GetChild(6);
                petCellPrefab.transform.localScale = Vector3.one;
                petCellPrefab.transform.localPosition = Vector3.zero;

                GameObject petModel = (GameObject)GameObject.Instantiate(Resources.Load("pets/" + currentPet.model));
                // The model is nested under the prefab's first child and reset to identity scale,
                // origin position and zero rotation before any per-pet adjustment.
                petModel.transform.parent = petCellPrefab.transform.GetChild(0);
                petModel.transform.localScale = Vector3.one;
                petModel.transform.localPosition = Vector3.zero;
                if (currentPet.id == 2 || currentPet.id == 3)
                {
                    petModel.transform.localPosition = new Vector3(0f, -0.1f, 0f);
                }
                petModel.transform.localEulerAngles = Vector3.zero;
                // Moves two objects four levels deep in the model to layer 8. This assumes every
                // model has that depth with at least two children there; otherwise GetChild
                // throws.
                petModel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 8;
                petModel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;


            }
        }
        else
        {
            Debug.LogError("0000000");
            // With no preview present, the prefab and model are built the same way as in the
            // replace branch.
            GameObject petCellPrefab = (GameObject)GameObject.Instantiate(Resources.Load("UI/Pet/PetFront" + currentPet.id));
            petCellPrefab.name = "" + currentPet.id;
            petCellPrefab.transform.parent = transform.GetChild(6);
            petCellPrefab.transform.localScale = Vector3.one;
            petCellPrefab.transform.localPosition = Vector3.zero;

            GameObject petModel = (GameObject)GameObject.Instantiate(Resources.Load("pets/" + currentPet.model));
            petModel.transform.parent = petCellPrefab.transform.GetChild(0);
            petModel.transform.localScale = Vector3.one;
            petModel.transform.localPosition = Vector3.zero;
            petModel.transform.localEulerAngles = Vector3.zero;
            petModel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 8;
            petModel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;
        }

    }

    /// <summary>
    /// Upgrades the default pet by one level. It does nothing if the pet is already at the top
    /// level for its quality. Cost type and amount are looked up for the current level.
    /// </summary>
    public void PetUpdate()
    {
        Pet currentPet = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        int a = ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(currentPet.quality);
        if (currentPet.level == a)
        {
            Debug.Log("满了满了");
            return;
        }
        string c = ServiceFactory.SharedFactory.GetGameDataService().GetCostTypeOfUpgradePet(currentPet.quality, currentPet.level);
        int b = ServiceFactory.SharedFactory.GetGameDataService().GetCostOfUpgradePet(currentPet.quality, currentPet.level);

        if (c == "t008")// 马币升级
        {
            int d = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();

            // When the player has enough coins, the coins are deducted and the coin display
            // refresh is posted before UpgradePet runs. The refresh-info notification then redraws
            // the panel, and the level-up and multiplier effects play. With too few coins, only
            // the shortage notification is posted and nothing changes.
            if (d >= b)
            {
                ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-b);

                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_CION, 1);
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_UPGRADE_ONE, 1);

                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
                ServiceFactory.SharedFactory.GetPetDataService().UpgradePet(currentPet.id);
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                // currentPet was fetched before UpgradePet, so whether this logged level is before
                // or after the upgrade depends on UpgradePet updating the same object.
                parameters.Add("PET_FLURRY_AGENT_UPGRADE_PET_ID", currentPet.id.ToString());
                parameters.Add("PET_FLURRY_AGENT_UPGRADE_PET_END_LEVEL", currentPet.level.ToString());
                FlurryAgent.logEvent("PET_FLURRY_AGENT_UPGRADE_PET", parameters);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_INFO);
                StartCoroutine(OpenLevelUpTexiao());
                UIAudioController.sharedUIAudio().petAndTailUpgradeAudio.Play();
                StartCoroutine(OpenTexiao());
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
            }
        }
        else if (c == "t009")// 钻石升级
        {
            int e = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
            // The diamond path only sets GaltaLorService.CostType and deducts diamonds here. The
            // level change, task KPIs, analytics and effects for a diamond upgrade are done in
            // PetUpgradeDiamondPaySuccess. CostType is set before the deduction so it is already
            // in place when AddDiamondCount runs.
            if (e >= b)
            {
                GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PET_UPGRADE;
                ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-b);
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
            }
        }

    }

    /// <summary>
    /// Spawns the level-up particle under this object's parent, centred there, and removes it after
    /// two seconds.
    /// </summary>
    IEnumerator OpenLevelUpTexiao()
    {
        GameObject texiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/paopaoshengji"));
        texiao.transform.parent = transform.parent;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(2f);
        Destroy(texiao);
    }

    /// <summary>
    /// Equips the default pet. The order matters. GetUsedPet is read before PetDataService.UsePet,
    /// so the bag cell of the previously equipped pet can be switched back to its unequipped look.
    /// The new pet's cell is then switched to equipped, and the data change follows. The final
    /// RefreshPetInformation call makes the panel show the equipped badge.
    /// </summary>
    public void UsePet()
    {
        UIAudioController.sharedUIAudio().toolUpgradeAudio.Play();
        // The static button freeze is set here and cleared one second later by
        // DestroyUsePetTeXiao.
        MyButton.isFreeze = true;

        Pet pre = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        if (pre != null)
        {
            // Assumes PetPageBag.IdToGameObject has a cell for the id. For a keyed collection, a
            // missing key throws here before any data has changed.
            GameObject target2 = PetPageBag.IdToGameObject[pre.id];

            target2.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            target2.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            target2.transform.GetChild(3).gameObject.SetActive(false);
        }



        Pet current = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        GameObject target = PetPageBag.IdToGameObject[current.id];

        target.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        target.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        target.transform.GetChild(3).gameObject.SetActive(true);

        ServiceFactory.SharedFactory.GetPetDataService().UsePet(current.id);
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("PET_FLURRY_AGENT_USE_PET_ID", current.id.ToString());
        FlurryAgent.logEvent("PET_FLURRY_AGENT_USE_PET", parameters);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_EQUIPMENT, 1);


        // The equip effect is parented to child 5. Only its first child is positioned, far forward
        // on z. The coroutine below destroys it after two seconds.
        GameObject texiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/zhuangbeichenggong_ziyang"));
        texiao.transform.parent = transform.GetChild(5);
        texiao.transform.localScale = Vector3.one;
        texiao.transform.GetChild(0).localPosition = new Vector3(140, -70, -3000);



        StartCoroutine(DestroyUsePetTeXiao(texiao));
        // The guide step runs only while the push-map normal task step is 0, guide 44 has not been
        // shown yet, and no guide is active (index -1). Marking it shown and setting the index
        // before posting the finger notification means the guide fires once.
        if (ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() == 0)
        {
            Debug.Log("<color=teal>----------------------------------------In43</color> ");
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(44) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(44);
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(44);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
        }
        ServiceFactory.SharedFactory.GetGuideService().RemoveRecycleList(24);


        RefreshPetInformation();
    }

    /// <summary>
    /// Two-stage timer: the button freeze is lifted at one second, and the effect is destroyed at
    /// two seconds.
    /// </summary>
    IEnumerator DestroyUsePetTeXiao(GameObject texiao)
    {
        yield return new WaitForSeconds(1f);
        MyButton.isFreeze = false;
        yield return new WaitForSeconds(1f);
        Destroy(texiao);
    }

    /// <summary>
    /// Completes a diamond-paid upgrade: it counts the diamond-use and pet-upgrade KPIs, refreshes
    /// the diamond display, upgrades the default pet, logs analytics, redraws via the refresh-info
    /// notification, and plays the same audio and effects as the coin path in PetUpdate.
    /// </summary>
    public void PetUpgradeDiamondPaySuccess()
    {

        Pet currentPet = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_UPGRADE_ONE, 1);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
        ServiceFactory.SharedFactory.GetPetDataService().UpgradePet(currentPet.id);
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("PET_FLURRY_AGENT_UPGRADE_PET_ID", currentPet.id.ToString());
        parameters.Add("PET_FLURRY_AGENT_UPGRADE_PET_END_LEVEL", currentPet.level.ToString());
        FlurryAgent.logEvent("PET_FLURRY_AGENT_UPGRADE_PET", parameters);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_INFO);
        StartCoroutine(OpenLevelUpTexiao());
        UIAudioController.sharedUIAudio().petAndTailUpgradeAudio.Play();
        StartCoroutine(OpenTexiao());

    }
    /// <summary>
    /// Shows a general popup with the payment failure text and changes no pet or currency data.
    /// </summary>
    public void PetUpgradeDiamondPayFail()
    {
        Hashtable reward = new Hashtable();
        reward.Add(ConmonPop.GENERAL_MESSAGE_KEY, "支付未成功，网络连接失败，请检查网络");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, reward);
    }



    /// <summary>
    /// Buys a locked pet for its lockPrice in diamonds. On success it plays the effect, freezes
    /// buttons, sets the diamond cost type before deducting, marks the pet owned, refreshes the
    /// bag, and equips the pet through UsePetNoFx. That call also redraws this panel.
    /// </summary>
    public void BuyLockPet()
    {
        Pet currentPet = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();

        if (diamondCount >= currentPet.lockPrice)
        {
            UIAudioController.sharedUIAudio().buySuccessAudio.Play();

            GameObject paopaogoumaichenggong = GameObject.Instantiate(Resources.Load("particles/paopaogoumaichenggong")) as GameObject;
            paopaogoumaichenggong.transform.parent = transform.GetChild(6);
            paopaogoumaichenggong.transform.localScale = Vector3.one;
            paopaogoumaichenggong.transform.localPosition = new Vector3(18, -155, -300);
            // The purchase effect is destroyed by Unity's delayed Destroy after two seconds, with
            // no coroutine needed.
            Destroy(paopaogoumaichenggong, 2f);

            MyButton.isFreeze = true;
            GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PET;
            ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-currentPet.lockPrice);
            ServiceFactory.SharedFactory.GetPetDataService().OwnPet(currentPet.id);

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_BAG);

            UsePetNoFx();
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
        }

        // Both currency displays are refreshed whether or not the purchase went through.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
    }

    /// <summary>
    /// Buys an unlockable pet at its onLockPrice. A "t008" type is paid in coins and a "t009" type
    /// in diamonds. Any other type posts only the two display refreshes at the end. The coin branch
    /// does not set the freeze itself, but UsePetNoFx sets it for both branches.
    /// </summary>
    public void BuyOnLockPet()
    {
        Pet currentPet = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        if (currentPet.onLockPriceType.Equals("t008"))
        {
            int userCion = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
            if (userCion >= currentPet.onLockPrice)
            {
                // Coins are deducted directly, with no cost-type tag. The diamond branch below
                // sets GaltaLorService.CostType before deducting.
                ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-currentPet.onLockPrice);

                UIAudioController.sharedUIAudio().buySuccessAudio.Play();

                GameObject paopaogoumaichenggong = GameObject.Instantiate(Resources.Load("particles/paopaogoumaichenggong")) as GameObject;
                paopaogoumaichenggong.transform.parent = transform.GetChild(6);
                paopaogoumaichenggong.transform.localScale = Vector3.one;
                paopaogoumaichenggong.transform.localPosition = new Vector3(18, -155, -300);
                Destroy(paopaogoumaichenggong, 2f);


                ServiceFactory.SharedFactory.GetPetDataService().OwnPet(currentPet.id);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_BAG);
                UsePetNoFx();
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
            }
        }
        else if (currentPet.onLockPriceType.Equals("t009"))
        {
            int currentDiamond = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
            if (currentDiamond >= currentPet.onLockPrice)
            {
                UIAudioController.sharedUIAudio().buySuccessAudio.Play();

                GameObject paopaogoumaichenggong = GameObject.Instantiate(Resources.Load("particles/paopaogoumaichenggong")) as GameObject;
                paopaogoumaichenggong.transform.parent = transform.GetChild(6);
                paopaogoumaichenggong.transform.localScale = Vector3.one;
                paopaogoumaichenggong.transform.localPosition = new Vector3(18, -155, -300);
                Destroy(paopaogoumaichenggong, 2f);


                MyButton.isFreeze = true;
                GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PET;
                ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-currentPet.onLockPrice);
                ServiceFactory.SharedFactory.GetPetDataService().OwnPet(currentPet.id);

                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_BAG);
                UsePetNoFx();
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
            }
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
    }

    /// <summary>
    /// Posts a navigation notification whose table names the event market step, then logs that the
    /// event market page was opened.
    /// </summary>
    public void GoToEventShop()
    {
        Hashtable h = new Hashtable();
        h.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, h);
        FlurryAgent.logEvent("EVENT_FLURRY_AGENT_OPEN_EVENT_MARKET_PAGE");
    }

    /// <summary>
    /// Equips the default pet like UsePet, with the same order: read the previous pet, update both
    /// bag cells, then call UsePet on the data service. The difference is that no equip particle is
    /// spawned. It is used after a purchase, where the purchase effect already plays.
    /// </summary>
    public void UsePetNoFx()
    {
        UIAudioController.sharedUIAudio().toolUpgradeAudio.Play();
        MyButton.isFreeze = true;

        Pet pre = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        if (pre != null)
        {
            GameObject target2 = PetPageBag.IdToGameObject[pre.id];

            target2.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            target2.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            target2.transform.GetChild(3).gameObject.SetActive(false);
        }



        Pet current = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();
        GameObject target = PetPageBag.IdToGameObject[current.id];

        target.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        target.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        target.transform.GetChild(3).gameObject.SetActive(true);

        ServiceFactory.SharedFactory.GetPetDataService().UsePet(current.id);
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("PET_FLURRY_AGENT_USE_PET_ID", current.id.ToString());
        FlurryAgent.logEvent("PET_FLURRY_AGENT_USE_PET", parameters);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_EQUIPMENT, 1);


        // The coroutine still runs for its one-second unfreeze of MyButton.isFreeze. The texiao
        // passed to it is null because nothing is spawned here.
        GameObject texiao = null;



        StartCoroutine(DestroyUsePetTeXiao(texiao));
        if (ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() == 0)
        {
            Debug.Log("<color=teal>----------------------------------------In43</color> ");
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(44) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(44);
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(44);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
        }
        // Runs on every equip, outside the guide condition above.
        ServiceFactory.SharedFactory.GetGuideService().RemoveRecycleList(24);


        // Redraws the panel after the data change, so a freshly bought pet now shows as owned and
        // equipped.
        RefreshPetInformation();
    }
}
