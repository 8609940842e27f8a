/*
 * Slides the event target panel (child 0) from local x -50 to 279 over 0.2 s, holds it for 3 s,
 * then slides it back. Child 2 of the panel is shown after the slide-in only when
 * ALL_EVENT_TARGET_IS_FINISH is true. This class never hides child 2 again.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EventTargetShowpageController : MonoBehaviour {
    public static string ALL_EVENT_TARGET_IS_FINISH = "ALL_EVENT_TARGET_IS_FINISH";

    private Tweener startTweener;
    private Tweener endTweener;

    private Vector3 startPostion;
    private Vector3 targetPostion;

    void Start()
    {
        targetPostion = new Vector3(279f, -72.95764f, 0);
        startPostion = new Vector3(-50f, -72.95764f, 0);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_EVENT_TARGET_SHOW_PAGE_SHOW);
    }

    void Update()
    {
    }

    public void EventTargetShowPageShow(Notification notif)
    {
        // The unboxing cast throws if the key is missing or its value is not a bool.
        bool b = (bool)notif.data[ALL_EVENT_TARGET_IS_FINISH];
        
        startTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", targetPostion, false).Ease(EaseType.Linear));
        Debug.LogError("targetPostion move " + targetPostion);

        StartCoroutine(EventTargetShowPageHide(b));
    }

    private IEnumerator EventTargetShowPageHide(bool allTargetFinish)
    {
        yield return new WaitForSeconds(0.2f);
        if (allTargetFinish)
        {
            transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        }     
        yield return new WaitForSeconds(3f);
        endTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", startPostion, false).Ease(EaseType.Linear));
        
        Debug.LogError("targetPostion hide " + startPostion);
    }

}
