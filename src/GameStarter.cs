/*
 * Starts a game run from the UI. For the stamina-costing modes it spends one stamina and plays
 * water-drop and splash effects for about 1.2 s. It then sets the game mode, resets tasks, logs
 * analytics and asynchronously loads scene sceneRoadBlock_Delete. MyButton.isFreeze is set on
 * entry and cleared on every path: at once when stamina is short, otherwise when the start
 * sequence begins. An instance created through SharedGameStarter is marked DontDestroyOnLoad, so
 * the scene load it starts does not destroy it. ReturnUI loads UI_0320_Final the same way.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameStarter : MonoBehaviour
{
	/// <summary>
	/// Found on each StartGame call. Its first child is the loading overlay switched on just before
	/// the scene load, so StartGame must run before StartGameAfterTexiao.
	/// </summary>
	private GameObject preloader;

	private static GameStarter _sharedInstance = null;
	public static GameStarter SharedGameStarter
	{
		get 
		{
			// Unity's bool test is also false for a destroyed component, so a destroyed instance
			// is replaced by a new one on a fresh object.
			if(!_sharedInstance)
			{
				GameObject gameStarter = new GameObject("Default GameStarter");
				DontDestroyOnLoad(gameStarter);
				_sharedInstance = gameStarter.AddComponent<GameStarter>();	
			}
			return _sharedInstance;
		}
	}
	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// Modes 2, 8 and 16 cost stamina only once the guide index is -1; with under 1 stamina they
	/// return with nothing started and MyButton unfrozen. Other modes, or a guide still running,
	/// start at once.
	/// </summary>
	public void StartGame(int gameMode, bool isWeekEvent = false)
	{
		MyButton.isFreeze = true;
		preloader = GameObject.Find("UIPreLoader").gameObject;
		if (gameMode == GameModeService.NORMAL_MODE || gameMode == GameModeService.EVENT_MODE || gameMode == GameModeService.PUSH_MAP_MODE)
		{
			// Only guide index -1 charges stamina. With any other index these modes skip the
			// charge and effects and fall through to start at once.
			if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
			{
				if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount()>=1)
				{
					// Week events still play the button effects and wait, but spend no stamina and
					// leave the countdown alone.
					if (!isWeekEvent)
					{
						ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(-1, true);
						ServiceFactory.SharedFactory.GetTimeService().ResetCountDown(UserInfoService.CD_STRENGTH_KEY);
					}
					StartCoroutine(ReduceStaminaTexiao(gameMode, isWeekEvent));
				}
				else
				{
					MyButton.isFreeze = false;
				}
				// Both branches return here, so when stamina suffices StartGameAfterTexiao runs
				// once, later, from the coroutine.
				return;
			}
		}
		StartGameAfterTexiao(gameMode);
	}
	//减少体力后的表现
	private void StartGameAfterTexiao(int gameMode)
	{
		preloader.transform.GetChild(0).gameObject.SetActive(true);
		MyButton.isFreeze = false;
		
		//set game mode
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(gameMode);
		if (gameMode == GameModeService.PUSH_MAP_MODE)
		{
			ServiceFactory.SharedFactory.GetGameModeService().SetIstOpushMap(true);
			int mapTestTypeIndex = ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep();
			// The analytics event is sent only when the push-map task step is not 0.
			if (mapTestTypeIndex != 0)
			{
				IDictionary<string, string> gameData = new Dictionary<string, string>();
				gameData.Add("PUSH_MAP_GAME_LEVEL", mapTestTypeIndex.ToString());
				FlurryAgent.logEvent("GO_IN_TO_PUSH_MAP_GAME", gameData, false);
			}
		}
		ServiceFactory.SharedFactory.GetTaskService().ResetDisposableTasks();
	
		// Guide index 0 skips the classic-game KPI. Any other value, including -1, counts one and
		// flushes prefs at once, before the scene changes.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0)
		{
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_STAR_GAME_CLASSIC, 1);
			PreviewLabs.PlayerPrefs.Flush();
			
			Debug.Log("Add Classic");
		}
		// The scroll view list is static, so it is cleared here before the scene that filled it is
		// replaced.
		ScrollViewContainer.scrollViews.Clear();
		
		//flurryagent start
		
		if (gameMode == GameModeService.NORMAL_MODE)
		{
			FlurryAgent.logEvent("START_GAME_FLURRY_AGENT_NORMAL_MODE",null,true);
		}
		else if(gameMode == GameModeService.EVENT_MODE)
		{
			FlurryAgent.logEvent("START_GAME_FLURRY_AGENT_EVENT_MODE",null,true);
		}
		else if(gameMode == GameModeService.CHALLANGE_MODE)
		{
			FlurryAgent.logEvent("START_GAME_FLURRY_AGENT_CHALLENGE_MODE",null,true);
		}
		StartCoroutine(GotoLoadScene());
	}
	//减少体力的特效
	private IEnumerator ReduceStaminaTexiao(int gameMode, bool isWeekEvent = false)
	{
		GameObject texiao = null;
		if (!isWeekEvent)
		{
			//文字特效
			texiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/shuidixiaoshi"));
			GameObject texiaoParent = GameObject.Find("TotalWater").transform.gameObject;
			texiao.transform.parent = texiaoParent.transform;
			texiao.transform.localScale = Vector3.one;
			int waterCount = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
			if (waterCount < 5)
			{
				// Water icons sit 24 units apart from x = -256.5. The count is read after the
				// spend, so 3 left gives -256.5 + 72 = -184.5. From 5 up, x stays at -160.5, the
				// slot for count 4.
				texiao.transform.localPosition = new Vector3(-256.5f + waterCount*24, 517.4894f, -0.4999981f);
			}
			else
			{
				texiao.transform.localPosition = new Vector3(-160.5f, 517.4894f, -0.4999981f);
			}
		}
		UIAudioController.sharedUIAudio().StartGameAudio.Play();
		// Observers redraw the stamina display after the spend.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT);
		//点击游戏模块的表现特效
		GameObject shuidifankuitexiao = null;
		GameObject shuidifankuitexiaochufa = null;
		GameObject shuidifankuitexiaoParent = null;
		Vector3 waterPosion = new Vector3(0,0,0);
		Vector3 fankuiPosion = new Vector3(0,-377,0);
		
		// Callers from StartGame reach this coroutine only with these three modes, so the else
		// branch below handles EVENT_MODE.
		if (gameMode == GameModeService.NORMAL_MODE || gameMode == GameModeService.EVENT_MODE || gameMode == GameModeService.PUSH_MAP_MODE)
		{
			//Activy 1:
			if (gameMode == GameModeService.NORMAL_MODE)
			{
				shuidifankuitexiaoParent = GameObject.Find("1-startButton").transform.gameObject;
			}
			else if (gameMode == GameModeService.PUSH_MAP_MODE)
			{
				shuidifankuitexiaoParent = GameObject.Find("1-startButton").transform.gameObject;
		
				fankuiPosion = new Vector3(12,-345,0);
				waterPosion = new Vector3(12,0,0);
			}
			//Activy 2:
			else
			{
				shuidifankuitexiaoParent = GameObject.Find("1-StartControl").transform.gameObject;
				fankuiPosion = new Vector3(20,-330,0);
				waterPosion = new Vector3(18f, 0,0);
			}
			if (!isWeekEvent)
			{
				shuidifankuitexiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/shuidianniufankui"));
			
				// An empty holder under the button carries the water offset, so the effect itself
				// keeps a zero local position.
				GameObject shuidifankuitexiaofulei = (GameObject) GameObject.Instantiate(new GameObject());
				
				shuidifankuitexiaofulei.transform.parent = shuidifankuitexiaoParent.transform;
				shuidifankuitexiaofulei.transform.localScale = Vector3.one;
				shuidifankuitexiao.transform.parent = shuidifankuitexiaofulei.transform;
				shuidifankuitexiao.transform.localScale = Vector3.one;
				shuidifankuitexiaofulei.transform.localPosition = waterPosion;
				//水滴的print层级是第500层 前面的界面层级是2000-3000 所以水滴的z坐标要大于-2000 这里设置为-300
				shuidifankuitexiao.transform.FindChild("WaterDot_NGUI").localPosition = new Vector3(0,0,-300);
			}
			// The drop plays for 0.6 s before the splash appears. With the wait below, these modes
			// pause 1.2 s in total.
			yield return new WaitForSeconds(0.6f);
		
			shuidifankuitexiaochufa = (GameObject)GameObject.Instantiate(Resources.Load("particles/kaishiyouxicufa"));
			shuidifankuitexiaochufa.transform.parent = shuidifankuitexiaoParent.transform;
			shuidifankuitexiaochufa.transform.localScale = Vector3.one;
			shuidifankuitexiaochufa.transform.localPosition = fankuiPosion;
			shuidifankuitexiaochufa.transform.FindChild("Particle System").localPosition = new Vector3(0,0,-300);
			//Particle System Blue Splash prefab print层级是第500层 前面的界面层级是2000-3000 所以水滴的z坐标要大于-2000 这里设置为-300
		}
		yield return new WaitForSeconds(0.6f);
		
		//实际开始游戏
		preloader.transform.GetChild(0).gameObject.SetActive(true);
		// On week events texiao is still null here, since no drop effect was made.
		GameObject.Destroy(texiao);
		if (shuidifankuitexiao != null)
		{
			GameObject.Destroy(shuidifankuitexiao);
		}
		if (shuidifankuitexiaochufa != null)
		{
			GameObject.Destroy(shuidifankuitexiaochufa);
		}
		// Input is unfrozen before the start sequence, which clears the flag again itself.
		MyButton.isFreeze = false;
		StartGameAfterTexiao(gameMode);
	}
	private IEnumerator GotoLoadScene()
	{
		yield return new WaitForSeconds(0.05f);
		AsyncOperation async = Application.LoadLevelAsync("sceneRoadBlock_Delete");
		yield return async;
	}
	public void ReturnUI()
	{	
		Debug.Log(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()+"ccccccccccccccccccccc");
		StartCoroutine(GotoLoadUI());
	}
	public IEnumerator GotoLoadUI()
	{
	    yield return new WaitForSeconds(0.05f);
		AsyncOperation async =  Application.LoadLevelAsync("UI_0320_Final");
		yield return async;
	}
}
