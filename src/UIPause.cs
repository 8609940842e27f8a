/*
 * Runs the pause screen. PauseGame freezes Time.timeScale and posts notifications that pause tool
 * timers, show the pause page and pause particles. ReturnGame restores the time scale and plays a
 * countdown effect, and two seconds later WaitReturnGame posts the matching resume notifications.
 * isPaues records the paused state, and isPlay blocks a second resume while that wait runs. The
 * component also handles restart, return to menu, rebirth and going to results, and pauses on its
 * own when the application is backgrounded.
 */
using UnityEngine;
using System.Collections;

public class UIPause : MonoBehaviour {
	private NotificationCenter pauseCenter;
	public bool isPaues=false;
	public bool isPlay = false;
	public GameObject pauseWindow;
	private GameObject preloader;

	void Start(){
		pauseCenter=NotificationCenter.DefaultCenter;
		NotificationCenter.DefaultCenter.AddObserver(this , NotificationConstant.INGAME_GOTO_RESULT);//gotoresult

		pauseWindow=this.gameObject;
		// The preloader is reached through a fixed child chain under PopUpUIRoot; Restart and
		// BackToMenu activate it.
		preloader = GameObject.Find("PopUpUIRoot").transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
		pauseWindow.SetActive(true);

		// A guide index other than -1 disables the window's collider and hides its first two
		// children.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1)
		{
			pauseWindow.GetComponent<BoxCollider>().enabled = false;
			pauseWindow.transform.GetChild(0).gameObject.SetActive( false );
			pauseWindow.transform.GetChild(1).gameObject.SetActive( false );
		}

		gameObject.AddComponent<Profiler>();
		gameObject.AddComponent<LevelIntegrityCheck>();
		gameObject.AddComponent<FindCompentInNowScence>();

	}

	void Update(){

	}

    void OnApplicationPause(bool pauseStatus)
    {
        // Pauses on backgrounding only outside the guide, and only if none of the three overlay
        // children checked below is showing, no resume countdown is running and boss mode is off.
        if (pauseStatus && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
        {
            GameObject playingUI = GameObject.Find("PlayingUI");
            if (!playingUI.transform.GetChild(0).GetChild(0).GetChild(7).GetChild(0).gameObject.activeSelf
            && !playingUI.transform.GetChild(0).GetChild(0).GetChild(8).GetChild(0).gameObject.activeSelf
            && !isPlay
			&& !playingUI.transform.GetChild(0).GetChild(0).GetChild(15).GetChild(0).gameObject.activeSelf
                && !Player.sharedPlayer().GetIsBossMod())
            {
                PauseGame();
            }
        }
    }

	void TogglePause(){
		MeshCollider meshCollider = GetComponent<FindCompentInNowScence> ().GetComponentPathInSence<MeshCollider> ();
		Animation ani = GetComponent<FindCompentInNowScence> ().GetComponentPathInSence<Animation> ();

		if(!isPaues)
		{
			if(GeneralControler.cheatsList != null)
			{
                GeneralControler.cheatsList.Clear();
			}
			PauseGame();
		}else if(isPaues){
			ReturnGame();
		}
	}

	public void PauseGame(){
        // During the death animation no flag or notification below changes.
        if (Player.sharedPlayer().inDieAnimation)
            return;
		Time.timeScale=0;
        NarrowlyDodgeController.isPause = true;
		isPaues=true;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_PAUSE);
		pauseCenter.PostNotification(this,NotificationConstant.INGAME_PAUSE_GAME , null);

		pauseCenter.PostNotification (this,NotificationConstant.INGAME_PAUSE_PAGE_SHOW);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.PAUSE_PARTICEL);
	}

	public void ReturnGame(){
		// isPlay stays true until WaitReturnGame finishes, so repeated resume requests during
		// those two seconds are ignored.
		if(isPlay){
			return;
		}
		isPlay=true;
        pauseCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);

        // The time scale must be 1 again before the coroutine starts, because its WaitForSeconds
        // runs on scaled time and would never finish at 0.
        Time.timeScale = 1;
        GameObject playingUI = GameObject.Find("PlayingUI");
        Player.sharedPlayer().DaojishiAudio.Play();
        GameObject obj = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/daojishi");
        obj.transform.parent = playingUI.transform.GetChild(0).GetChild(0);
        obj.transform.localScale = Vector3.one;
        // The countdown effect sits 260 units above the centre of the playing UI container and
        // goes back to the pool after gameplay resumes.
        obj.transform.localPosition = new Vector3(0, 260, 0);
        obj.transform.localRotation = Quaternion.identity;
        StartCoroutine(WaitReturnGame(obj));
	}
	
	void Restart () {
		pauseCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);
		preloader.SetActive(true);
		int currentGameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
		GameStarter.SharedGameStarter.StartGame(currentGameMode, false);
	}
	
	public void BackToMenu () {
		pauseCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_PAGE_HIDE);
		preloader.SetActive(true);
		Time.timeScale = 1;
		GotoLoadUI();
	}
	
	void GotoLoadUI () {
        GameStarter.SharedGameStarter.ReturnUI();
	}
	
	void Rebirth () {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
		Player.sharedPlayer().InvincibleStart(3f, true);
	}
	
	void GotoResult () {
		Time.timeScale = 1.0f;
		// In challenge mode the run ends on the defeat page; in other modes the rebirth page is
		// hidden and the player dies directly.
		if( ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE )
		{
			pauseCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);
			pauseCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME , null );
			Player.sharedPlayer().ActualDie();
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_SHOW);
			Debug.Log("<color=teal>uppppppppppppp</color> ");
		} else {
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);
			Player.sharedPlayer().ActualDie();
			Debug.Log("<color=teal>downnnnnnnnnnnnnnnn</color> ");
		}
	}
	
	IEnumerator WaitReturnGame(GameObject ob){
		// The gameplay flags and resume notifications wait for 2 seconds of scaled time while the
		// countdown effect plays.
		yield return new WaitForSeconds(2);

        isPaues = false;

        NarrowlyDodgeController.isPause = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);

		pauseCenter.PostNotification(this,NotificationConstant.INGAME_RETURN_GAME , null );

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.PLAY_PARTICEL);
		isPlay=false;
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(ob, 1);
	}

}
