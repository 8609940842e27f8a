// Replacement for the NGUI plug-in (not in any registry): UI2DSprite, a widget showing a Unity sprite; nothing is drawn.
public class UI2DSprite : UIWidget
{
}
