/*
 * Contract for the card collection: lookup, removal, buying packs, feeding cards for experience,
 * moving cards to the next stage, and the default card. Several methods pair a check with an
 * action, such as CanGoToNextStage with GoToNextStage, so callers can test before changing state.
 */
using System.Collections.Generic;
using UnityEngine;





public interface ICardService
{
	void RemoveCards(IList<Card> removeCardsList);

	void RemoveSingleCard(int cardID);

	Card GetCard(int cardId);

	IList<Card> GetAllCards();

	IList<Card> BuyCardSet(bool highQuality,int cardCount);

	bool GoToNextStage(int cardId,int feedCardId);

	bool CanGoToNextStage(int cardId);

	bool IsMaxLevelForCurrenStar(int cardId);

	void FeedCards(IList<Card> feedCards, int cardId);

	void SetCardExp(int cardId,int exp);

	bool CanGoToNextLevel(int cardId);

	void SetDefaultCard(int cardId);

	Card GetDefaultCard();

	bool CanUsedForStageUp(int cardId, int feedCardId);

	bool GetCardIsPossess(int characterId);

	int GetNextCardID();

	int CreateTargetCard(int charactorID, int level, int star);
	
	void CleanAlready();

	void RefreshCards();

	IList<int> GetEvolutionCardIds(Card card, bool isInLineup);

	int GetFeedCardsExpSum(IList<Card> feedCards);

	int GetUpgradeLevelPreview(int cardId, IList<Card> feedCards);

	int GetLargestCharacterLevel(int characterId);

	int GetLargestCardStar();

	string[] GetCharacterSkillsWithCardId(int cardrId);

	string[] GetCharacterCharcterIdWithCardId(int characterId);

	void ResetCardID ();

	/// <summary>
	/// Takes the same arguments as BuyCardSet but returns character ids instead of Card objects.
	/// </summary>
	IList<int> GetBuyCardCharacterIdSet(bool highQuality,int cardCount);

	bool IsHaveTheCard(int cardId);
}
