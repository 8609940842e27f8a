// Replacement for the NGUI plug-in (not in any registry): UICamera's current touch, the touch whose event is being handled and the object it pressed.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch;
}
