/*
 * Opens and closes the market page in response to navigation notifications. Start subscribes to a
 * show name and a hide name for each of the three markets. A show turns child 0 on and leaves only
 * the requested main panel active. Any hide turns child 0 off.
 */
using UnityEngine;

/// <summary>
/// The market page. Going to the coin, diamond or stamina market shows child 0 with that market's
/// main panel; the tabs inside switch between them. buyIndex is the diamond pack being bought.
/// </summary>
public class MarketActiveControler : MonoBehaviour
{
	public static int buyIndex;

	public GameObject CoinMain;
	public GameObject DiamondMain;
	public GameObject StaminaMain;

	void Start()
	{
		// The observed name is the prefix plus the enum name, and delivery calls the method with
		// that name, so each handler below must keep exactly that spelling.
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.COIN_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.DIAMOND_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.STAMINA_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.COIN_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.DIAMOND_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.STAMINA_MARKET.ToString());
	}

	public void UiNavigationShowCOIN_MARKET()
	{
		ShowMarket(CoinMain);
	}

	public void UiNavigationShowDIAMOND_MARKET()
	{
		ShowMarket(DiamondMain);
	}

	public void UiNavigationShowSTAMINA_MARKET()
	{
		ShowMarket(StaminaMain);
	}

	public void UiNavigationHideCOIN_MARKET()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	public void UiNavigationHideDIAMOND_MARKET()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	public void UiNavigationHideSTAMINA_MARKET()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	private void ShowMarket(GameObject main)
	{
		transform.GetChild(0).gameObject.SetActive(true);
		// Each panel is compared with the argument: passing DiamondMain leaves it active and sets
		// CoinMain and StaminaMain inactive.
		CoinMain.SetActive(main == CoinMain);
		DiamondMain.SetActive(main == DiamondMain);
		StaminaMain.SetActive(main == StaminaMain);
	}
}
