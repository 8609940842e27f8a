// Replacement for the NGUI plug-in (not in any registry): UISprite holds the name of the atlas sprite it shows; nothing is drawn.
public class UISprite : UIWidget
{
	public string spriteName;
}
