// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dBaseSprite shows one sprite of its collection, chosen by id; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.spriteDefinitions[spriteId]; }
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}
}
