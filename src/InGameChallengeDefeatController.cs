/*
 * Runs the challenge-mode defeat page. Start subscribes this object to the defeat show and hide
 * notifications. The show path closes the timed challenge analytics event with a failed result and
 * the badge level. It credits the coins from the last game, fades in the page and spawns a
 * particle effect on it. It may also clear active tools, and under one first-time condition it
 * starts guide step 31.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class InGameChallengeDefeatController: MonoBehaviour {

		// Use this for initialization
		void Start () {
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_SHOW);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_HIDE);
		}
		
		public void InGameChallengeDefeatPageShow() {
		int loopTeamBadgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
		IDictionary<string, string> challengeParmsFailDic = new Dictionary<string, string>();
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_IS_SUCCESS", false.ToString());
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_BADGE_LEVEL", loopTeamBadgeLevel.ToString());
		FlurryAgent.endTimedEvent("START_GAME_FLURRY_AGENT_CHALLENGE_MODE", challengeParmsFailDic);
		// SetGetCoinInGame runs before the last game's gain is read and added to the coin total.
		Player.sharedPlayer().SetGetCoinInGame();
		int extraGetCoinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(extraGetCoinCount);
		transform.GetChild(0).gameObject.SetActive(true);
		// Prop's third argument false makes alpha an absolute target: the sprite goes to fully
		// opaque over 1.5 s.
		HOTween.To(transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UISprite>(),1.5f,
			           new TweenParms().Prop("alpha", 1, false)
			           .Ease(EaseType.Linear)
			           );
		
		GameObject playingUIGameObject = GameObject.Find("PlayingUI");
		GameObject card = Instantiate(Resources.Load("particles/tiaozhanshibai")) as GameObject;
		// Parented to the page root with unit scale and zero local position, so the effect appears
		// with the page and hides along with it.
		card.transform.parent = transform.GetChild(0);
		card.transform.localScale = Vector3.one;
		card.transform.localPosition = Vector3.zero;
		
		// Checks the first child of index 8 and hides index 7. The success page checks 7 and hides
		// 8.
		if (playingUIGameObject.transform.GetChild(0).GetChild(0).GetChild(8).GetChild(0).gameObject.activeSelf) {
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
			playingUIGameObject.transform.GetChild(0).GetChild(0).GetChild(7).gameObject.SetActive(false);
		}
			// All four conditions must hold: guide 31 not yet shown, badge level 1, no guide
			// running (index -1) and badge task index 0. Only then does it set guide 31, start the
			// finger prompt and set the challenge ball count to 2.
			if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(31) && (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() == 1) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 && ServiceFactory.SharedFactory.GetBadgeService().GetCurrentBadgeTaskActiveIndex() == 0)
			{
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(31);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
				ServiceFactory.SharedFactory.GetUserInfoService().SetChallangeBallCount(2);
			}
	}
	
	public void InGameChallengeDefeatPageHide() {
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
