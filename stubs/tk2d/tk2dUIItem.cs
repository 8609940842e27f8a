// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dUIItem marks an object whose BoxCollider tk2dUIManager's raycast can hit.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
}
