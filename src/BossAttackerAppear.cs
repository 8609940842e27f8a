/*
 * When the player body enters the trigger, plays the bomb-creation sound at most once per enable,
 * then shows the first child and plays its scale animation.
 */
using UnityEngine;

public class BossAttackerAppear : MonoBehaviour {

	
	bool isPlayed = false;
	
	bool isfirst = true;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Clearing the flags here lets a pooled object play its sound again on reuse.
	/// </summary>
	void OnEnable()
	{
		isfirst = true;
		isPlayed = false;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon"&& isfirst)
		{
			if (!isPlayed)
			{
				Player.sharedPlayer().BossBombCreateAudio.Play();
				isPlayed = true;
			}
			
			Debug.Log(transform.position+"----------------------------------------------------------");
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("youyu_S_suofang");
		}
	}
}
