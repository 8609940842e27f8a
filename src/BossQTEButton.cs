/*
 * Implements a quick-time button. Each time it is enabled it shrinks toward scale 0.5 over 3
 * seconds, and a tap is graded by its scale at that moment. Update sets isPerfect while the local
 * x scale is strictly between 0.7 and 1. A tap sends 1 or 0 to BossController.AddToAttackList and
 * ends the shrink early. When the shrink completes, DisplayResult chooses a result child to show;
 * the button then grows briefly, shows the result and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BossQTEButton : MonoBehaviour {

    public bool canClick = true;

    /// <summary>
    /// greaterThanTime and lessThanTime are compared against localScale.x in Update, not against
    /// elapsed time.
    /// </summary>
    public const float attackButtonShrinkTime = 3f ;
    public const float greaterThanTime = 0.7f;//完美区域开始时间
    public const float lessThanTime = 1f;//完美区域结束时间
    public const float shrinkScale = 0.5f;//缩放时间结束时间
    public const float attackButtonDisplayNextTime = 0.1f;
    public const float disappearFrontTime = 0.7f;

    private bool isPerfect = false;
    private Tweener shrinkTweener;

	// Use this for initialization
	void Start () {       
	}
	
	// Update is called once per frame
	void Update () {
        // Both bounds are exclusive, so a scale of exactly 0.7 or 1 counts as not perfect.
        if (transform.localScale.x > greaterThanTime && transform.localScale.x < lessThanTime)
        {         
            isPerfect = true;
        }
        else {       
            isPerfect = false;
        }       
	}

    void OnEnable()
    {
        canClick = true;
        foreach (Transform result in transform.GetChild(1))
        {
            result.gameObject.SetActive(false);
        }
        transform.GetChild(0).gameObject.SetActive(true);
        // OnComplete(DisplayResult) fires both on a natural finish and when ClickThis calls
        // Complete, so both paths go through DisplayResult.
        shrinkTweener = HOTween.To(transform, attackButtonShrinkTime, new TweenParms().Prop("localScale", new Vector3(shrinkScale, shrinkScale, shrinkScale)).OnComplete(DisplayResult));
        transform.GetChild(2).gameObject.SetActive(true);
    }

    public void ClickThis()
    {
        if (canClick)
        {
            Player.sharedPlayer().BossQTEClickAudio.Play();
            if (isPerfect)
            {
                BossController.AddToAttackList(1);
            }
            else
            {
                BossController.AddToAttackList(0);
            }
            canClick = false;
            // canClick is already false here, so DisplayResult grades the tap instead of reporting
            // a timeout.
            shrinkTweener.Complete();
        }
    }

    void DisplayResult()
    {
        int attackType;
        // If canClick is still true, the shrink ran out without a tap. The result is -1 and
        // nothing is added to the attack list.
        if (canClick)
        {
            attackType = -1;
            canClick = false;
        }
        else if (isPerfect)
        {
            attackType = 1;
        }
        else
        {
            attackType = 0;
        }       
        StartCoroutine(DelayDisplay(attackType));
    }

    IEnumerator DelayDisplay(int index)
    {
        transform.GetChild(2).gameObject.SetActive(false);

        //放大一帧立刻显示动画 1次
        HOTween.To(transform, 0.17f, new TweenParms().Prop("localScale", new Vector3(transform.localScale.x + 0.6f, transform.localScale.y + 0.6f, transform.localScale.z + 0.6f)));

        // Waits the same 0.17 s as the grow tween before swapping the button (child 0) for the
        // result group (child 1).
        yield return new WaitForSeconds(0.17f);
        // Maps results to children under child 1: -1 shows child 2, 1 shows child 1, and 0 shows
        // child 0.
        if (index == -1)
        {
            transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
        }
        else if (index == 1)
        {
            transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else if (index == 0)
        {
            transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        }
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(disappearFrontTime);
        transform.GetChild(1).gameObject.SetActive(false);

        // Deactivating the object means the next activation runs OnEnable again, which hides every
        // result child and restarts the shrink.
        gameObject.SetActive(false);
    }

}
