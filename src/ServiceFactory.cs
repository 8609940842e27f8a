/*
 * Acts as a single, lazily created provider of the game's data services. It lives as a component
 * on a GameObject that is built on first access and kept across scene loads. Most getters create
 * their service on first call and cache it in an instance field. The card, event, skill, sign-in
 * and guide getters also run a loading call once, at creation. The user info, task and reward
 * services come from those classes' own static instances. The user service is built anew on every
 * call. ResetServiceFactory stops the stores and the pulse, then destroys the object, so the next
 * access starts with fresh service instances.
 */
using UnityEngine;
using PreviewLabs;

public class ServiceFactory : MonoBehaviour
{
	public ServiceFactory ()
	{
	}
	
	private static string FIRST_DELETE_ALL_KEY="FIRST_DELETE_ALL_KEY";
	public static bool isUsedLevelNodeDataFromByte=true;
	
	/// <summary>
	/// Teardown order matters: the player prefs flushing and the user info service are stopped
	/// while the factory still exists. Only then is the static reference cleared and the GameObject
	/// destroyed, and the task service's own static state reset last.
	/// </summary>
	public static void ResetServiceFactory(){
		
		PreviewLabs.PlayerPrefs.StopFlush();
		// These calls read SharedFactory. If no factory exists yet, one is created here only to be
		// destroyed a few lines below.
		ServiceFactory.SharedFactory.GetUserInfoService().StopPulse();
		ServiceFactory.SharedFactory.GetUserInfoService().Stop();
		
		// Clearing the static reference lets the next SharedFactory read build a new factory.
		// Because cached services live in instance fields, they are rebuilt too.
		_sharedInstance=null;
		GameObject.DestroyImmediate(factoryObject);
		
		TaskService.ResetTaskService();
	}
	
	public static ServiceFactory SharedFactory{
		get{
			// Unity's bool conversion on a component treats a destroyed instance as false, not
			// just a null reference. A factory destroyed elsewhere is therefore also recreated
			// here.
			if(!_sharedInstance){
				
				// add a service factory instance to the scene
				factoryObject=new GameObject("Default Factory");
				// Keeps the factory and its cached services alive when scenes change, so every
				// scene shares one set.
				DontDestroyOnLoad(factoryObject);
				
				_sharedInstance=factoryObject.AddComponent<ServiceFactory>();
				
				// Encryption of the player prefs store is switched on only when the factory is
				// first created.
				PreviewLabs.PlayerPrefs.EnableEncryption(true);
				
			}
			return _sharedInstance;
		}
	}
	
	private static ServiceFactory _sharedInstance;
	
	/************
	 * Data Service Factory
	 */
	#region
	private ITailService tailServiceInstance;
	private ICardService cardServiceInstance;
	private IGameDataService gameDataServiceInstance;
	private ILineUpService lineUpServiceInstance;
	private IEventService eventServiceInstance;
	private ISkillService skillServerInstance;
	private IEventLocalService eventLocalServiceInstance;
	private IEventMarketService eventMarketServiceInstance;
	private IMailService mailServiceInstance;
	private IPetService petServiceInstance;
	private IChallangeBallService challangeBallServiceInstance;
	private IToolService toolServiceInstance;
	private IGuideService guideServiceInstance;
	private IGuideCheckService guideCheckServiceInstance;
	private ISignInService signInServiceInstance;
	private IGameModeService gameModeServiceInstance;
	private IBadgeService badgeServiceInstance;
	private ITimeService timeServiceInstance;
	
	private IGaltaLorService galtaLorServiceInstance;
	
	private IGamePatternStringServer gamePatternStringServer;
	
	private DownLoadServer downLoadServerInstance;
	
	/// <summary>
	/// Returns the static isPostTalkingData flag, which starts false, so pause handling does
	/// nothing until that flag is set.
	/// </summary>
	public bool GetIsCanTalkingData (){
		return isPostTalkingData;
	}
	
	/// <summary>
	/// Unity calls this with true when the app is paused and false when it resumes. The analytics
	/// session ends on pause. On resume it restarts and the account is set to the device id.
	/// </summary>
	void OnApplicationPause (bool pauseStatus){
		
		if (ServiceFactory.SharedFactory.GetIsCanTalkingData ()) {
			
			if (pauseStatus) {
				TalkingDataGA.OnEnd ();
			
			} else {
				TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID", "fir");
				TDGAAccount.SetAccount (TalkingDataGA.GetDeviceId ());
			
			}
		
		}
		
	}
	
	
	
	
	static GameObject factoryObject;
	public static bool isPostTalkingData=false;
	
	/// <summary>
	/// Cards are refreshed once, when the service is first built. Later calls return the cached
	/// instance without refreshing.
	/// </summary>
	public ICardService GetCardService ()
	{
		if (cardServiceInstance == null) {
			cardServiceInstance = new CardService ();
			cardServiceInstance.RefreshCards ();
		}
		return cardServiceInstance;
	}
	
	public ITailService GetTailService ()
	{
		if (tailServiceInstance == null)
			tailServiceInstance = new TailService ();
		return tailServiceInstance;
	}
	public IPetService GetPetDataService ()
	{
		if (petServiceInstance == null)
			petServiceInstance = new PetService ();
		return petServiceInstance;
	}
	
	public IGameDataService GetGameDataService ()
	{
		if (gameDataServiceInstance == null)
			gameDataServiceInstance = new GameDataService ();
		return gameDataServiceInstance;
	}
	
	/// <summary>
	/// Caches whatever DownLoadServer.GetInstance returns on the first call.
	/// </summary>
	public DownLoadServer GetDownLoadServer ()
	{
		if (downLoadServerInstance == null)
			downLoadServerInstance = DownLoadServer.GetInstance ();
		return downLoadServerInstance;
	}
	
	
	/// <summary>
	/// Not cached in this factory. It always delegates to the static UserInfoService instance, so
	/// it outlives a factory reset.
	/// </summary>
	public IUserInfoService GetUserInfoService ()
	{
		return UserInfoService.SharedUserInfoService;
	}
	
	public ILineUpService GetLineUpService ()
	{
		if (lineUpServiceInstance == null)
			lineUpServiceInstance = new LineUpService ();
		return lineUpServiceInstance;
	}
	
	/// <summary>
	/// All event info is loaded once, on first access.
	/// </summary>
	public IEventService GetEventService ()
	{
		if (eventServiceInstance == null) {
			eventServiceInstance = new EventService ();
			eventServiceInstance.LoadAllEventInfo ();
		}
		return eventServiceInstance;
	}
	
	/// <summary>
	/// Both the skill list and the buff list are loaded once, on first access, before the service
	/// is handed out.
	/// </summary>
	public ISkillService GetSkillService ()
	{
		if (skillServerInstance == null) {
			skillServerInstance = new SkillService ();
			skillServerInstance.GetAllSkillList ();
			skillServerInstance.GetAllBuffList ();
		}
		return skillServerInstance;
	}
	
	public IGamePatternStringServer GetGamePatternStringServer(){
		if (gamePatternStringServer == null) {
			gamePatternStringServer = new GamePatternStringServer ();
		}
		return gamePatternStringServer;
	}
	
	public IEventLocalService GetEventLocalService ()
	{
		if (eventLocalServiceInstance == null)
			eventLocalServiceInstance = new EventLocalService ();
		return eventLocalServiceInstance;
	}
	
	public IEventMarketService GetEventMarketService ()
	{
		if (eventMarketServiceInstance == null)
			eventMarketServiceInstance = new EventMarketService ();
		return eventMarketServiceInstance;
	}
	
	public IMailService GetMailService ()
	{
		if (mailServiceInstance == null)
			mailServiceInstance = new MailService ();
		return mailServiceInstance;
	}
	
	/// <summary>
	/// Delegates to TaskService's static instance. ResetServiceFactory resets it separately through
	/// TaskService.ResetTaskService.
	/// </summary>
	public ITaskService GetTaskService ()
	{
		return TaskService.SharedTaskService;
	}
	
	public IChallangeBallService GetChallangeBallService ()
	{
		if (challangeBallServiceInstance == null)
			challangeBallServiceInstance = new ChallangeBallService ();
		return challangeBallServiceInstance;
	}
	
	/// <summary>
	/// Delegates to RewardService's static instance rather than a field of this factory.
	/// </summary>
	public IRewardService GetRewardService ()
	{
		return RewardService.SharedRewardService;
	}
	
	public IToolService GetToolService ()
	{
		if (toolServiceInstance == null)
			toolServiceInstance = new ToolService ();
		return toolServiceInstance;
	}
	
	/// <summary>
	/// Prize rows are loaded at creation, so sign-in prize lookups work on the returned service
	/// without a separate load call.
	/// </summary>
	public ISignInService GetSignInService ()
	{
		if (signInServiceInstance == null) {
			signInServiceInstance = new SignInService ();
			signInServiceInstance.LoadSignInPrize ();
		}
		return signInServiceInstance;
	}
	
	/// <summary>
	/// The beginner guide is initialized once, on first access.
	/// </summary>
	public IGuideService GetGuideService ()
	{
		if (guideServiceInstance == null) {
			guideServiceInstance = new GuideService ();
			guideServiceInstance.InitializeFreshmenGuide ();
		}
		return guideServiceInstance;
	}
	
	public IGuideCheckService GetGuideCheckService ()
	{
		if (guideCheckServiceInstance == null) {
			guideCheckServiceInstance = new GuideCheckService ();
		}
		return guideCheckServiceInstance;
	}
	
	public IGameModeService GetGameModeService ()
	{
		if (gameModeServiceInstance == null) {
			gameModeServiceInstance = new GameModeService ();
		}
		return gameModeServiceInstance;
	}
	
	public IBadgeService GetBadgeService ()
	{
		if (badgeServiceInstance == null) {
			badgeServiceInstance = new BadgeService ();
		}
		return badgeServiceInstance;
	}
	
	public ITimeService GetTimeService ()
	{
		if (timeServiceInstance == null) {
			timeServiceInstance = new TimeService ();
		}
		return timeServiceInstance;
	}
	
	
	//***********  User Service   **//
	public IUserService GetUserService(){
		
		// No caching: each call returns a separate UserService, so state held in one is not seen
		// through another.
		return new UserService();
	}
	
	#endregion
	
	
}
