/// <summary>
/// Key of the touch position in the UI_SHOW_CLICK_EFFECT data.
/// </summary>
public class ScreenTouchEffect {
	public static string POSITION_KEY = "POSITION_KEY";
}
