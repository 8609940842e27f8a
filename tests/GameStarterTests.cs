/*
 * Checks when starting a round costs stamina and what a start does to the game mode, the button
 * freeze flag and scene loading. The constructor creates the named objects the start sequence
 * uses, including a hidden page under UIPreLoader. It also clears the freeze flag before each
 * test. GuideService index -1 is used for a finished guide.
 */
using UnityEngine;
using Xunit;

public class GameStarterTests : GameTest
{
	public GameStarterTests()
	{
		GameObject preloader = new GameObject("UIPreLoader");
		GameObject page = new GameObject("page");
		page.transform.parent = preloader.transform;
		page.SetActive(false);
		new GameObject("UIAudio").AddComponent<UIAudioController>();
		new GameObject("TotalWater");
		new GameObject("1-startButton");
		new GameObject("1-StartControl");
		MyButton.isFreeze = false;
	}

	static IUserInfoService User()
	{
		return ServiceFactory.SharedFactory.GetUserInfoService();
	}

	static int Mode()
	{
		return ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
	}

	[Fact]
	public void ARoundInTheNormalModesCostsOneStaminaOnceTheGuideIsDone()
	{
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		int stamina = User().GetStrengthCount();

		// Normal mode costs one stamina. EVENT_MODE with the extra true argument costs none.
		// Push-map mode costs one more, making 2 in all.
		GameStarter.SharedGameStarter.StartGame(GameModeService.NORMAL_MODE);
		Assert.Equal(stamina - 1, User().GetStrengthCount());
		GameStarter.SharedGameStarter.StartGame(GameModeService.EVENT_MODE, true);
		Assert.Equal(stamina - 1, User().GetStrengthCount());
		GameStarter.SharedGameStarter.StartGame(GameModeService.PUSH_MAP_MODE);
		Assert.Equal(stamina - 2, User().GetStrengthCount());
	}

	[Fact]
	public void RoundsInTheGuideAndOtherModesStartAtOnceWithoutStamina()
	{
		int stamina = User().GetStrengthCount();
		// With the guide at index 0, a normal round starts without stamina. Challenge mode also
		// takes none, and switching to it records normal as the last mode.
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
		GameStarter.SharedGameStarter.StartGame(GameModeService.NORMAL_MODE);
		Assert.Equal(GameModeService.NORMAL_MODE, Mode());

		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		GameStarter.SharedGameStarter.StartGame(GameModeService.CHALLANGE_MODE);
		Assert.Equal(GameModeService.CHALLANGE_MODE, Mode());
		Assert.Equal(GameModeService.NORMAL_MODE, ServiceFactory.SharedFactory.GetGameModeService().GetLastGameMode());
		Assert.Equal(stamina, User().GetStrengthCount());
		// The preloader page is shown, buttons stay unfrozen, and ten frames later the road-block
		// scene load is requested.
		Assert.True(GameObject.Find("page").activeSelf);
		Assert.False(MyButton.isFreeze);
		EngineLoop.Run(10);
		Assert.Equal("sceneRoadBlock_Delete", Application.LastLoadRequested);
	}

	[Fact]
	public void WithoutStaminaNothingStarts()
	{
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		// Adding the negated count drops stamina to 0. Over 120 frames the mode stays at UI_MODE,
		// and no scene load is requested.
		User().AddStrengthCount(-User().GetStrengthCount(), true);

		GameStarter.SharedGameStarter.StartGame(GameModeService.PUSH_MAP_MODE);
		EngineLoop.Run(120);
		Assert.Equal(GameModeService.UI_MODE, Mode());
		Assert.False(MyButton.isFreeze);
		Assert.Null(Application.LastLoadRequested);
	}
}
