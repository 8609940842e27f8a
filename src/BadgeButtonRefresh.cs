/*
 * Keeps a badge button's icon in line with the badge service. Start subscribes to a badge-refresh
 * notification and builds an endless wobble tween on child 0. RefreshBadgeButton picks the icon
 * sprite from the badge level. When a badge challenge is available, it restarts the wobble and
 * shows two siblings under the parent; otherwise it pauses the wobble, hides those siblings and
 * sets the icon upright. RefreshBadgeButton relies on Start having already built the sequence.
 */
using UnityEngine;
using Holoville.HOTween;
public class BadgeButtonRefresh : MonoBehaviour {

    /// <summary>
    /// Wobble sequence built once in Start; Restart and Pause reuse it rather than building a new
    /// one on each refresh.
    /// </summary>
    Sequence mySequence;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_BADGE_BUTTON_REFRESH);

        // Loops of -1 repeat forever, and Restart mode jumps each cycle back to the first tween.
        // One cycle is four 0.1 s swings between +10 and -10 degrees on z, a 0.05 s return to 0,
        // then a 2 s tween from 0 to 0 that acts as a rest: 2.45 s in all.
        mySequence= new Sequence(new SequenceParms()
           .Loops(-1, LoopType.Restart)
           );
        // The false argument makes each target an absolute rotation, so the swings stay centred on
        // 0 however many times the loop repeats.
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 0.1f, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, 10), false)
                                   .Ease(EaseType.Linear))));
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 0.1f, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, -10), false)
                                   .Ease(EaseType.Linear))));
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 0.1f, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, 10), false)
                                   .Ease(EaseType.Linear))));
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 0.1f, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, -10), false)
                                   .Ease(EaseType.Linear))));
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 0.05f, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, 0), false)
                                   .Ease(EaseType.Linear))));
        mySequence.Append((HOTween.To(transform.GetChild(0).transform, 2, new TweenParms()
                                   .Prop("localRotation", new Vector3(0, 0, 0), false)
                                   .Ease(EaseType.Linear))));

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 刷新勋章按钮
    /// </summary>
    void RefreshBadgeButton()
    {
       int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
       
       // Levels of 5 and above share the level-5 sprite; below that the level number is appended,
       // so level 3 selects the sprite name ending in 3.
       if (badgeLevel >= 5)
       {
         transform.GetChild(0).GetComponent<UISprite>().spriteName = "huizhang_xiao_5";
       }
       else
       {
         transform.GetChild(0).GetComponent<UISprite>().spriteName = "huizhang_xiao_" + badgeLevel.ToString();
       }

       if (ServiceFactory.SharedFactory.GetBadgeService().GetCanDoBadgeChallange())
       {
  
             // Restart rewinds to the first swing, so each refresh with a challenge available
             // starts the wobble from its beginning.
             mySequence.Restart();
             transform.parent.transform.GetChild(4).gameObject.SetActive(true);
             transform.parent.transform.GetChild(5).gameObject.SetActive(true);
       
       }
       else
       {
           if(mySequence!=null)
           {
               mySequence.Pause();
           }
             transform.parent.transform.GetChild(4).gameObject.SetActive(false);
             transform.parent.transform.GetChild(5).gameObject.SetActive(false);
             // Pausing leaves the icon at whatever tilt it had mid-swing, so the rotation is reset
             // to upright by hand.
             transform.GetChild(0).transform.localRotation = Quaternion.identity;
       
       }
    }

}
