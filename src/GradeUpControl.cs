/*
 * Shows a timed score-multiplier button at the start of a run when the player owns that tool, and
 * spends the tool once the player can act. Start finds the countdown sprite and hides the button.
 * In challenge mode it returns early; otherwise it shows the button and shrinks the sprite over
 * seven seconds, and the button hides when that tween completes. GradeUpToGo only raises a flag
 * and plays feedback. Update later consumes the flag, on the first frame Player.isControl is true,
 * to start the bonus, take one tool away and log analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class GradeUpControl: MonoBehaviour {
	/// <summary>
	/// Set by GradeUpToGo and cleared in Update, so a click made while the player has no control
	/// waits instead of being lost.
	/// </summary>
	private bool isGradeUpClicked;
	
	private UISprite timeSlier;
	
	private Tweener sliderTweenr;
	
	/// <summary>
	/// Seconds the countdown sprite takes to reach its final width before the button hides.
	/// </summary>
	private float time = 7.0f;
	
	private Vector3 startPostion = new Vector3(0,-420,0);
	void Start(){
		// Reaches four levels below the first child, so reordering the prefab's children breaks
		// this lookup.
		timeSlier = transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
		transform.GetChild(0).gameObject.SetActive(false);
		if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE) {
			transform.GetChild(0).gameObject.SetActive(false);
			return ;
		}
		int gradeUpCount = CheckGradeUpCount();
		int startCount = CheckStartRushCount();
		// With no DIE_RUSH tools owned, the whole parent is moved to (0,-420,0).
		if (startCount == 0){
			transform.parent.localPosition = startPostion;
		}
		if (gradeUpCount > 0){
			transform.GetChild(0).gameObject.SetActive(true);
			GradeUpButtonShow();
		}
	}
	void Update(){
		// Clearing the flag inside this block makes each click apply the bonus and the tool
		// decrement only once.
		if ( isGradeUpClicked && Player.sharedPlayer().isControl) {
				Player.sharedPlayer().StartScoreMultiplierBonus();
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH);
				isGradeUpClicked = false;
				Debug.LogError("1231312231");
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP, -1);
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SCORE_UP_EFFECTION, 1);
				IDictionary<string,string> dic = new Dictionary<string,string>();
				dic.Add("TOOL_FLURRY_AGENT_USE_TOOL_TYPE", TOOL_TYPE.SCORE_MULTIPLIER_UP.ToString());
				FlurryAgent.logEvent("TOOL_FLURRY_AGENT_USE_TOOL", dic, false);
		}
	}
	
	/// <summary>
	/// Spawns a particle effect under the button, 1000 units forward in z. WaitPlayFX then hides
	/// the button after 0.1 s and destroys the effect 2 s later.
	/// </summary>
	public void GradeUpToGo(){
		isGradeUpClicked = true;
		Player.sharedPlayer().fireWorkAudio.Play();
		Player.sharedPlayer().isUseGradeUp = true;
		GameObject card = Instantiate(Resources.Load("particles/kaijudaojufankui")) as GameObject;
		card.transform.parent = transform.GetChild(0);
		card.transform.localScale = new Vector3(1,1,1);
		card.transform.localPosition = new Vector3(0,0,1000);
		StartCoroutine(WaitPlayFX(card));
	}
	
	public int CheckGradeUpCount(){
		int gradeUpCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP);
		return gradeUpCount;
	}
	
	public int CheckStartRushCount(){
		int startCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH);
		return startCount;
	}
	
	/// <summary>
	/// Linearly tweens the sprite width to 18 over `time` seconds, then calls GradeUpButtonHide.
	/// </summary>
	public void GradeUpButtonShow(){
		sliderTweenr = HOTween.To(timeSlier, time, new TweenParms().
			                      Prop ("width",18).Ease(EaseType.Linear).OnComplete(GradeUpButtonHide));
	}
	
	public void GradeUpButtonHide(){
		transform.GetChild(0).gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The effect is a child of the button, so it is hidden at 0.1 s along with the button, then
	/// destroyed at about 2.1 s.
	/// </summary>
	IEnumerator WaitPlayFX(GameObject fx){
		yield return new WaitForSeconds(0.1f);
		
		transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		Destroy (fx);
	}
}
