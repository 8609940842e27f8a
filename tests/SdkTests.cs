/*
 * Tests sign-in through MSDKLogin and MsdkService, and a coin-pack purchase, each against a game
 * server started on local ports. The constructor points GaltaLorService and JFSocket at fresh
 * ports before starting the server and turns on auto-login. Dispose stops the server and clears
 * WGPlatform.Account, so the next test starts signed out.
 */
using System;
using System.IO;
using Msdk;
using UnityEngine;
using Xunit;

/// <summary>Sign-in (job 18) through MSDKLogin, MsdkService and the MSDK stand-in; purchases (job 19) against the billing stand-in.</summary>
public class SdkTests : GameTest, IDisposable
{
	public SdkTests()
	{
		int httpPort = ServerTests.FreePort();
		GaltaLorService.IP = "127.0.0.1:" + httpPort;
		GaltaLorService.HTTP_IP = "http://127.0.0.1:" + httpPort + "/";
		JFSocket.serverPort = ServerTests.FreePort();
		GameServer.Start("127.0.0.1", JFSocket.serverPort, httpPort);
		MsdkService.isAutoLogin = true;
	}

	public void Dispose()
	{
		GameServer.Stop();
		WGPlatform.Account = null;
	}

	private static GameObject LoginScreen()
	{
		GameObject screen = new GameObject("Login");
		GameObject buttons = new GameObject("Buttons");
		buttons.transform.parent = screen.transform;
		// The Buttons child starts hidden; without an account, the login screen must show it.
		buttons.SetActive(false);
		screen.AddComponent<MSDKLogin>();
		return screen;
	}

	[Fact]
	public void AutoLoginOfASignedInAccountSetsTheUserThenDownloadsTheTablesAndOpensTheMainScene()
	{
		// The account is the platform and the open id joined by a colon; the user must end up with
		// pf qq and open id open-id-1.
		WGPlatform.Account = "qq:open-id-1";
		// The mail table is deleted first, so finding it again at the end proves the tables were
		// downloaded.
		if (File.Exists(DownAssetBundle.pathLoacal + "MailData.txt"))
			File.Delete(DownAssetBundle.pathLoacal + "MailData.txt");
		LoginScreen();

		// Steps the engine until the main scene is requested, giving up after 600.
		Assert.True(EngineLoop.RunUntil(() => Application.LastLoadRequested == "UI_0320_Final", 600));
		IUserService user = ServiceFactory.SharedFactory.GetUserService();
		LoginRet login = MsdkService.SharedMsdkService.GetLogret();
		Assert.Equal("open-id-1", user.GetUserOpenID());
		Assert.Equal("qq", user.GetUserPf());
		Assert.Equal(login.pf_key, user.GetUserPf_Key());
		Assert.Equal(login.GetTokenByType((uint)eTokenType.MSDK_WEB_OAUTH_GAMEPAY), user.GetUserPayToken());
		Assert.Equal("open-id-1", user.GetUserNikeName());
		Assert.True(File.Exists(DownAssetBundle.pathLoacal + "MailData.txt"));
	}

	[Fact]
	public void WithoutASignedInAccountTheButtonsShowAndTheQQButtonSignsInWithANewLocalAccount()
	{
		GameObject screen = LoginScreen();
		EngineLoop.Step();

		Assert.True(screen.transform.GetChild(0).gameObject.activeSelf);
		Assert.Null(ServiceFactory.SharedFactory.GetUserService().GetUserOpenID());

		screen.SendMessage("WGLoginQQ");
		string openId = MsdkService.SharedMsdkService.GetLogret().open_id;
		Assert.False(string.IsNullOrEmpty(openId));
		Assert.Equal(openId, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID());
		Assert.Equal("qq:" + openId, WGPlatform.Account);
	}

	[Fact]
	public void ACoinPackPaidWithRealDiamondsIsRefusedByTheBillingStandInAndTheWalletStaysAsItWas()
	{
		IUserInfoService wallet = ServiceFactory.SharedFactory.GetUserInfoService();
		wallet.SetRealDiamondCount(100);
		int coins = wallet.GetCoinCount();
		GameObject row = new GameObject("0");
		GameObject button = new GameObject("Buy");
		button.transform.parent = row.transform;
		button.AddComponent<MarketCoinBuy>();
		EngineLoop.Step();

		button.SendMessage("Click");
		// Waits until MyButton.isFreeze is false, then checks that neither diamond count nor the
		// coins changed.
		Assert.True(EngineLoop.RunUntil(() => !MyButton.isFreeze, 600));
		Assert.Equal(100, wallet.GetRealDiamondCount());
		Assert.Equal(0, wallet.GetLocalDiamondCount());
		Assert.Equal(coins, wallet.GetCoinCount());
	}
}
