/*
 * Loads the PlayerData JSON resource on first use and caches it. From it, list builds a cached
 * CharacterData list once, with each entry's id and topStar copied as strings.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PlayerDataProvider
{
	private static JsonData players;
	private static IList<CharacterData> characterList;

	public static JsonData getPlayers()
	{
		if (players == null)
		{
			TextAsset textAsset = (TextAsset)Resources.Load("PlayerData");
			players = JsonMapper.ToObject(textAsset.text);
		}
		return players;
	}

	public static IList<CharacterData> list
	{
		get
		{
			if (characterList == null)
			{
				characterList = new List<CharacterData>();
				JsonData data = getPlayers();
				// The JSON root is read as an array in order; each entry is expected to carry both
				// an id key and a topStar key.
				for (int i = 0; i < data.Count; i++)
				{
					CharacterData character = new CharacterData();
					character.id = data[i]["id"].ToString();
					character.topStart = data[i]["topStar"].ToString();
					characterList.Add(character);
				}
			}
			return characterList;
		}
	}
}
