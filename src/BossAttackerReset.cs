/*
 * Restores a pooled boss attacker's child positions and rotations when it is reused, then shows or
 * hides it depending on whether the player currently allows attackers to be created.
 */
using UnityEngine;

public class BossAttackerReset : PoolObjectBehavior {

	Vector3 S_originPosition=new Vector3(0,1,0);
	Vector3 H_originPosition=new Vector3(0,4,0);
	Vector3 originRotation=new Vector3(-90,-180,0);

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_BOSS_RECYCLE_ATTACKER);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void Reset(Transform bornTransform, Transform localTransform) 
	{
		Debug.Log("<color=teal>"+gameObject.name + "</color> xxxxxxxxx");
		// The _S variant sits at height 1; any other name uses height 4.
		if(name == "BossModeAttackerObj_S")
		{
			transform.GetChild(0).localPosition = S_originPosition;
		}else{
			transform.GetChild(0).localPosition = H_originPosition;
		}

		transform.GetChild(0).localEulerAngles = Vector3.zero;
		transform.GetChild(0).GetChild(1).GetChild(0).localEulerAngles = originRotation;
		transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).localEulerAngles = Vector3.zero;

		if(gameObject.name == "BossModeAttackerObj_S")
		{
			Debug.Log(gameObject.transform.position);
			transform.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
		}

		// Whether the object becomes active is decided by the player's state at reset time.
		bool isCreate= Player.sharedPlayer().GetBossAttackerCanCreate();
		if(!isCreate)
		{

			gameObject.SetActive(false);
		}else{
			gameObject.SetActive(true);
		}
	}

	public void RecycleBossAttacker()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
	}

}
