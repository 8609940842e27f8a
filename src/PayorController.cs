/// <summary>
/// Keys of the purchase information the market buy buttons post with UI_SHOW_PAY_SUCCESS_PANEL.
/// </summary>
public class PayorController
{
	public static string BUY_INFOMATION_INDEX_KEY = "BUY_INFOMATION_INDEX_KEY";
	public static string BUY_INFOMATION_TYPE_KEY = "BUY_INFOMATION_TYPE_KEY";
	public static string BUY_INFOMATION_COUNT_KEY = "BUY_INFOMATION_COUNT_KEY";
}
