// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dSpriteCollectionData, the sprites of a collection, whose ids are their indexes.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	// A name not in the collection gives the first sprite.
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return 0;
	}
}
