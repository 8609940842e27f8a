/*
 * Makes this object bob 4 units above and below its starting y with HOTween, each 0.8-second tween
 * starting the other on completion; RestartedTween first moves the object by a set offset and
 * times the first swing to it.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TweenPushMap : MonoBehaviour {

	Vector3 TweenPostion =Vector3.zero;
	
	float distinationPostionYUp;
	float distinationPostionYdown;
	
	float timeScale;
	
	
	Holoville.HOTween.Tweener forward;
	Holoville.HOTween.Tweener back;
	
	Holoville.HOTween.Tweener palyerTween;
	
	// Use this for initialization
	void Start () {
		CheckMove();
	}
	
	public void CheckMove()
	{
		// Bobbing starts only when child 4 has children.
		if(transform.GetChild(4).childCount>0)
		{
			RestartedTween();
		}
	}
	
	public void StopPlayerTween()
	{
		// The null checks let this run before any tween has been created.
		if(forward!=null)
		{
		forward.Kill();
		}
		if(back!=null)
		{
		back.Kill();
		}
		if(palyerTween!=null)
		{
		palyerTween.Kill();
		}
		
	}
	
	public void TweenStartedAtPostion(Vector3 staredPosition)
	{
		TweenPostion = staredPosition;
	}
	
	
	void StartedFroewardTween()
	{
		back= HOTween.To(transform,0.8f,new TweenParms().Prop("localPosition",new Vector3(transform.localPosition.x,distinationPostionYUp,transform.localPosition.z)).OnComplete(StaredBackTwwen));
	}
	
	void StaredBackTwwen()
	{
		forward = HOTween.To(transform,0.8f,new TweenParms().Prop("localPosition",new Vector3(transform.localPosition.x,distinationPostionYdown,transform.localPosition.z)).OnComplete(StartedFroewardTween));
	}
	
	
	
	public void StopTween()
	{
		forward.Kill();
		back.Kill();
		palyerTween.Kill();
		
	}
	
	
	
	public void RestartedTween()
	{
		distinationPostionYUp = transform.localPosition.y+4.0f;
		distinationPostionYdown = transform.localPosition.y-4.0f;
		transform.localPosition = transform.localPosition+new Vector3(0,TweenPostion.y,0);
		// The first swing lasts 1.6 s per 8 units still to travel: offset 0 gives 0.8 s, offset 2
		// gives 0.4 s. The limits are taken before the offset is applied.
		float distance = (4.0f-TweenPostion.y) *1/8;
		float time = 1.6f* distance;
		palyerTween = HOTween.To(transform,time,new TweenParms().Prop("localPosition",new Vector3(transform.localPosition.x,distinationPostionYUp,transform.localPosition.z)).OnComplete(StaredBackTwwen));
	}
	
}
