// Replacement for the NGUI plug-in (not in any registry): UILabel holds its text, font size and effect style and colour; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None
	}

	public string text = "";
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
}
