/*
 * Slides the normal-mode main-task tip panel (child 0) between local x -100 and 302.8385, taking
 * 0.2 s with linear easing each way. Show and hide are driven by two notifications. Show also
 * posts a refresh of the tip count and spawns a "particles/zuoshangjiao" effect once the slide-in
 * completes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class FixScreenXProportionNormalMainTaskTip : MonoBehaviour {

    private Tweener startTweener;
    private Tweener endTweener;

    private Vector3 startPostion;
    private Vector3 targetPostion;
    private int distanceCount = 1;

	void Start () {
        targetPostion = new Vector3(302.8385f, -126.3986f, 0);
        startPostion = new Vector3(-100f, -126.3986f, 0);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_MAIN_TASK_TIP_NORMAL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_MAIN_TASK_TIP_NORMAL_HIDE);
	}

	void Update () {
	}

    public void MainTaskTipNormalModeShow()
    {
        // The count refresh is posted as soon as the slide starts, not when it completes.
        startTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", targetPostion, false).Ease(EaseType.Linear).OnComplete(PlayTaskTipFX));
        Debug.LogError("targetPostion move " + targetPostion);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.REFRESH_IN_GAME_MAIN_TASK_TIP_NORMAL_MODE_COUNT);
    }
    public void MainTaskTipNormalModeHide()
    {
        endTweener = HOTween.To(transform.GetChild(0).transform, 0.2f, new TweenParms().Prop("localPosition", startPostion, false).Ease(EaseType.Linear));
        Debug.LogError("targetPostion hide " + startPostion);
        Debug.LogError("RUN :MainTaskTipNormalModeHide");
       
    }

    private void PlayTaskTipFX() {
        // Every completed show adds a new effect instance under this transform at (105, -65). This
        // class never destroys these instances.
        GameObject clipeEffect = Instantiate(Resources.Load("particles/zuoshangjiao")) as GameObject;
        clipeEffect.transform.parent = transform;
        clipeEffect.transform.localPosition = new Vector3(105f, -65F, 0f);       
        clipeEffect.transform.localScale = Vector3.one;

    }
}
