/*
 * Flies a bomb from the player to the boss in boss mode. When the player body touches it while
 * ready, OnTriggerEnter calls PlayerAttackDo to set a ballistic arc and startMove. Update then
 * steps the bomb by Player.dt until it passes the boss's z, reports the hit and returns the parent
 * captured on contact to the pool. Any other touch kills the player.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class BossAttacker : MonoBehaviour {

	GameObject bossObj;

	BossSpeedManager bossSpeedManager;

	float height = 2.5f;
	float myTime = 1;
	float velocityX;
	float velocityZ;
	float velocityY;
	float gravatY;
	Vector3 targetPosition;

	float vt;
	bool startMove = false;

	GameObject originGameObj;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PLAYER_ATTACK_READY);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_BOSS_ATTACK_ADJUSTING_HIGHT);
	}
	

	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "PlayerNoumenon")
		{
			originGameObj = transform.parent.gameObject;
			// A touch while the bomb is already moving, or while the player is not ready to
			// attack, takes the Die branch.
			if(Player.sharedPlayer().isReadyAttack && !startMove)
			{
				PlayerAttackDo();
				transform.GetChild(0).gameObject.SetActive(false);
				Player.sharedPlayer().isReadyAttack = false;

				// Control comes back unless the boss is about to die. In that case the pause icon
				// is hidden and the player gets invincibility instead.
				if(!BossController.isBossReadyDie)
				{
					Player.sharedPlayer().isControl = true;
				}else{
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_ICON_HIDE);
					Player.sharedPlayer().InvincibleStart(4, true);
				}

				//TargetLocked 取消锁定
				Player.sharedPlayer().isMidairTargetlock = false;
				Player.sharedPlayer().isGroundTargetlock = false;
				Player.sharedPlayer().BossHitBombAudio.Play();

				StartCoroutine(flyingMusic());

				transform.GetChild(1).GetChild(0).GetComponent<Animation>().Play("youyu_S_xuanzhuan2");
				transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Animation>().Play("youyu_S_xuanzhuan");

				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_BOMB,1);
			}else{
				Player.sharedPlayer().Die(gameObject, false);
			}
		}
	}

	IEnumerator flyingMusic()
	{
		yield return new WaitForSeconds(0.5f);
		Player.sharedPlayer().BossBombFlyingAudio.Play();
	}

	public void PlayerAttackHigetAdjusting()
	{
		Debug.Log("how????");

		Vector3 targetAppoarentPosition = Player.sharedPlayer().transform.parent.InverseTransformPoint(transform.GetChild(1).position);

		// This is the time for the player to reach the bomb's depth at road speed. If the heights
		// are already equal, the tween runs instantly.
		float time =  targetAppoarentPosition.z / Player.sharedPlayer().roadFollower.speed;

		if(targetAppoarentPosition.y == Player.sharedPlayer().transform.localPosition.y)
		{
			time = 0;
		}

		HOTween.To (Player.sharedPlayer().transform, time, new TweenParms ().Prop ("localPosition", new Vector3 (Player.sharedPlayer().transform.localPosition.x,targetAppoarentPosition.y,Player.sharedPlayer().transform.localPosition.z)).OnComplete(AdjustGravity));
	}

	public void AdjustGravity()
	{
		Player.sharedPlayer().gravity = Player.sharedPlayer().normalGravity;
	}

	void PlayerAttackDo()
	{
		if (!Player.sharedPlayer().GetIsBossMod())
			return;

		Player.sharedPlayer().isControl = false;
		Player.sharedPlayer().isMidairTargetlock = false;
		Player.sharedPlayer().isGroundTargetlock = false;

		// With height 2.5 and myTime 1, gravity is 5 and the upward speed is 5, so the bomb peaks
		// at 2.5 after 1 second (25 / 10).
		gravatY = height / (myTime*myTime) * 2;
		velocityY = gravatY*myTime;
		vt = myTime;

		// Moving the bomb under the boss's parent puts both in one local space. velocityZ then
		// covers their z gap plus 4 within myTime.
		bossObj = Player.sharedPlayer().transform.parent.FindChild("Boss").transform.GetChild(0).gameObject;
		transform.parent = bossObj.transform.parent;
		velocityZ = Mathf.Abs (bossObj.transform.localPosition.z - transform.localPosition.z + 4) / myTime;
		startMove = true;
	}

	void Update () 
	{
		if(startMove)
		{
			if(Player.sharedPlayer().GetIsBossMod())
			{
				targetPosition = bossObj.transform.localPosition;
			}
				
			// Each frame vt drops by dt, and velocityX aims at the boss's x over the time that
			// remains. As vt nears zero the step grows, and above 50 the sideways move is dropped
			// for that frame.
			vt = Mathf.Abs(vt - Player.dt);
			velocityX = (targetPosition.x - transform.localPosition.x) / vt;
			velocityY = velocityY - gravatY*Player.dt;

			if(velocityX>50)
			{
				Debug.Log("<color=teal>You shot too fast!</color> ");
				velocityX = 0;
			}

			transform.localPosition = new Vector3(transform.localPosition.x + velocityX * Player.dt,transform.localPosition.y+ velocityY * Player.dt,transform.localPosition.z+ velocityZ * Player.dt);
			if(transform.localPosition.z >= targetPosition.z)
			{
				startMove = false;
				Player.sharedPlayer().BossBombExplodeAudio.Play();
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_BOSS_ATTACKED);
				// The bomb goes back under its original parent as first child before that parent
				// is pooled.
				transform.parent = originGameObj.transform;
				transform.SetSiblingIndex(0);
				StartCoroutine(ReturnObjectPool());
			}
		}
	}

	IEnumerator ReturnObjectPool()
	{
		yield return null;
		ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
	}

}
