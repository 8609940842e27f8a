/*
 * When notified, slides the milestone panel (child 0) from local x -60 to 235 over 0.2 s. It sets
 * the sprite of the panel's child 1 from the event id and shows the panel's child 2 once the slide
 * ends. After another 2.8 s it slides the panel back and posts a refresh for the event target
 * page.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EventMileStoneFinishPageController : MonoBehaviour {
    public static string EVENT_ID_KEY = "EVENT_ID_KEY";

    private Tweener startTweener;
    private Tweener endTweener;

    private Vector3 startPostion;
    private Vector3 targetPostion;
    private int distanceCount = 1;

    void Start()
    {
        targetPostion = new Vector3(235f, -194.4492f, 0);
        startPostion = new Vector3(-60f, -194.4492f, 0);

       NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_EVENT_MILESTONE_FINISH_PAGE_SHOW);      
    }

    void Update() {
    }   

    public void EventMileStoneFinishPageShow(Notification notif)
    {
        // The sprite name is the last digit of the id plus one. For example, id "9" gives "10" and
        // then "0", while "3" gives "4". int.Parse throws if the value is not an integer string.
        string str = (int.Parse(notif.data[EVENT_ID_KEY].ToString()) + 1).ToString();
        string strshort = str.Substring((str.Length - 1), 1);

        transform.GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName = strshort;
        transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        Player.sharedPlayer().EventTargetSuccessAudio.Play();
        // The false argument makes localPosition an absolute target. Child 2 was just hidden, so
        // it reappears only after this slide.
        startTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", targetPostion, false).Ease(EaseType.Linear));
        Debug.LogError("targetPostion move " + targetPostion);

        StartCoroutine(EventMileStoneFinishPageHide());
    }

    private IEnumerator EventMileStoneFinishPageHide()
    {
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(2.8f);
        // 0.2 s plus 2.8 s means the panel starts sliding out 3 s after the show began.
        endTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", startPostion, false).Ease(EaseType.Linear));
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.REFRESH_IN_GAME_EVENT_TARGET_PAGE_SHOW);
        Debug.LogError("targetPostion hide " + startPostion);
    }
}
