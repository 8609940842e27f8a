/*
 * Drives a badge upgrade page. Start caches the page's child objects and the badge service, so the
 * show and hide handlers depend on Start having run first. Showing the page fills its label and
 * two sprites from the current badge level, then a coroutine reveals the animation, sound, effect,
 * message and button in timed steps. UpdateBadgeLevel claims the reward, may start guide step 32,
 * advances the badge, posts the panel show notification and hides the page.
 */
using System.Collections;
using UnityEngine;

public class UpdateBadgeLevelPageController : MonoBehaviour {

    private IBadgeService badgeService;

    private GameObject updateBadgeLevelPageController;

    private GameObject sureButton;

    private GameObject messageLabel;

    private GameObject badgeAnimation;

    private GameObject badgeEffect;

    // Use this for initialization
    void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_UPDATE_BADGE_PAGE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_UPDATE_BADGE_PAGE_HIDE);
        // The first child is the page root. Inside it, child 0 is the message, child 2 the
        // animation and child 3 the confirm button.
        updateBadgeLevelPageController = transform.GetChild(0).gameObject;
        sureButton = transform.GetChild(0).transform.GetChild(3).gameObject;
        messageLabel = transform.GetChild(0).transform.GetChild(0).gameObject;
        badgeAnimation =transform.GetChild(0).transform.GetChild(2).gameObject;
        // GameObject.Find returns null when no active object has this name, and the following
        // GetChild would then throw.
        badgeEffect = GameObject.Find("huizhangLevelUpEffect").transform.GetChild(0).gameObject;
        badgeService = ServiceFactory.SharedFactory.GetBadgeService();
        // These start hidden so the reveal coroutine can switch them on in order.
        messageLabel.SetActive(false);
        sureButton.SetActive(false);
        badgeEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void UpdateBadgeLevelPageShow()
    {
        updateBadgeLevelPageController.SetActive(true);
        // Hidden again so the reveal replays from the start when the page is shown again.
        messageLabel.SetActive(false);
        sureButton.SetActive(false);
        RefreshPage();
        StartCoroutine(ShowbadgeInfo());
    }

    public void UpdateBadgeLevelPageHide()
    {
        // Stopping the coroutines cancels any reveal steps still waiting, so the effect or button
        // cannot reappear after the page is closed.
        StopAllCoroutines();
        UIAudioController.sharedUIAudio().badgeUpgradeAudio.Stop();
        badgeEffect.SetActive(false);
        updateBadgeLevelPageController.SetActive(false);
    }

    private void RefreshPage()
    {
        int badgeLevel = badgeService.GetBadgeLevel();
        // The description is for the next level: at level 2 it is the reward text for level 3.
        string text = badgeService.GetRewardDescription(badgeLevel + 1);
        // The page root's child 0 is the messageLabel object, so the text goes on its first child.
        // The level check below hides that block's five children.
        updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(0).GetComponent<UILabel>().text = text;
        if (badgeLevel >= 3)
        {
            updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
            updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);

        }
        // Up to level 4 the sprites show the current and next badge, so level 2 gives huizhang_2
        // and huizhang_3. Above 4 they fall back to huizhang_1 and huizhang_2.
        if (badgeLevel <= 4)
        {
            updateBadgeLevelPageController.transform.GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_" + badgeLevel.ToString();
            updateBadgeLevelPageController.transform.GetChild(2).GetComponent<UISprite>().spriteName = "huizhang_" + (badgeLevel + 1).ToString();
        }
        else
        {
            updateBadgeLevelPageController.transform.GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_1";
            updateBadgeLevelPageController.transform.GetChild(2).GetComponent<UISprite>().spriteName = "huizhang_2";
        }
    }
    // Update Badge Level and award reward to player
    private void UpdateBadgeLevel()
    {
        badgeEffect.SetActive(false);
        // This runs before UpdateToNextBadge, so the service still holds the level shown on the
        // page.
        badgeService.GetBadgeChallangeReward();
        //新手引导 升级
        if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() == 1 && ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(32) &&
          ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 && ServiceFactory.SharedFactory.GetCardService().GetAllCards().Count >= 2)
        {
            // These steps run only when the level is 1, the check for guide 32 passes, the guide
            // index is -1 and the player has at least two cards.
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(32);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(32);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            //新手引导部分，在几个阶段中隐藏
            string[] hide = { "32" };
            ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(hide);
        }
        badgeService.UpdateToNextBadge();
        // Posted after the level has advanced, then the page hides itself, which also stops the
        // sound and the effect.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
        UpdateBadgeLevelPageHide();
    }

    private IEnumerator ShowbadgeInfo()
    {
        // Timeline from show: animation at 1 s, sound and effect at 1.1 s, message at 1.6 s,
        // confirm button at 1.7 s.
        yield return new WaitForSeconds(1f);
        badgeAnimation.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        UIAudioController.sharedUIAudio().badgeUpgradeAudio.Play();
        badgeEffect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        messageLabel.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        sureButton.SetActive(true);
    }
}
