using LitJson;
using UnityEngine;

/// <summary>
/// One entry of the character book: the character's portrait on child 1 and its name on child 3.
/// </summary>
public class CardBookSelfControl : MonoBehaviour
{
	public void RefreshBookData(int characterId)
	{
		JsonData character = PlayerDataProvider.getPlayers()[characterId];
		transform.GetChild(1).GetComponent<UISprite>().spriteName = character["image"].ToString();
		transform.GetChild(3).GetComponent<UILabel>().text = character["name"].ToString();
	}
}
