/*
 * Runs a single boss encounter. CreatBoss spawns the boss model and its health and timer bars,
 * then plays a scripted entry. While boss mode is on, Update shrinks the timer bar as the player
 * runs and starts the boss's escape once BOSS_ESCAPE_DISTANCE is covered. Each BossAttacked call
 * tweens the health bar down; when the bar reaches its minimum, a tap stage cycles the camera
 * left, right and middle. Taps queued through the static AddToAttackList are then played back one
 * attack cycle at a time. Both BossDying and BossLeave restore player state and destroy the boss
 * objects and this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class BossController : MonoBehaviour
{
	/// <summary>
	/// Local position under the player's parent. ChangeBossGroundLevel also uses its y value as the
	/// base height when the ground level changes.
	/// </summary>
	private Vector3 BOSS_Position = new Vector3(0, 5, 40);
	private Vector3 BOSS_Rotation = new Vector3(4.05f, 0, 0);
	private Vector3 BOSS_Scale = new Vector3(4f, 4f, 4f);
	
	/// <summary>
	/// Seconds PlayBossAnimation waits between BOSS_INGAME_ON_SHOW posts.
	/// </summary>
	private int bossMoveTimeSpace = 8;

	private const int	BOSS_MaxBlood		= 5;
	private const int	BLOOD_WIDTH			= 180;
	/// <summary>
	/// Full pixel width of the timer bar. Update scales it down linearly with distance run, so at
	/// 500 of the 1000 escape distance the width is 176 - 0.5 * 176 = 88.
	/// </summary>
	private const int	TIME_WIDTH			= 176;
	
	/// <summary>
	/// Distance past bossStartDist at which Update starts the escape.
	/// </summary>
	private const int	BOSS_ESCAPE_DISTANCE	= 1000;

	/// <summary>
	/// ScreenShake divides both values per step. The first step moves 0.7 / 3 ≈ 0.233 units over
	/// 0.2 / 3 ≈ 0.067 s.
	/// </summary>
	private const float	CAMERA_SHAKE_TIME	= 0.2f;
	private const float	CAMERA_SHAKE_OFFSET	= 0.7f;

	private const float CAMERA_BOSS_IN_TIME				= 2.5f;
	private const float CAMERA_BOSS_IN_DELAY_MOVE_TIME	= 2f;
	private const float CAMERA_BOSS_HAHAHA_TIME			= 1.5f;

	private const float QTE_IN_DELAY_TIME				= 0.5f;		// 0.5s
	/// <summary>
	/// BossIn uses 0.3 times this as the slow-motion wait, and the full value before control
	/// returns. Because WaitForSeconds runs on scaled time, the 0.15 s wait at timeScale 0.1 lasts
	/// about 1.5 real seconds.
	/// </summary>
	private const float QTE_IN_TIME						= 0.5f;
	private const float CAMERA_MOVE_LEFT_TIME			= 0f;
	private const float CAMERA_MOVE_RIGHT_TIME			= 0f;
	private const float CAMERA_MOVE_MID_TIME			= 0f;

	/// <summary>
	/// Paces one attack cycle in ChangeAccackOverStatus: 0.045 s to the coin burst, 0.105 s more to
	/// the absorb, then 0.15 s to cleanup, for 0.3 s in all.
	/// </summary>
	private const float ATTACK_TIME						= 0.15f;
	/// <summary>
	/// Spacing per tap used by GetTotalAddtionalAttackTime to lengthen a tap stage.
	/// </summary>
	private const float ATTACK_SPACE					= 0.15f;
	/// <summary>
	/// Delay before a pooled explosion effect from BossBoom goes back to the pool.
	/// </summary>
	private const float COIN_BOOM_TIME					= 0.7f;
	/// <summary>
	/// Time BossDying waits for the death camera animation before tearing the encounter down.
	/// </summary>
	private const float BOSS_DIE_ANIM_TIME				= 1.9f;
	private const float BOSS_ESCAPE_ANIM_TIME			= 1.77f;

	/// <summary>
	/// CreatBoss clears this flag. BossAttacked sets it once the next 36-pixel hit would leave the
	/// health bar at or below its minimum width.
	/// </summary>
	public	static bool isBossReadyDie = false;
	
	private	bool isCutBlood = false;
	private float duration = 0f;
	/// <summary>
	/// Total player distance when the boss appeared. Update measures escape progress from this
	/// point.
	/// </summary>
	private float bossStartDist;
	private GameObject bossUI = null;
	private GameObject bossMod = null;
	private GameObject playingUI = null;
	/// <summary>
	/// Its width serves as the boss's health. Each BossAttacked call tweens it 36 pixels lower.
	/// </summary>
	private UISprite bloodSprite;
	private UISprite timeSprite;

	private GameObject bossObj;

	private GameObject coinObj;
	private GameObject coinPackge;

	private GameObject qteObj;

	/// <summary>
	/// Each outer list holds alternative layouts. Each inner list holds one local position per tap
	/// button, applied to child i of the matching qteObj group.
	/// </summary>
	private IList<List<Vector3>> bossQTEButtonPositionLeft = new List<List<Vector3>>();
	private IList<List<Vector3>> bossQTEButtonPositionRight = new List<List<Vector3>>();
	private IList<List<Vector3>> bossQTEButtonPositionMid = new List<List<Vector3>>();

	/// <summary>
	/// Static FIFO of queued taps, read by Update. Values 1 and 0 produce coin packages in
	/// CoinBoom; anything else, such as the -1 a stage adds when no tap came, only logs.
	/// </summary>
	private static LinkedList<int> bossQTEAttackList = new LinkedList<int>();
	private QTEMode currentQTEMode = QTEMode.NOT_QTE;
	/// <summary>
	/// Number of taps queued in the current stage. Each stage switcher and DisplayQTEButton reset
	/// it to zero, and it drives the stage's extra wait time.
	/// </summary>
	private	static int currentAttackCount = 0;
	/// <summary>
	/// Set by QTEAttackDo and cleared when ChangeAccackOverStatus finishes. Update therefore starts
	/// only one attack cycle at a time.
	/// </summary>
	private bool isAttacking = false;

	private float addtionalAttackTime = 0f;
	private float minAttackTime = 0f;
	
	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_BOSS_ATTACKED);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_BOSS_CHANGE_GROUND_LEVEL);

		// Builds the button layouts once, so every stage has layouts to pick from later.
		InitilizePositionData();	
	}

	void Update()
	{
		// Nothing runs outside boss mode or while paused. The timer bar stops during tap stages.
		if (Player.sharedPlayer().GetIsBossMod() && !Player.sharedPlayer().isPause)
		{
			if (!Player.sharedPlayer().GetIsQTEMod())
			{
				if (timeSprite == null)
				{
					// Fetched lazily because bossUI exists only after CreatBoss runs.
					timeSprite = bossUI.transform.GetChild(0).GetChild(1).GetComponent<UISprite>();
				}

				timeSprite.width = (int)((TIME_WIDTH) - 
											((Player.sharedPlayer().GetTotalDist() - bossStartDist) / BOSS_ESCAPE_DISTANCE) * (TIME_WIDTH));
				
				// RecoverNormalStatus, called through BossTimeOutStart, turns boss mode off, which
				// stops this check from the next frame on.
				if (Player.sharedPlayer().GetTotalDist() - bossStartDist >= BOSS_ESCAPE_DISTANCE)
				{
					BossTimeOutStart();
				}
			}

			// Dequeues one tap only while no attack cycle is running. Queued taps therefore play
			// back about 0.3 s apart.
			if (Player.sharedPlayer().GetIsQTEMod() && !isAttacking && bossQTEAttackList.Count > 0)
			{
				Debug.Log("<color=teal>Count=</color> " + bossQTEAttackList.Count);
				QTEAttackDo(bossQTEAttackList.First.Value);
				bossQTEAttackList.RemoveFirst();
				
				Debug.Log("<color=teal> CountAfter=</color> " + bossQTEAttackList.Count);
			}
		}
	}

	/// <summary>
	/// Turns boss mode on and records the start distance before anything spawns, so Update's
	/// distance math begins at zero. It then builds the model, UI and coin anchor, and starts the
	/// movement loop and entry sequence.
	/// </summary>
	public void CreatBoss()
	{
		Debug.Log("??CreatBoss??");

		Player.sharedPlayer().SetBackMusicToBossPitch();
		isBossReadyDie = false;
		Player.sharedPlayer().isControl = false;
		Player.sharedPlayer().SetIsNeedPuaseDodgeStatus(true);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_OUTOF_TOPLEFT_SCREEN);

		bossStartDist = Player.sharedPlayer().GetTotalDist();
		duration = 0f;

		currentQTEMode = QTEMode.NOT_QTE;

		Player.sharedPlayer().SetIsBossMod(true);

		bossObj = Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/BossContioner")) as GameObject;
		bossObj.transform.parent = Player.sharedPlayer().transform.parent;
		bossObj.name = "Boss";
		bossObj.transform.localPosition = BOSS_Position;
		bossObj.transform.localEulerAngles = BOSS_Rotation;
		bossObj.transform.localScale = BOSS_Scale;

		// The integer overload of Random.Range excludes its max, giving 1, 2 or 3. The same index
		// selects both the model prefab and the UI portrait sprite, so the two always match.
		int index = Random.Range(1, 4);

		bossMod = (GameObject)Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/boss" + index));
		bossMod.transform.parent = bossObj.transform.GetChild(0);
		bossMod.transform.localPosition = Vector3.zero;
		bossMod.transform.localEulerAngles = new Vector3(0, -180, 0);
		bossMod.transform.localScale = Vector3.one;
		
		// Enables two deep children of the model. The end of BossIn and RecoverNormalStatus turn
		// them off; QTEModeStart and BossLeave turn them back on.
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);

		playingUI = GameObject.Find("PlayingUI");
		bossUI = (GameObject)Instantiate(Resources.Load("UI/BossUI"));
		bossUI.transform.parent = playingUI.transform;
		bossUI.transform.localPosition = Vector3.zero;
		bossUI.transform.localScale = Vector3.one;
		bossUI.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = "boss_" + index;

		bloodSprite = bossUI.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
		
		qteObj = bossUI.transform.GetChild(1).gameObject;

		coinObj = bossObj.transform.GetChild(1).gameObject;

		// Started by string name, matching the StopCoroutine("PlayBossAnimation") calls in
		// QTEModeStart and BossDying.
		StartCoroutine("PlayBossAnimation");

		StartCoroutine(BossIn());
	}

	public void ChangeBossGroundLevel()
	{
		// Moves only the y value, to the base height plus the player's current ground level, over
		// 0.5 s. The x and z values stay as they are.
		HOTween.To(bossObj.transform, 0.5f, new TweenParms().Prop("localPosition",
			new Vector3(bossObj.transform.localPosition.x, 
			BOSS_Position.y + Player.sharedPlayer().currentGroundLevel,
			bossObj.transform.localPosition.z)));
	}

	public void BossAttacked()
	{
		if (!Player.sharedPlayer().GetIsBossMod() && Player.sharedPlayer().alive)
		{
			return;
		}

		// Looks one hit ahead (two 36-pixel steps). With width 100 and minWidth 28, 100 - 72 = 28
		// sets the flag, and this hit leaves the width at 64.
		if (bloodSprite.width - 72 <= bloodSprite.minWidth)
		{
			isBossReadyDie = true;
		}
		// BossDieStart runs when the tween completes and acts only once the width has reached
		// minWidth.
		HOTween.To(bloodSprite, 0.5f,
			new TweenParms().Prop("width", bloodSprite.width - 36).OnComplete(BossDieStart));
		
		Debug.Log("<color=teal>BeAttacked</color> ");
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_BEATTACKED);

		BossBoom();
	}

	/// <summary>
	/// Checks the pause and stage state once, before the wait. A running loop posts one more show
	/// after a tap stage begins unless it is stopped by name. Each pass restarts itself for the
	/// next interval.
	/// </summary>
	IEnumerator PlayBossAnimation()
	{
		if (!Player.sharedPlayer().isPause && currentQTEMode == QTEMode.NOT_QTE)
		{
			yield return new WaitForSeconds(bossMoveTimeSpace);
			int index = Random.Range(1, 2);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_SHOW);

			StartCoroutine(PlayBossAnimation());
		}
		else
		{
			yield return new WaitForSeconds(CAMERA_BOSS_IN_DELAY_MOVE_TIME);
		}
	}

	private void MoveCarmeraToMid()
	{
		float leftRightOffset = 0f;
		// Offsets the camera by 1.9 units toward the player's lane before the player is snapped to
		// the middle.
		if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.LEFT)
		{
			leftRightOffset = -1.9f;
		}
		else if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.RIGHT)
		{
			leftRightOffset = 1.9f;
		}
		else
		{
			leftRightOffset = 0f;
		}

		HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.3f,
			new TweenParms().Prop("cameraRightOffset", leftRightOffset));
	}

	private void RecoverCameraToPlayer()
	{
		HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.3f,
			new TweenParms().Prop("cameraRightOffset", 0));
	}

	/// <summary>
	/// The 0.3 s wait matches the camera offset tween started by MoveCarmeraToMid. Only after that
	/// does the player enter tap mode, get centered and lose control.
	/// </summary>
	IEnumerator QTEModeStart()
	{
		MoveCarmeraToMid();

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_ICON_HIDE);

		yield return new WaitForSeconds(0.3f);

		Player.sharedPlayer().SetIsQTEMod(true);
		Player.sharedPlayer().setToMiddle();
		Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = false;
		Player.sharedPlayer().isControl = false;
		Player.sharedPlayer().SetIsNeedPuaseDodgeStatus(true);
		
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
		
		// Stops the movement loop, then plays the camera, player and boss intro clips together.
		// Gravity is set to zero so the player holds position during the stage.
		StopCoroutine("PlayBossAnimation");
		Camera.main.GetComponent<Animation>().Play("BossQTE_CameraIn");
		Player.sharedPlayer().gravity = 0f;
		Player.sharedPlayer().transform.GetChild(3).GetComponent<Animation>().Play("BossQTE_PlayerIn");
		bossObj.transform.GetChild(0).GetComponent<Animation>().Play("BossQTE_BossIn");

		StartCoroutine(QTEModeSwitcherStart());
	}

	IEnumerator QTEModeSwitcherStart()
	{
		yield return new WaitForSeconds(0.5f);

		StartCoroutine(QTEModeSwitcherLeft());
	}

	IEnumerator QTEModeSwitcherLeft()
	{
		currentAttackCount = 0;

		Camera.main.GetComponent<Animation>().Play("BossQTE_CameraLeft");
		// A zero-second wait yields once, so the camera clip has started before the buttons
		// appear.
		yield return new WaitForSeconds(0f);

		currentQTEMode = QTEMode.QTE_LEFT;
		// Picks a layout index from 0 to Count - 1.
		int randomIndex = Random.RandomRange(0, bossQTEButtonPositionLeft.Count);
		Debug.Log("index=" + randomIndex +"?=" 
		+ bossQTEButtonPositionMid.Count + "--" + bossQTEButtonPositionLeft.Count);
		StartCoroutine(DisplayQTEButton(bossQTEButtonPositionLeft[randomIndex], QTEMode.QTE_LEFT));

		// For two buttons this is 0.1 * (2 - 1) + 3 = 3.1 s, enough for them to appear and be
		// tapped.
		float dispTime = GetMinAttackTime(QTEMode.QTE_LEFT);
		yield return new WaitForSeconds(dispTime);

		if (currentAttackCount == 0)
		{
			// Queues a placeholder when no tap came, so each stage plays at least one attack
			// cycle.
			AddToAttackList(-1);
		}

		// The extra time is (2n - 1) * 0.15 for n queued taps. It stays below 3.1 s until n = 11
		// (3.15 - 3.1 = 0.05 s); otherwise the stage waits a flat 0.3 s.
		if (GetTotalAddtionalAttackTime() - dispTime > 0f)
		{
			dispTime = GetTotalAddtionalAttackTime() - dispTime;
		}
		else
		{
			dispTime = 0.3f;
		}

		yield return new WaitForSeconds(dispTime);

		StartCoroutine(QTEModeSwitcherRight());
	}

	IEnumerator QTEModeSwitcherRight()
	{
		currentAttackCount = 0;

		Camera.main.GetComponent<Animation>().Play("BossQTE_CameraRight");
		yield return new WaitForSeconds(0f);

		currentQTEMode = QTEMode.QTE_RIGHT;
		int randomIndex = Random.RandomRange(0, bossQTEButtonPositionRight.Count);
		StartCoroutine(DisplayQTEButton(bossQTEButtonPositionRight[randomIndex], QTEMode.QTE_RIGHT));

		// Right layouts hold three buttons, so this wait is 3.2 s.
		float dispTime = GetMinAttackTime(QTEMode.QTE_RIGHT);
		yield return new WaitForSeconds(dispTime);

		if (currentAttackCount == 0)
		{
			AddToAttackList(-1);
		}

		if (GetTotalAddtionalAttackTime() - dispTime > 0f)
		{
			dispTime = GetTotalAddtionalAttackTime() - dispTime;
		}
		else
		{
			dispTime = 0.3f;
		}
		
		yield return new WaitForSeconds(dispTime);
		
		StartCoroutine(QTEModeSwitcherMid());
	}

	IEnumerator QTEModeSwitcherMid()
	{
		currentAttackCount = 0;

		Camera.main.GetComponent<Animation>().Play("BossQTE_CameraMid");
		yield return new WaitForSeconds(0f);

		currentQTEMode = QTEMode.QTE_MID;
		int randomIndex = Random.RandomRange(0, bossQTEButtonPositionMid.Count);
		StartCoroutine(DisplayQTEButton(bossQTEButtonPositionMid[randomIndex], QTEMode.QTE_MID));
		
		Debug.Log(GetMinAttackTime(QTEMode.QTE_MID) + "??????????????????????????????????????????????????????????");
		// Middle layouts hold five buttons, so this wait is 3.4 s.
		float dispTime = GetMinAttackTime(QTEMode.QTE_MID);
		yield return new WaitForSeconds(dispTime);

		if (currentAttackCount == 0)
		{
			AddToAttackList(-1);
		}

		Debug.Log(GetTotalAddtionalAttackTime() + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		if (GetTotalAddtionalAttackTime() - dispTime > 0f)
		{
			dispTime = GetTotalAddtionalAttackTime() - dispTime;
		}
		else
		{
			dispTime = 0.3f;
		}

		yield return new WaitForSeconds(dispTime);

		// The middle stage is the last, so the boss dies once its wait ends.
		currentQTEMode = QTEMode.QTE_FINISH;
		BossDieEnd();
	}

	/// <summary>
	/// Reveals one button every 0.1 s with a sound, in the group (child 0, 1 or 2) that matches the
	/// mode. The loop length comes from the mode's first layout, so every layout of a mode must
	/// have the same number of positions.
	/// </summary>
	IEnumerator DisplayQTEButton(List<Vector3> position, QTEMode qteMode)
	{
		currentAttackCount = 0;

		if (qteMode.Equals(QTEMode.QTE_LEFT))
		{
			for (int i = 0; i < bossQTEButtonPositionLeft[0].Count; ++i)
			{
				Debug.Log("??=" + i + " " + position.Count);
				qteObj.transform.GetChild(0).GetChild(i).localPosition = position[i];
				qteObj.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
				Player.sharedPlayer().BossQTECreateAudio.Play();

				yield return new WaitForSeconds(0.1f);
			}
		}
		else if(qteMode.Equals(QTEMode.QTE_RIGHT))
		{
			for (int i = 0; i < bossQTEButtonPositionRight[0].Count; ++i)
			{
				Debug.Log("??=" + i + " " + position.Count);
				qteObj.transform.GetChild(1).GetChild(i).localPosition = position[i];
				qteObj.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
				Player.sharedPlayer().BossQTECreateAudio.Play();

				yield return new WaitForSeconds(0.1f);
			}
		}
		else if(qteMode.Equals(QTEMode.QTE_MID))
		{
			for (int i = 0; i < bossQTEButtonPositionMid[0].Count; ++i)
			{
				Debug.Log("??=" + i + " "+ position.Count);
				qteObj.transform.GetChild(2).GetChild(i).localPosition = position[i];
				qteObj.transform.GetChild(2).GetChild(i).gameObject.SetActive(true);
				Player.sharedPlayer().BossQTECreateAudio.Play();

				yield return new WaitForSeconds(0.1f);
			}
		}
		else
		{
			Debug.LogError("Fatal error!!!");
		}
	}

	void BossDieEnd()
	{
		StartCoroutine(BossDying());
	}

	/// <summary>
	/// Plays the death camera clip and waits for it. It then resets the camera, restores normal
	/// play, grants 3 s of invincibility, reports a defeat to the task service and destroys the
	/// boss, UI and this component, which also ends its coroutines.
	/// </summary>
	IEnumerator BossDying()
	{
		Player.sharedPlayer().BossDieAudio.Play();
		Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = false;
		Camera.main.GetComponent<Animation>().Play("BossQTE_CameraDie");

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_DIE);

		yield return new WaitForSeconds(BOSS_DIE_ANIM_TIME);

		StopCoroutine("PlayBossAnimation");

		Camera.main.transform.localPosition = Vector3.zero;
		RecoverNormalStatus();
		
		Player.sharedPlayer().InvincibleStart(3f, true);
		
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DEFEAT_BOSS, 1);
		
		Destroy(bossObj);
		Destroy(bossUI);
		Destroy(this);
	}

	/// <summary>
	/// Starts one attack cycle: blocks further dequeues, posts swim-up, plays the player's attack
	/// clip and hands the timing to ChangeAccackOverStatus.
	/// </summary>
	void QTEAttackDo(int clickType)
	{
		isAttacking = true;
		
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP);

		Player.sharedPlayer().transform.GetChild(3).GetComponent<Animation>().Play("BossQTE_PlayerAttack");
		StartCoroutine(ChangeAccackOverStatus(clickType));
	}

	/// <summary>
	/// Builds all five tween targets from the camera parent's position at call time. The offsets
	/// are therefore relative to the start, not stacked, and the last step returns to tempPos. The
	/// steps total about 0.26 s.
	/// </summary>
	void ScreenShake()
	{
		Vector3 tempPos = Camera.main.transform.parent.position;
		Sequence screenShake = new Sequence(new SequenceParms().Loops(1));
		
		float cameraOffset = CAMERA_SHAKE_OFFSET;

		cameraOffset = CAMERA_SHAKE_OFFSET / 3f;
		screenShake.Append(HOTween.To(Camera.main.transform.parent, CAMERA_SHAKE_TIME / 3f, new TweenParms()
			.Prop("position", new Vector3(Camera.main.transform.parent.position.x + cameraOffset,
			Camera.main.transform.parent.position.y + cameraOffset, Camera.main.transform.parent.position.z)).Ease(EaseType.EaseOutBack)));

		cameraOffset = CAMERA_SHAKE_OFFSET / 3.5f;
		screenShake.Append(HOTween.To(Camera.main.transform.parent, CAMERA_SHAKE_TIME / 3.5f, new TweenParms().Prop("position",
			new Vector3(Camera.main.transform.parent.position.x - cameraOffset,
			Camera.main.transform.parent.position.y + cameraOffset, Camera.main.transform.parent.position.z)).Ease(EaseType.EaseOutBack)));

		cameraOffset = CAMERA_SHAKE_OFFSET / 4f;
		screenShake.Append(HOTween.To(Camera.main.transform.parent, CAMERA_SHAKE_TIME / 4f, new TweenParms().Prop("position",
			new Vector3(Camera.main.transform.parent.position.x + cameraOffset,
			Camera.main.transform.parent.position.y - cameraOffset, Camera.main.transform.parent.position.z)).Ease(EaseType.EaseOutBack)));

		cameraOffset = CAMERA_SHAKE_OFFSET / 4.5f;
		screenShake.Append(HOTween.To(Camera.main.transform.parent, CAMERA_SHAKE_TIME / 4.5f, new TweenParms().Prop("position",
			new Vector3(Camera.main.transform.parent.position.x - cameraOffset,
			Camera.main.transform.parent.position.y - cameraOffset, Camera.main.transform.parent.position.z)).Ease(EaseType.EaseOutBack)));
		
		cameraOffset = CAMERA_SHAKE_OFFSET / 5f;
		screenShake.Append(HOTween.To(Camera.main.transform.parent, CAMERA_SHAKE_TIME / 5f, new TweenParms().Prop("position", tempPos).Ease(EaseType.EaseOutBack)));

		screenShake.Play();

		Debug.Log("<color=teal>in it</color> ");
	}

	/// <summary>
	/// Only tap types 1 and 0 spawn coins. HOTween.From makes each slot burst out from the
	/// package's center over 0.075 s.
	/// </summary>
	void CoinBoom(int type)
	{
		if (type == 1 || type == 0)
		{
			CreatCoin(type);

			for (int i = 0; i < coinPackge.transform.childCount; ++i)
			{
				HOTween.From(coinPackge.transform.GetChild(i), ATTACK_TIME * 0.5f, new TweenParms().Prop("localPosition", 
				Vector3.zero).Ease(EaseType.EaseOutBack));
				coinPackge.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
		else
		{
			Debug.Log("you miss!");
		}
	}

	/// <summary>
	/// The package prefab depends on the type. Each child slot gets one pooled coin, so the
	/// prefab's child count sets how many coins fly.
	/// </summary>
	void CreatCoin(int type)
	{
		if (type == 1)
		{
			coinPackge = Instantiate(Resources.Load("PrimitiveObjects/BossCoinPerfect")) as GameObject;
		}
		else if (type == 0)
		{
			coinPackge = Instantiate(Resources.Load("PrimitiveObjects/BossCoinGood")) as GameObject;
		}
		coinPackge.transform.parent = coinObj.transform;
		coinPackge.transform.localPosition = Vector3.zero;
		coinPackge.transform.localScale = Vector3.one;

		for (int i = 0; i < coinPackge.transform.childCount; ++i)
		{
			GameObject coin = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin", null, null);
			coin.transform.parent = coinPackge.transform.GetChild(i);
			coin.transform.localPosition = Vector3.zero;
			coin.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// The sound plays for every type, but coins move only for types 1 and 0. Each slot flies to
	/// the world position of the player's child 3, sampled once, and passes its index to EatCoin.
	/// </summary>
	void CoinAbsorb(int type)
	{
		Player.sharedPlayer().BossQTECoinCollectAudio.Play();
		
		if(type == 1 || type == 0)
		{
			Vector3 worldPosition = Player.sharedPlayer().transform.GetChild(3).position;

			for (int i = 0; i < coinPackge.transform.childCount; ++i)
			{
				HOTween.To(coinPackge.transform.GetChild(i), ATTACK_TIME, new TweenParms().Prop("position",
				worldPosition).Ease(EaseType.EaseInBack).OnComplete(EatCoin, i));
			}
		}
	}

	/// <summary>
	/// The tween passes the slot index. The slot's first child, the pooled coin, is snapped to the
	/// player's child 0 position.
	/// </summary>
	private void EatCoin(TweenEvent data)
	{
		int i = (int)data.parms[0];
		coinPackge.transform.GetChild(i).GetChild(0).position = Player.sharedPlayer().transform.GetChild(0).position;
	}

	/// <summary>
	/// One attack cycle. Burst, shake, explosion, hit sound and the hit notification land together.
	/// Then comes the absorb, and finally the package is destroyed and the next queued tap is
	/// allowed.
	/// </summary>
	IEnumerator ChangeAccackOverStatus(int type)
	{
		yield return new WaitForSeconds(ATTACK_TIME * 0.3f);

		CoinBoom(type);
		ScreenShake();
		BossBoom();
		Player.sharedPlayer().BossQTEHitBossSuccessAudio.Play();

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_BEATTACKED);

		yield return new WaitForSeconds(ATTACK_TIME * 0.7f);
		
		CoinAbsorb(type);
		yield return new WaitForSeconds(ATTACK_TIME);
		
		Destroy(coinPackge);

		isAttacking = false;		
	}

	/// <summary>
	/// Pooled explosion effect placed at a fixed offset on the boss and returned after
	/// COIN_BOOM_TIME.
	/// </summary>
	void BossBoom()
	{
		GameObject boom = ObjectPool.DefaultObjectPool.GetObjectFromPool("BOSS_baozha", null, null);
		boom.transform.parent = bossObj.transform;
		boom.transform.localPosition = new Vector3(0, 0.8f, 0.7f);
		boom.transform.localScale = Vector3.one;

		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(boom, COIN_BOOM_TIME);
	}

	/// <summary>
	/// The base stage time is 3 s plus 0.1 s for each reveal step after the first. An unknown mode
	/// logs an error and gives 2.9 s.
	/// </summary>
	private float GetMinAttackTime(QTEMode mode)
	{
		int count;

		if (mode.Equals(QTEMode.QTE_LEFT))
		{
			count = bossQTEButtonPositionLeft[0].Count;
		}
		else if(mode.Equals(QTEMode.QTE_RIGHT))
		{
			count = bossQTEButtonPositionRight[0].Count;
		}
		else if(mode.Equals(QTEMode.QTE_MID))
		{
			count = bossQTEButtonPositionMid[0].Count;
		}
		else
		{
			Debug.LogError("Fatal Error!!!");
			count = 0;
		}

		minAttackTime = 0.1f * (count - 1) + 3f;

		return minAttackTime;
	}

	/// <summary>
	/// Gives (2n - 1) * 0.15 for n taps: 0.15 for one tap, 0.45 for two, and -0.15 when none are
	/// counted.
	/// </summary>
	private float GetTotalAddtionalAttackTime()
	{
		return currentAttackCount * ATTACK_SPACE + (currentAttackCount - 1) * ATTACK_SPACE;
	}

	public void BossDieStart()
	{
		// Called at the end of every hit tween. Tap combat starts only when the bar is at its
		// minimum and boss mode is still on.
		if (!Player.sharedPlayer().GetIsBossMod() || bloodSprite.width > bloodSprite.minWidth)
		{
			return;
		}
		StartCoroutine(QTEModeStart());
	}

	/// <summary>
	/// BossLeave yields one frame first. Its model changes therefore land after RecoverNormalStatus
	/// has hidden the two children.
	/// </summary>
	public void BossTimeOutStart()
	{
		StartCoroutine(BossLeave());
		RecoverNormalStatus();
	}

	/// <summary>
	/// Scripted entry timeline. After 2 s the camera stops following, and after a further short
	/// wait time slows to 0.1 while the laugh effect plays. Then normal speed returns, the camera
	/// recenters and follows again, and 0.5 s later the player regains control.
	/// </summary>
	IEnumerator BossIn()
	{
		Debug.Log("<color=teal>" + Camera.main.transform.parent.position + "</color> ");
		Debug.Log("<color=teal>" + Camera.main.name + "</color> ");

		Camera.main.GetComponent<Animation>().Play("BossInCamera");
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_ENTRY);
		yield return new WaitForSeconds(CAMERA_BOSS_IN_DELAY_MOVE_TIME);
		Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = false;
		
		yield return new WaitForSeconds(CAMERA_BOSS_HAHAHA_TIME - 0.8225f);
		// Scaled waits stretch while timeScale is 0.1, which lengthens the following wait in real
		// time.
		Time.timeScale = 0.1f;

		GameObject hahaFX = (GameObject)Instantiate(Resources.Load("particles/HAHAHAHA_F"));
		hahaFX.transform.parent = bossUI.transform.GetChild(2);
		hahaFX.transform.localPosition = Vector3.zero;
		hahaFX.transform.localScale = Vector3.one;
		Player.sharedPlayer().BossLaughingAudio.Play();

		yield return new WaitForSeconds(QTE_IN_TIME * 0.3f);

		Time.timeScale = 1f;
		Destroy(hahaFX);

		yield return new WaitForSeconds(1.8475f);
		HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.5f,
			new TweenParms().Prop("cameraRightOffset", 0));

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_ICON_SHOW);
		Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = true;
		
		yield return new WaitForSeconds(QTE_IN_TIME);
		Player.sharedPlayer().isControl = true;
		Player.sharedPlayer().SetIsNeedPuaseDodgeStatus(false);

		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the escape sound and notification, waits 1.77 s for the escape animation, then
	/// destroys the boss, UI and this component.
	/// </summary>
	IEnumerator BossLeave()
	{
		yield return null;

		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
		Player.sharedPlayer().BossEscapeAudio.Play();

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.BOSS_INGAME_ON_ESCAPE);

		yield return new WaitForSeconds(BOSS_ESCAPE_ANIM_TIME);

		Destroy(bossObj);
		Destroy(bossUI);
		Destroy(this);
	}

	/// <summary>
	/// Fills three left layouts of two buttons, three right layouts of three and three middle
	/// layouts of five. DisplayQTEButton and GetMinAttackTime read each mode's first layout for its
	/// length.
	/// </summary>
	private void InitilizePositionData()
	{
		List<Vector3> pos = new List<Vector3>();

		//left
		pos.Add(new Vector3(87, -93));
		pos.Add(new Vector3(-160, 95));
		bossQTEButtonPositionLeft.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(-6, 217));
		pos.Add(new Vector3(-130, -89));
		bossQTEButtonPositionLeft.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(95, 195));
		pos.Add(new Vector3(-154, -12));
		bossQTEButtonPositionLeft.Add(pos);

		//right
		pos = new List<Vector3>();
		pos.Add(new Vector3(-63, -157));
		pos.Add(new Vector3(-187, 321));
		pos.Add(new Vector3(184, 148));
		bossQTEButtonPositionRight.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(-180, 173));
		pos.Add(new Vector3(159, 61));
		pos.Add(new Vector3(-39, 295));
		bossQTEButtonPositionRight.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(-201, 61));
		pos.Add(new Vector3(-26, -169));
		pos.Add(new Vector3(98, 231));
		bossQTEButtonPositionRight.Add(pos);

		//middle
		pos = new List<Vector3>();
		pos.Add(new Vector3(-138, -151));
		pos.Add(new Vector3(38, -64));
		pos.Add(new Vector3(183, 100));
		pos.Add(new Vector3(59, 282));
		pos.Add(new Vector3(-138, 212));
		bossQTEButtonPositionMid.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(-97, 252));
		pos.Add(new Vector3(-221, 39));
		pos.Add(new Vector3(10, 87));
		pos.Add(new Vector3(-47, -145));
		pos.Add(new Vector3(194, -23));
		bossQTEButtonPositionMid.Add(pos);

		pos = new List<Vector3>();
		pos.Add(new Vector3(112, 279));
		pos.Add(new Vector3(-216, -121));
		pos.Add(new Vector3(-4, 45));
		pos.Add(new Vector3(-128, 167));
		pos.Add(new Vector3(96, -156));
		bossQTEButtonPositionMid.Add(pos);
	}

	/// <summary>
	/// Static, so it can be called without a reference to this component. It both queues the tap
	/// and raises the count that extends the current stage.
	/// </summary>
	public static void AddToAttackList(int i)
	{
		Debug.Log("<color=teal>---------------AddCount</color> i=" + i);
		bossQTEAttackList.AddLast(i);
		currentAttackCount++;
	}

	/// <summary>
	/// Shared cleanup for both endings. Turning tap mode off stops Update from starting more attack
	/// cycles, and the notification at the end lets other listeners release attack state.
	/// </summary>
	public void RecoverNormalStatus()
	{	
		Player.sharedPlayer().SetBackMusicToDefaultPitch();
		Player.sharedPlayer().SetIsBossMod(false);
		Player.sharedPlayer().isReadyAttack = false;
		Player.sharedPlayer().isGroundTargetlock = false;
		Player.sharedPlayer().isMidairTargetlock = false;
		Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = true;
		Player.sharedPlayer().isControl = true;
		Player.sharedPlayer().SetIsNeedPuaseDodgeStatus(false);

		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
		bossMod.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_INTO_TOPLEFT_SCREEN);

		Player.sharedPlayer().transform.GetChild(3).localPosition = Vector3.zero;
		currentQTEMode = QTEMode.NOT_QTE;
		Player.sharedPlayer().SetIsQTEMod(false);
		RecoverCameraToPlayer();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_BOSS_RECYCLE_ATTACKER);
	}
}
