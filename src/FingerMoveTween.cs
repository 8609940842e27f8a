/*
 * Starts two endless back-and-forth tweens in Awake: child 0 bobs 7 units down and back on local
 * y, and child 1 shrinks by 0.2 in local x scale and back.
 */
using UnityEngine;
using Holoville.HOTween;

public class FingerMoveTween : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	void Awake ()
	{
		// The true argument makes the target relative, an offset added to the starting value; Yoyo
		// with -1 loops plays forward then backward forever, taking 0.5 s each way.
		Holoville.HOTween.HOTween.To (transform.GetChild(0).transform,0.5f,
		                              new TweenParms().Prop ("localPosition",new Vector3(0,-7f,0),true)
		                              .Loops(-1, LoopType.Yoyo)
		                              );
		Holoville.HOTween.HOTween.To (transform.GetChild(1).transform,0.5f,
		                              new TweenParms().Prop ("localScale",new Vector3(-0.2f,0f,0),true)
		                              .Loops(-1, LoopType.Yoyo)
		                              );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
