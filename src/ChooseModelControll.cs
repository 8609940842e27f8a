/*
 * Slides a child panel between two local positions while tweening its background sprite's height,
 * with isShow tracking which way the next ChooseModelPanleShow call goes. Showing posts a
 * side-panel-hide notification, freezes MyButton, starts position and bgHeight tweens, and then
 * WuJinShow reveals extra children and unfreezes after a delay. Hiding plays the tweens back and
 * WuJinHide clears isShow once its delay ends. ChoseModelPanleHideGoToPushMap snaps everything
 * back at once without tweens.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChooseModelControll : MonoBehaviour {

	Tweener ChooseModelPanlePosTweener;
	Tweener ChooseModelPanleHightTweener;
	Vector3 startPos;
	Vector3 endPos;
	GameObject chooseModelPanle;
	
	bool isShow=false;

	float startHeight=100;
	float endHeight=240;	
	public float speed=0.8f;

	/// <summary>
	/// 背景的高度属性
	/// </summary>
	public float bgHeight
	{
		set{
			_bgHeight=value;
			// HOTween drives this property by the name "bgHeight", so renaming it breaks the
			// tweens; the sprite height is truncated, e.g. 170.6 becomes 170.
			chooseModelPanle.transform.GetChild(0).GetComponent<UISprite>().height=(int)value;
		}
		get{ return _bgHeight;}
	}
	float _bgHeight;

	void Start () {
		
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.CHOOSE_MODEL_PANLE_HIDE);
		// Set only in Start, so calls that reach this component before Start runs find it null.
		chooseModelPanle = transform.GetChild(0).gameObject;
		
		startPos = new Vector3(0, -24, 0);
		endPos = new Vector3(0, 193, 0);
	}

	void Update () {

		if (Input.GetKeyDown("space"))
		{

		}
	}

	public void ChooseModelPanleShow()
	{
		if (!isShow)
		{			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_PANEL_HIDE);
			MyButton.isFreeze = true;
			isShow = true;
			chooseModelPanle.GetComponent<BoxCollider>().enabled=true;
			// Both tweens last 0.6*speed, which is 0.48s at speed 0.8, while WuJinShow waits
			// 0.36s, so the extra children appear before the slide finishes.
			ChooseModelPanlePosTweener=HOTween.To(chooseModelPanle.transform,0.6f*speed,new TweenParms().Prop("localPosition",endPos,false).Ease(EaseType.EaseInCubic));

			ChooseModelPanleHightTweener=HOTween.To(this,0.6f*speed,new TweenParms().Prop("bgHeight",endHeight,false).Ease(EaseType.EaseInCubic));
			StartCoroutine(WuJinShow());
		}
		else
		{
			ChooseModelPanleHide();
		}
	}

	public void ChoseModelPanleHideGoToPushMap()
	{
		chooseModelPanle.GetComponent<BoxCollider>().enabled=false;
		chooseModelPanle.transform.localPosition=startPos;
		// Goes through the property so the sprite height snaps along with the stored value.
		bgHeight=startHeight;

		transform.GetChild(0).GetChild(2).GetChild(12).gameObject.SetActive(false);
		chooseModelPanle.transform.GetChild(3).gameObject.SetActive(false);
		// isShow is cleared at once here, whereas the tweened hide leaves it true until WuJinHide
		// runs.
		isShow = false;
	}


	public void ChooseModelPanleHide()
	{
		chooseModelPanle.GetComponent<BoxCollider>().enabled=false;
		// Does not check isShow, so calling it while already hidden replays the hide tweens.
		ChooseModelPanlePosTweener=HOTween.To(chooseModelPanle.transform,0.6f*speed,new TweenParms().Prop("localPosition",startPos,false).Ease(EaseType.EaseInCubic));
		
		ChooseModelPanleHightTweener=HOTween.To(this,0.6f*speed,new TweenParms().Prop("bgHeight",startHeight,false).Ease(EaseType.EaseInCubic));
		MyButton.isFreeze = true;
		transform.GetChild(0).GetChild(2).GetChild(12).gameObject.SetActive(false);
		StartCoroutine(WuJinHide());
		
	}

	IEnumerator TiaoZhangShow(){
		
		yield return new WaitForSeconds(0.2f*speed);
		chooseModelPanle.transform.GetChild(2).gameObject.SetActive(true);
	}
	IEnumerator WuJinShow(){
		
		yield return new WaitForSeconds(0.45f*speed);
		chooseModelPanle.transform.GetChild(3).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(2).GetChild(12).gameObject.SetActive(true);
		MyButton.isFreeze = false;
	}

	
	IEnumerator TiaoZhangHide(){
		
		yield return new WaitForSeconds(0.4f*speed);
		chooseModelPanle.transform.GetChild(2).gameObject.SetActive(false);
	}
	IEnumerator WuJinHide(){
		
		// For 0.32s at speed 0.8 isShow stays true, so a Show call in that window runs the hide
		// again.
		yield return new WaitForSeconds(0.4f*speed);
		chooseModelPanle.transform.GetChild(3).gameObject.SetActive(false);
		isShow = false;
		MyButton.isFreeze = false;
	}


}
