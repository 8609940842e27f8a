/*
 * Runs the challenge-mode success page, the winning counterpart of the defeat page. It subscribes
 * to the page show and hide notifications in Start. Showing it ends the timed challenge event with
 * a success flag and the badge level, and credits the last game's coins. It plays the success
 * sound, takes control from the player and fades in the page with a particle effect. It may clear
 * active tools, and ends by flushing PreviewLabs PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
public class InGameChallengeSucceedController : MonoBehaviour {

		// Use this for initialization
		void Start () {
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_PAGE_HIDE);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		public void InGameTaskSucceedPageShow() {
		int loopTeamBadgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
		IDictionary<string, string> challengeParmsFailDic = new Dictionary<string, string>();
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_IS_SUCCESS", true.ToString());
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_BADGE_LEVEL", loopTeamBadgeLevel.ToString());
		FlurryAgent.endTimedEvent("START_GAME_FLURRY_AGENT_CHALLENGE_MODE", challengeParmsFailDic);
		Player.sharedPlayer().SetGetCoinInGame();
		int extraGetCoinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(extraGetCoinCount);
		transform.GetChild(0).gameObject.SetActive(true);
		Player.sharedPlayer().ChallengeSuccessAudio.Play();

		// While isControl is false, a pending grade-up click in GradeUpControl.Update is not
		// applied.
		Player.sharedPlayer().isControl = false;
		// Absolute alpha tween to 1 over 1.5 s, linear.
		HOTween.To(transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UISprite>(),1.5f,
			           new TweenParms().Prop("alpha", 1, false)
			           .Ease(EaseType.Linear)
			           );
		
		GameObject playingUIGameObject = GameObject.Find("PlayingUI");
		GameObject card = Instantiate(Resources.Load("particles/tiaozhanchenggong")) as GameObject;
		card.transform.parent = transform.GetChild(0);
		card.transform.localScale = Vector3.one;
		card.transform.localPosition = Vector3.zero;

		// The indices are swapped relative to the defeat page: this checks 7's first child and
		// hides 8.
		if (playingUIGameObject.transform.GetChild(0).GetChild(0).GetChild(7).GetChild(0).gameObject.activeSelf) {
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
			playingUIGameObject.transform.GetChild(0).GetChild(0).GetChild(8).gameObject.SetActive(false);
		}

		// Forces the stored preferences to be written out after the coin credit above.
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public void InGameTaskSucceedPageHide() {
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
