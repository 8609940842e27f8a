/*
 * Plain record of two string fields, id and topStart, with no logic.
 */
using UnityEngine;

public class CharacterData
{
	public string id;
	public string topStart;
}
