/*
 * Controls the start-of-run rush button. In the non-challenge modes it shows the button only when
 * the player owns DIE_RUSH tools, and hides it after a 7-second shrinking timer. A click sets a
 * flag, and Update waits until the player has control, then triggers DeathRush, uses up a tool and
 * logs the use. A free rush granted by the skill service fires automatically once control starts,
 * and consumes no tool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class StartRushController : MonoBehaviour {

    bool isStartRushClicked = false;
    UISprite timeSlier;
    /// <summary>
    /// Seconds the button stays up before the slider tween hides it.
    /// </summary>
    float time = 7f;
    Tweener sliderTweenr;

    /// <summary>
    /// Used for the parent's position when the player owns no SCORE_MULTIPLIER_UP tools.
    /// </summary>
    Vector3 startPostion = new Vector3(0f, -420f, 0f);

    /// <summary>
    /// Skill-service grant of one rush that needs no tool. It stays false in challenge mode because
    /// Start never sets it there.
    /// </summary>
    bool isCanRushWithoutIcon = false;


	// Use this for initialization
	void Start () {


        // Assumes a fixed hierarchy four levels deep under the button, ending in the timer sprite.
        timeSlier = transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();



        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {

            // Challenge mode hides the button and skips every tool check, so no rush can start
            // from this controller.
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {

            int RushCount = CheckStartRushCount();

            int GradeUpCount = CheckGradeUpCount();
            if (GradeUpCount == 0)
            {

                transform.parent.localPosition = startPostion;

            }

            // Hidden first, then shown only when at least one DIE_RUSH tool exists.
            transform.GetChild(0).gameObject.SetActive(false);
            if (RushCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(true);
                StartRushButtonShow();


            }



            isCanRushWithoutIcon = ServiceFactory.SharedFactory.GetSkillService().GetIfcanDierushFromMyserious();




        }
	
	}
	
	// Update is called once per frame
	void Update () {

        // A click is held until the player has control, so clicking early only delays the rush.
        if (isStartRushClicked&&Player.sharedPlayer().isControl)
        {
            Player.sharedPlayer().DeathRush();
            isStartRushClicked = false;
            if (!isCanRushWithoutIcon)
            {
                // Uses up one DIE_RUSH tool only for a paid rush, and sends the task KPI and the
                // Flurry event only in that case.
                ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.DIE_RUSH, -1);


                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_START_SPRINT_USE, 1);

                //--------------   flurry  stat point  ------------------

                IDictionary<string, string> parameter = new Dictionary<string, string>();

                
                  parameter.Add("TOOL_FLURRY_AGENT_USE_TOOL_TYPE", TOOL_TYPE.DIE_RUSH.ToString());

                

                  FlurryAgent.logEvent("TOOL_FLURRY_AGENT_USE_TOOL", parameter, false);

            }
            // Cleared after a click as well, so a free grant can't fire a second rush.
            isCanRushWithoutIcon = false;
        }
        else if (isCanRushWithoutIcon)
        {
            // Free rush without a click: fires on the first frame the player exists and has
            // control, and only counts toward the task.
            if (Player.sharedPlayer() != null && Player.sharedPlayer().isControl)
            {
                Player.sharedPlayer().DeathRush();
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_START_SPRINT_USE, 1);
                isCanRushWithoutIcon = false;
                transform.GetChild(0).gameObject.SetActive(false);
            }

        }
	
	}

    /// <summary>
    /// Button handler: plays audio, flags the rush for Update and spawns a feedback particle under
    /// the button.
    /// </summary>
    public void StartRushToGo()
    {
        Player.sharedPlayer().fireWorkAudio.Play();
        isStartRushClicked = true;

        GameObject fx = Instantiate(Resources.Load("particles/kaijudaojufankui")) as GameObject;
        fx.transform.parent = transform.GetChild(0);
        fx.transform.localScale = new Vector3(1f, 1f, 1f);
        // Placed at z 1000, set in front of the button's other children.
        fx.transform.localPosition = new Vector3(0f, 0f, 1000);


        StartCoroutine(WaitPlayFX(fx));

      


    }

    /// <summary>
    /// Waits 0.1 seconds before hiding the button, then 2 more before destroying the particle. The
    /// particle is a child of the button, so hiding the button hides it too.
    /// </summary>
    IEnumerator WaitPlayFX(GameObject fx)
    {
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);

        Destroy(fx);


    }


    public int CheckStartRushCount()
    {
        int num = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH);

        return num;
        

    }

    public int CheckGradeUpCount()
    {
        int num = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP);

        return num;
    }


    public void StartRushButtonShow()
    {
        // Shrinks the sprite width to 18 in a straight line over 7 seconds, then hides the button
        // through StartRushButtonHide.
        sliderTweenr = HOTween.To(timeSlier, time, new TweenParms().Prop("width",18,false).Ease(EaseType.Linear).OnComplete(StartRushButtonHide));
        
    }

    public void StartRushButtonHide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
