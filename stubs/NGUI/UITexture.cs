// Replacement for the NGUI plug-in (not in any registry): UITexture holds the texture it shows; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
