/*
 * Plays the Animation on the object set in animationGameObject when a collider whose object is
 * named PlayerNoumenon enters this object's trigger.
 */
using UnityEngine;

/// <summary>
/// 动画播放控制器
/// </summary>
public class AnimationPlayerController : MonoBehaviour {

	public GameObject animationGameObject;
	private Animation animationInThisGameObject;
	// Use this for initialization
	void Start () {
		animationInThisGameObject=animationGameObject.GetComponent<Animation>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="PlayerNoumenon")
		{
			animationInThisGameObject.Play();
		}
	}
}
