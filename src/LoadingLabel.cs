/*
 * Animates a loading screen. The label cycles one to three dots, and child 1 of its grandparent
 * yoyos forever by the relative rotation rotate.
 */
using UnityEngine;
using Holoville.HOTween;
public class LoadingLabel : MonoBehaviour
{
	UILabel label;
	GameObject moveObj;
	int count;
	public Vector3 rotate;
	void Start()
	{
		label = transform.GetComponent<UILabel>();
		moveObj = transform.parent.parent.transform.GetChild(1).gameObject;
		Tweener move = HOTween.To(moveObj.transform, 1f,
				new TweenParms ().
				Prop ("localEulerAngles",rotate,true)
				.Loops(-1,LoopType.Yoyo)
				.Ease(EaseType.EaseInOutBack));
	}
	void Update()
	{
		if(Time.frameCount%2==0)
		{
			if(count==0)
			{
				label.text = "Loading.";
			}else if(count==1)
			{
				label.text = "Loading..";
			}else if(count==2)
			{
				label.text = "Loading...";
			}
			// Advancing on every second frame gives count 0, 1, 2 and back to 0, so the text shows
			// 1, 2, 3 dots in turn.
			count = (count+1)%3;
		}
	}
}
