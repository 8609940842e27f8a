// Replacement for the NGUI plug-in (not in any registry): UIAnchor, which keeps an object at a screen side; with nothing drawn it only is switched on and off.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
