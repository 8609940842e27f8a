// Replacement for the NGUI plug-in (not in any registry): UIWidget, the base of NGUI's drawn elements; it holds colour, alpha, depth and width, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	int mWidth = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual int minWidth { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, minWidth); }
	}

	public int height
	{
		set { }
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		transform.localScale = Vector3.one;
	}
}
