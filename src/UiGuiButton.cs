/// <summary>
/// PlayerPrefs key of the push-map level the map-load cheat picks; "0" means none.
/// </summary>
public class UiGuiButton {
	public static string CHEAT_PUSH_MAP_LOAD_MAP = "CHEAT_PUSH_MAP_LOAD_MAP";
}
