/*
 * Slides a distance label onto the screen when a new distance milestone arrives and slides it back
 * three seconds later. Start registers for the new-distance notification and caches the label.
 * NewDistanceReached formats the number and tweens the label in, then a coroutine tweens it out.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MileageLabelControl : MonoBehaviour
{
  Tweener mileageStartTweener;
  Tweener mileageEndTweener;
  private UILabel mileageLabel;

  Vector3 startPostion;
  Vector3 targetPostion;

  /// <summary>
  /// Key under which the notification data carries the distance.
  /// </summary>
  public static string REFRESH_NEW_DISTANCE_TIMES_KEY = "REFRESH_NEW_DISTANCE_TIMES_KEY";
  int distanceCount;
  // Use this for initialization
  void Start ()
  {
    distanceCount = 0;
    // Off-screen x 250 and visible x 38, at the same height of 360.
    startPostion = new Vector3 (250, 360, 0);
    targetPostion = new Vector3 (38, 360, 0);
    NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_NEW_DISTANCE_REACHED);
    mileageLabel = transform.GetChild (0).GetChild (0).GetComponent<UILabel> ();
  }
  void Update ()
  {
  }

  public void NewDistanceReached (Notification notif)
  {
    // Parses the value's string form, so a non-integer value throws FormatException.
    distanceCount = int.Parse (notif.data[MileageLabelControl.REFRESH_NEW_DISTANCE_TIMES_KEY].ToString ());
		// N0 groups thousands and drops decimals; under an English culture 12345 becomes "12,345".
		string distance = string.Format("{0:N0}",distanceCount);
		mileageLabel.text = distance + "米";
    mileageStartTweener = HOTween.To (transform.GetChild (0).transform, 0.1f, new TweenParms ().
                                      Prop ("localPosition",targetPostion).Ease (EaseType.Linear));
    StartCoroutine (MileageLabelHide ());
  }

  /// <summary>
  /// Waits 3 s, then tweens the label back to startPostion over 0.1 s.
  /// </summary>
  IEnumerator MileageLabelHide ()
  {
    yield return new WaitForSeconds (3f);
    mileageEndTweener = HOTween.To (transform.GetChild (0).transform, 0.1f, new TweenParms ().
                                    Prop ("localPosition", startPostion).Ease (EaseType.Linear));
    Debug.Log ("targetPostion hide " + startPostion);
  }
}
