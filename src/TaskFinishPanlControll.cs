/*
 * Slides a task-finished panel in when a show notification arrives and back out either two seconds
 * later or when hidden explicitly. Start computes both end positions and registers for the show
 * and hide notifications, and HOTween runs each 0.2-second linear slide.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TaskFinishPanlControll : MonoBehaviour{
	
	Tweener TaskFinishStartTweener;
	Tweener TaskFinishEndTweener;
	
	UILabel mileageLabel;//公里数标签

	Vector3 startPostion;//起始位置
	Vector3 targetPostion;//目标位置
	void Start () {


		transform.localPosition=new Vector3(1000,-128,0);

		float rateValue = Screen.width*1.0f / Screen.height;
		float tempTarget = 0.5633803f;
		float tempTargetX = 	this.transform.localPosition.x;

		float targetSourceX = 190*rateValue / tempTarget;

		// The off-screen start x scales 1000 by the aspect ratio over tempTarget, so a screen
		// whose ratio equals tempTarget keeps x = 1000.
		float sourcePosition =rateValue/tempTarget*this.transform.localPosition.x*1;

		 targetPostion = new Vector3(-127, -128, 0);
		 startPostion =new Vector3(sourcePosition, this.transform.localPosition.y, this.transform.localPosition.z);

		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.TASKFINISHPANELSHOW);
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.TASKFINISHPANEL_Hide);
	}
	
	void Update () {
	}

	void ClickThis(){
	}
	
	public void TaskFinishPanelShow(Notification notif){
		bool isMoveOut3Seconde=(bool)notif.data[NotificationConstant.IS_MOVE_OUT_3_SECONDE];
		Debug.LogError("show taskfinish panle");
		TaskFinishStartTweener = HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition",targetPostion).Ease(EaseType.Linear));
		StartCoroutine(ShowFX());
		if(isMoveOut3Seconde)
		{
			// Started by name so TaskPageFinishPanelHide can cancel the timed hide.
			StartCoroutine("TaskPanelHide");
		}
	}

	IEnumerator ShowFX(){
		// The effect child appears 0.8 seconds after the slide starts and stays for 2 seconds.
		yield return new WaitForSeconds(0.8f);
		this.transform.FindChild("shilianwancheng").gameObject.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		this.transform.FindChild("shilianwancheng").gameObject.SetActive(false);
	}
	void TaskPageFinishPanelHide()
	{
		// Stopping by name only affects coroutines started by name; TaskPanelHide is started by
		// name.
		this.StopCoroutine("TaskPanelHide");
		TaskFinishEndTweener = HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition",startPostion).Ease(EaseType.Linear));
	}
	
	IEnumerator TaskPanelHide(){
		yield return new WaitForSeconds(2.0f);
		TaskFinishEndTweener = HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition",startPostion).Ease(EaseType.Linear));
		Debug.Log("targetPostion hide "+startPostion);
	}
}
