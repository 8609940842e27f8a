/*
 * Runs the main-task success page. It subscribes to its show and hide notifications in Start. On
 * show it ends the challenge analytics event with success and the badge level, credits the last
 * game's coins and plays the map-success sound. It fades in the page sprite and takes control from
 * the player. Unlike the challenge pages, it spawns no effect and posts the kill-tools
 * notification unconditionally, then flushes PreviewLabs PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
public class InGameMainSucceedControll : MonoBehaviour {

		// Use this for initialization
		void Start () {
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_MAIN_TASK_SUCCED_PAGE_SHOW);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_MAIN_TASK_SUCCED_PAGE_HIDE);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		public void InGameMainTaskSucceedPageShow() {
		int loopTeamBadgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
		IDictionary<string, string> challengeParmsFailDic = new Dictionary<string, string>();
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_IS_SUCCESS", true.ToString());
		challengeParmsFailDic.Add("CHALLENGE_FLURRY_AGENT_COMPLETE_BADGE_LEVEL", loopTeamBadgeLevel.ToString());
		FlurryAgent.endTimedEvent("START_GAME_FLURRY_AGENT_CHALLENGE_MODE", challengeParmsFailDic);
		Player.sharedPlayer().SetGetCoinInGame();
		int extraGetCoinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(extraGetCoinCount);
		transform.GetChild(0).gameObject.SetActive(true);
		Player.sharedPlayer().PushMapSuccessAudio.Play();
		// The faded sprite is child 1 of the page root itself, one level shallower than on the
		// challenge pages.
		HOTween.To(transform.GetChild(0).GetChild(1).GetComponent<UISprite>(),1.5f,
			           new TweenParms().Prop("alpha", 1, false)
			           .Ease(EaseType.Linear)
			           );
		Player.sharedPlayer().isControl = false;
		GameObject playingUIGameObject = GameObject.Find("PlayingUI");
			
		// Sent every time, with no check of the playing UI.
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public void InGameMianTaskSucceedPageHide() {
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
