/*
 * Pooled pickup that previews the next team member and switches to that member when the player
 * hits it. Reset runs on pool reuse: it swaps in a fresh avatar model for the next member, turns
 * off that model's in-game behaviours, and shows or hides the pickup by game mode and lineup size.
 * OnTriggerEnter returns the avatar to the pool, replays the UI effects, switches the member and
 * calls OnJieLi on the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MemberSwitcher : PoolObjectBehavior
{
    private GameObject container;
    private GameObject avatar;
    private GameObject guangshuContainer;
    private GameObject avatarContainer;

    // Use this for initialization
    void Awake()
    {
        // Caches the hierarchy Reset depends on: container is child 0, guangshuContainer is its
        // child 0, and the avatar slot is its child 1.
        container = transform.GetChild(0).gameObject;
        guangshuContainer = transform.GetChild(0).GetChild(0).gameObject;
        avatarContainer = container.transform.GetChild(1).gameObject;
    }

    void Start()
    {
    }

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        string nextMemberModel = Player.sharedPlayer().GetComponent<SelectCharacter>().GetNextMemberModel();
        // A previous avatar under the slot is returned to the pool before a new one is taken, so
        // models do not pile up in the slot.
        if (avatarContainer.transform.childCount > 0)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(avatar);
        }
        avatar = ObjectPool.DefaultObjectPool.GetObjectFromPool(nextMemberModel, null, null);
        avatar.transform.parent = avatarContainer.transform;
        avatar.transform.localPosition = Vector3.zero;
        avatar.transform.localRotation = Quaternion.identity;
        avatar.transform.localScale = Vector3.one;
        // The preview model has its shadow, lane-change blink and lane animation disabled and its
        // third child hidden.
        avatar.transform.GetChild(0).GetComponent<ShadowController>().enabled = false;
        SwitchLaneParticleTurner bianImgJianJInst
            = avatar.transform.GetChild(1).GetChild(0).GetComponent<SwitchLaneParticleTurner>();
        bianImgJianJInst.EndBlink();
        bianImgJianJInst.enabled = false;
        avatar.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SwitchLaneAnimation>().enabled = false;
        avatar.transform.GetChild(2).gameObject.SetActive(false);
        guangshuContainer.SetActive(true);
        container.SetActive(true);
        transform.GetComponent<BoxCollider>().enabled = true;
        // In challenge mode the model is hidden but the collider stays on, and OnTriggerEnter then
        // returns early.
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            container.SetActive(false);
        }
        // With a lineup of one or fewer, the pickup is hidden and its collider disabled, so it
        // cannot be triggered.
        if (ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp().Length <= 1)
        {
            container.SetActive(false);
            transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void Update()
    {

    }

    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().isSuccessMode)
        {
            // Player collide with this
            if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)//明星赛不能切换评审
            {
                return;
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(avatar);
            GameObject guizi_container = GameObject.Find("paishoujieli_container");
            // Deactivating then reactivating each effect child replays whatever runs on
            // activation.
            guizi_container.transform.GetChild(0).gameObject.SetActive(false);
            guizi_container.transform.GetChild(0).gameObject.SetActive(true);
            GameObject baozha_container = GameObject.Find("paishoubomb_controller");
            baozha_container.transform.GetChild(0).gameObject.SetActive(false);
            baozha_container.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("beishu_ui").GetComponent<Animation>().Play();
            Player.sharedPlayer().GetComponent<SelectCharacter>().SwitchToNextMember();
            if (baozha_container == null)
            {
                baozha_container = GameObject.Find("paishoubomb_controller");
            }
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_JIELI, 1);
            // Shows the multiplier plus 0.5 with one decimal, so 1.5 gives "x2.0" and a zero
            // multiplier shows "x0.5".
            if (Player.sharedPlayer().SkillScoreMultiplier != 0)
            {
                ((UILabel)baozha_container.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.transform.GetComponent(typeof(UILabel))).text = "x" + ((Player.sharedPlayer().SkillScoreMultiplier + 0.5f).ToString("f1"));
            }
            else
            {
                ((UILabel)baozha_container.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.transform.GetComponent(typeof(UILabel))).text = "x" + ((0.5f).ToString("f1"));
            }
            Player.sharedPlayer().OnJieLi();

            Player.sharedPlayer().jieliAudio.Play();

            StartCoroutine(fadeOut());
        }
    }

    /// <summary>
    /// Hides guangshuContainer through a coroutine after a zero-second wait rather than inside the
    /// trigger callback.
    /// </summary>
    System.Collections.IEnumerator fadeOut()
    {
        
        yield return new WaitForSeconds(0);
        guangshuContainer.SetActive(false);
        
    }
}
