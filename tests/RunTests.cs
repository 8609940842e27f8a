/*
 * Drives the runner's power-ups, skips and lane changes through a scene built entirely in code,
 * with no loaded level. Run assembles the hierarchy, fills ObjectPool by name, calls Player.Init,
 * lays a straight road and steps the engine once. Each test then triggers a pickup, crash or skip
 * and advances EngineLoop frame by frame before asserting on player state. Tests find parts of the
 * player by child index, so the order in which Run creates children is part of what they rely on.
 * Frame budgets are written as multiples of 60.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>
	/// Creates a named object under parent. Each call appends, so calling order fixes the child
	/// indices that tests read later.
	/// </summary>
	static GameObject Child(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		return child;
	}

	/// <summary>Puts objects under a pooled name, as the scene's prefabs would give them.</summary>
	static void Pool(string name, int count, params System.Type[] components)
	{
		// Each object gets a "particle" child holding a ParticleSystem plus the listed components.
		// It then goes into the pool under its own name, so a later GetObjectFromPool with that
		// name can hand it out.
		for (int i = 0; i < count; i++)
		{
			GameObject o = new GameObject(name);
			Child(o.transform, "particle").AddComponent<ParticleSystem>();
			foreach (System.Type c in components)
				o.AddComponent(c);
			ObjectPool.DefaultObjectPool.returnObjectToPool(o);
		}
	}

	/// <summary>
	/// The run scene as far as the player needs it: the road rig (camera target, player, followers) on
	/// a straight 2000-unit road, the player's collider, model, effect holder and 57 audio sources, the
	/// camera and the playing UI; then the preloader's Init and the countdown's speed.
	/// </summary>
	static Player Run()
	{
		GameObject rig = new GameObject("CameraRig");
		// The tag is set so that tag-based camera lookups can find this camera.
		Child(rig.transform, "Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		Child(Child(new GameObject("PlayingUI").transform, "panel").transform, "lines");
		Child(new GameObject("TianguangRoot").transform, "Tianguang");
		Child(new GameObject("jieliEffect").transform, "effect");
		new GameObject("SuperjumpMagnetTrigger").AddComponent<BoxCollider>();
		new GameObject("road-sea-start");

		GameObject momo = new GameObject("Momo");
		GameObject cameraTarget = Child(momo.transform, "CameraTarget");
		GameObject player = Child(momo.transform, "Player");
		// Child order under Player is PlayerNoumenon 0, "1" 1, "2" 2, model 3 and "4" 4. Tests use
		// GetChild(3) as the model and GetChild(3).GetChild(0) as its body.
		Child(player.transform, "PlayerNoumenon").AddComponent<BoxCollider>();
		Child(player.transform, "1");
		Child(player.transform, "2");
		Transform bone = Child(Child(Child(player.transform, "model").transform, "body").transform, "bone").transform;
		Child(bone, "0");
		Child(bone, "1");
		Child(bone, "effects");
		Child(player.transform, "4");
		for (int i = 0; i < 57; i++)
			player.AddComponent<AudioSource>();
		player.AddComponent<Player>();
		player.AddComponent<Skip>();
		// Both follower objects share one cameraTarget, so they follow the same point.
		foreach (string name in new[] { "SeaFollowerTrigger", "RoadFollowerTrigger" })
		{
			GameObject follower = Child(momo.transform, name);
			follower.AddComponent<FollowCamera>().targetObject = cameraTarget;
			follower.AddComponent<TurningCamera>();
			follower.AddComponent<RoadFollower>();
		}
		Pool("particles/chidaoju", 3);
		Pool("particles/shuangbeijinbi", 2);
		Pool("particles/juesebianda", 2);
		Pool("particles/hudun", 1);
		Pool("particles/hudun_pengzhuangxiaoshi", 2);
		Pool("coinEffect", 3);
		Pool("particles/congci", 1);
		Pool("particles/Xiaocongci", 1);
		Pool("particles/jizhongxian", 2);
		// Pooled coins carry Magnet before Coin, the same order NewCoin uses. Tests later draw
		// working coins from the "Coin" pool.
		Pool("Coin", 40, typeof(Magnet), typeof(Coin));

		Player run = Player.sharedPlayer();
		// Init runs only after every named object and pool above exists.
		run.Init();
		Path road = Child(new GameObject("road").transform, "path").AddComponent<Path>();
		// Builds 201 pairs of vertices at z = 0, 10, ... 2000, one at x 0 and one at x -1. For
		// example i = 200 gives z = 2000, so the road runs straight for 2000 units.
		road.vertices = Enumerable.Range(0, 201).SelectMany(i => new[] { new Vector3(0, 0, i * 10), new Vector3(-1, 0, i * 10) }).ToArray();
		run.roadFollower.speed = 20;
		run.roadFollower.setPath(road);
		run.roadFollower.setCurrentProportion(0);
		// One step lets the components added above run their first frame before a test acts.
		EngineLoop.Step();
		return run;
	}

	static Coin NewCoin()
	{
		GameObject coin = new GameObject("Coin");
		coin.AddComponent<Magnet>();
		return coin.AddComponent<Coin>();
	}

	static void Touch(Component pickup)
	{
		// Simulates a pickup by sending OnTriggerEnter with the player's collider. GameObject.Find
		// resolves by name, so the scene must hold exactly one PlayerNoumenon.
		pickup.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("PlayerNoumenon").collider);
	}

	[Fact]
	public void DoubleCoinCountsEachCoinTwiceForItsDuration()
	{
		Player player = Run();
		DoubleCoinManager doubleCoin = player.GetComponent<DoubleCoinManager>();

		// The first coin counts 1 and the coin after OnDoubleCoin counts 2, giving 3 in total.
		// doubleCoinGetCoins records only the doubled 2.
		Touch(NewCoin());
		doubleCoin.OnDoubleCoin();
		Touch(NewCoin());
		Assert.Equal(1 + 2, player.coin);
		Assert.Equal(2, player.doubleCoinGetCoins);

		// Waits up to 540 frames for the duration to turn negative. The clock must then read
		// between 8 and 8.1 seconds, and the next coin adds just 1, for a total of 4.
		Assert.True(EngineLoop.RunUntil(() => doubleCoin.GetDuration() < 0, 60 * 9));
		Assert.InRange(Time.time, 8f, 8.1f);
		Touch(NewCoin());
		Assert.Equal(1 + 2 + 1, player.coin);
	}

	[Fact]
	public void ABoostEndingDuringADeathRushLeavesTheRushToRestoreTheSpeed()
	{
		Player player = Run();
		float speed = player.roadFollower.speed;
		// The boost starts inside the rush. Once the rush ends and 30 more frames pass, the speed
		// must be back at its starting 20.
		player.DeathRush();
		player.GetComponent<SpeedManager>().OnAccelerator();
		EngineLoop.Run(60);
		Assert.True(EngineLoop.RunUntil(() => player.deathRushDuration < 0, 60 * 10));
		EngineLoop.Run(30);
		Assert.Equal(speed, player.roadFollower.speed);
	}

	[Fact]
	public void AnEnlargedRunnerKnocksObstaclesAwayUntilTheEnlargeEnds()
	{
		Player player = Run();
		Enlarge enlarge = player.GetComponent<Enlarge>();
		Transform model = player.transform.GetChild(3);

		enlarge.OnEnlarge();
		EngineLoop.Run(30);
		Assert.True(enlarge.isEnlarging());
		Assert.True(model.localScale.x > 1f);

		GameObject obstacle = new GameObject("rock");
		BoxCollider hit = Child(obstacle.transform, "body").AddComponent<BoxCollider>();
		// Passing false means a non-crash hit. While enlarged, this must not set crashDie and must
		// disable the obstacle's collider.
		player.Die(hit.gameObject, false);
		Assert.False(player.crashDie);
		Assert.False(hit.enabled);
		// After 70 frames the obstacle's parent is deactivated and its collider is enabled again.
		EngineLoop.Run(70);
		Assert.False(obstacle.activeSelf);
		Assert.True(hit.enabled);

		// Waits up to 540 frames for the enlarge to end. Invincibility must be cleared, and 30
		// frames later the model's scale is back to 1 to three decimal places.
		Assert.True(EngineLoop.RunUntil(() => !enlarge.isEnlarging(), 60 * 9));
		Assert.False(player.enlargeInvincible);
		EngineLoop.Run(30);
		Assert.Equal(1f, model.localScale.x, 3);
	}

	[Fact]
	public void ASkipHopsTheRunnerAlongTheCoinsItLaysAndHandsControlBack()
	{
		Player player = Run();
		float groundLevel = player.currentGroundLevel;
		float startProportion = player.roadFollower.getCurrentProportion();

		player.SkipStart();
		// Only coins flagged isAutogenerated count, so coins placed by other means are not
		// counted.
		List<GameObject> coins = Object.FindObjectsOfType<Coin>().Where(c => c.isAutogenerated).Select(c => c.gameObject).ToList();
		Assert.InRange(coins.Count, 10, 25);
		List<Vector3> path = new List<Vector3>();
		// Records the runner's position every frame until skipReady clears, for at most 720
		// frames.
		Assert.True(EngineLoop.RunUntil(() =>
		{
			path.Add(player.transform.position);
			return !player.skipReady;
		}, 60 * 12));

		// Each laid coin must lie within 0.01 units of some recorded position, meaning the hop
		// passes through every coin.
		foreach (GameObject coin in coins)
			Assert.True(path.Min(p => Vector3.Distance(p, coin.transform.position)) < 0.01f);
		Assert.True(player.roadFollower.getCurrentProportion() > startProportion);
		Assert.True(player.isControl);
		Assert.False(player.isFixedDt());
		Assert.Equal(groundLevel, player.currentGroundLevel);
	}

	[Fact]
	public void SkipCoinsStopAtTheEndOfTheRoadAhead()
	{
		Player player = Run();
		// On the 2000-unit road, 0.985 puts the runner near z = 1970. The road ahead then adds
		// only 10 units, from z = 2000 to 2010.
		player.roadFollower.setCurrentProportion(0.985f);
		EngineLoop.Step();
		Path ahead = Child(new GameObject("roadAhead").transform, "path").AddComponent<Path>();
		ahead.vertices = new[] { new Vector3(0, 0, 2000), new Vector3(-1, 0, 2000), new Vector3(0, 0, 2010), new Vector3(-1, 0, 2010) };

		player.roadFollower.pathAhead = ahead;
		player.SkipStart();
		List<float> laid = Object.FindObjectsOfType<Coin>().Where(c => c.isAutogenerated).Select(c => c.transform.position.z).ToList();
		// Exactly three coins are laid, all between z 1970 and 2010. None are laid past the end of
		// the road ahead.
		Assert.Equal(3, laid.Count);
		Assert.All(laid, z => Assert.InRange(z, 1970f, 2010f));
		player.roadFollower.pathAhead = null;
		// With no road ahead, this second SkipStart only has to finish without throwing.
		player.SkipStart();
	}

	[Fact]
	public void AfterAShieldCrashTheRunnerIsTurnedOntoTheGivenLane()
	{
		Player player = Run();
		player.autoTurnerGivenPos = (int)LeftRightStatus.LEFT;
		player.GetComponent<Shield>().OnShield();

		// A crash with the shield up pauses the runner. After 60 frames it resumes with an auto
		// turn under way, and after 60 more it sits at the left lane's x and the turn has
		// finished.
		player.Die(new GameObject("rock"), true);
		Assert.True(player.isPause);
		EngineLoop.Run(60);
		Assert.False(player.isPause);
		Assert.True(player.IsAutoTurning());
		EngineLoop.Run(60);
		Assert.Equal(LeftRightStatus.LEFT, player.leftRightStatus);
		Assert.Equal(Player.WIDTH_LEFT, player.PositionX);
		Assert.False(player.IsAutoTurning());
	}

	[Fact]
	public void AnAutoTurnGoesStraightToTheAskedLaneAndNowhereWhenAlreadyOnIt()
	{
		Player player = Run();
		player.putOnLeft();

		// The runner is already on the left, so no turn starts and leftRightDuration stays at -1.
		AutoTurner.PutOnCorrectLane((int)LeftRightStatus.LEFT);
		Assert.Equal(-1, player.leftRightDuration);

		// Even with lane input frozen, the auto turn still reaches the right lane within 60
		// frames, and the freeze stays set.
		player.setFreezeLeftRight(true);
		AutoTurner.PutOnCorrectLane((int)LeftRightStatus.RIGHT);
		Assert.True(player.isFreezeLeftRight());
		EngineLoop.Run(60);
		Assert.Equal(LeftRightStatus.RIGHT, player.leftRightStatus);
		Assert.Equal(Player.WIDTH_RIGHT, player.PositionX);
	}

	[Fact]
	public void ToolTimersStandStillWhilePausedAndRestartOnASecondPickup()
	{
		Player player = Run();
		DoubleCoinManager doubleCoin = player.GetComponent<DoubleCoinManager>();
		Enlarge enlarge = player.GetComponent<Enlarge>();
		doubleCoin.OnDoubleCoin();
		enlarge.OnEnlarge();
		EngineLoop.Run(60);
		// The duration is taken after 60 frames. The 600 paused frames below must leave it
		// unchanged while the enlarge and the x2 multiplier stay active.
		float held = doubleCoin.GetDuration();

		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_PAUSE_GAME);
		EngineLoop.Run(600);
		Assert.Equal(held, doubleCoin.GetDuration());
		Assert.True(enlarge.isEnlarging());
		Assert.Equal(2, player.coinMultiplier);

		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_RETURN_GAME);
		// A second pickup restarts the timer at 0.
		doubleCoin.OnDoubleCoin();
		Assert.Equal(0f, doubleCoin.GetDuration());

		// Killing both tools takes effect within one step: the duration turns negative and the
		// multiplier returns to 1.
		doubleCoin.KillDoubleCoin();
		enlarge.KillEnlarge();
		EngineLoop.Step();
		Assert.True(doubleCoin.GetDuration() < 0);
		Assert.False(enlarge.isEnlarging());
		Assert.Equal(1, player.coinMultiplier);
	}

	[Fact]
	public void AToolTimerIconMovesUpIntoTheSlotOfAnEarlierOneThatEnds()
	{
		Player player = Run();
		Pool("particles/daojuanniuxiaoshi", 2);
		GameObject timers = new GameObject("ToolTimer");
		Transform icons = Child(timers.transform, "icons").transform;
		// Builds four inactive icons, each with eight numbered children. Components sit at indices
		// 1, 2 and 4, and a "row" child sits under 6 and under 7.
		for (int i = 0; i < 4; i++)
		{
			GameObject icon = Child(icons, "icon");
			for (int c = 0; c < 8; c++)
				Child(icon.transform, c.ToString());
			icon.transform.GetChild(1).gameObject.AddComponent<IconCutOffBlendModifier>();
			icon.transform.GetChild(2).gameObject.AddComponent<UISprite>();
			icon.transform.GetChild(4).gameObject.AddComponent<UILabel>();
			Child(icon.transform.GetChild(6), "row");
			Child(icon.transform.GetChild(7), "row");
			icon.AddComponent<ToolTimerSelfControl>();
			icon.SetActive(false);
		}
		// The controller is added only after the icons exist, and one step lets it set them up.
		timers.AddComponent<ToolTimerController>();
		EngineLoop.Step();

		player.GetComponent<DoubleCoinManager>().OnDoubleCoin();
		EngineLoop.Run(60);
		player.GetComponent<Enlarge>().OnEnlarge();
		Transform doubleCoin = icons.GetChild(0), enlarge = icons.GetChild(1);
		// The first icon takes y 393 and the second y 253. Once the first icon is hidden, the
		// second must move up to 393.
		Assert.Equal((393f, 253f), (doubleCoin.localPosition.y, enlarge.localPosition.y));
		Assert.True(EngineLoop.RunUntil(() => !doubleCoin.gameObject.activeSelf, 60 * 12));
		Assert.Equal(393f, enlarge.localPosition.y);
	}

	[Fact]
	public void APatternCoinIsHiddenWhileAGeneratedCoinGoesBackToThePoolClearWhenTakenOrLeftBehind()
	{
		Run();
		Coin pattern = NewCoin();
		// A non-generated coin is deactivated on pickup and not returned to the pool, so the next
		// pool draw is a different object.
		Touch(pattern);
		Assert.False(pattern.gameObject.activeSelf);
		Assert.NotSame(pattern.gameObject, ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin"));

		Coin generated = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin").GetComponent<Coin>();
		generated.isAutogenerated = true;
		// A generated, sucked coin goes back to the pool on pickup with both flags cleared. The
		// next draw returns the same object, and the total reaches 2: one for each touched coin.
		generated.GetComponent<Magnet>().Suck();
		Touch(generated);
		Coin again = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin").GetComponent<Coin>();
		Assert.Same(generated, again);
		Assert.False(again.isAutogenerated);
		Assert.False(again.GetComponent<Magnet>().isSuck);
		Assert.Equal(2, Player.sharedPlayer().coin);

		Coin placed = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin").GetComponent<Coin>();
		again.isAutogenerated = true;
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_ON_REMOVE_AUTOGENERATED_COIN);
		Assert.False(again.gameObject.activeSelf);
		Assert.True(placed.gameObject.activeSelf);
	}

	[Fact]
	public void TheRunnersModelBlinksWhileInvincible()
	{
		Player player = Run();
		// Attaches the renderer under body, which is child 0 of the model at index 3.
		GameObject turnerObject = Child(player.transform.GetChild(3).GetChild(0), "character");
		turnerObject.AddComponent<SwitchLaneParticleTurner>();
		Renderer body = turnerObject.AddComponent<Renderer>();
		EngineLoop.Step();

		player.InvincibleStart(1f);
		List<bool> shown = new List<bool>();
		// Samples the renderer over 30 frames of a one-second invincibility. Both states must
		// appear, showing the model blinks.
		for (int i = 0; i < 30; i++)
		{
			EngineLoop.Step();
			shown.Add(body.enabled);
		}
		Assert.Contains(false, shown);
		Assert.Contains(true, shown);
		// Once invincibility ends, the renderer must be left on after 10 more frames.
		Assert.True(EngineLoop.RunUntil(() => !player.isInvincible(), 120));
		EngineLoop.Run(10);
		Assert.True(body.enabled);
	}
}
