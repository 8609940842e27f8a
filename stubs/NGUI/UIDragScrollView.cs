// Replacement for the NGUI plug-in (not in any registry): UIDragScrollView, which passes touches on its object to the scroll view above it; with no touch here it has nothing to pass.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
