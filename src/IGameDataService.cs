/*
 * Contract for game balance tables keyed by star, level, quality and ids: card level ranges per
 * star, feed experience and costs, score multipliers, skill values and maxima, tail and pet
 * upgrade costs, and purchase probability arrays. Costs for tails and pets come with a separate
 * string cost type, read alongside the amount for the same level.
 */
using System.Collections.Generic;
using UnityEngine;








using System.Collections;

public interface IGameDataService
{
	int GetTopLevelForStar(int currentStar);

	int GetStartLevelForStar(int topStar);

	int GetStartStarForStar(int topStar);

	int GetExpOfFeedCard(int topStar, int cardLevel);

	float GetCardScoreMultiplier(int topstar, int level,int characterId);

	int GetExpForNextCardLevel(int topStar, int cardLevel);

	int GetCostOfFeedCard(int topStar, int cardLevel);

	float GetCardSkillValue(int cardLevel, int star,int characterId, int skillId);

	float GetCardSkillTopValueMax(int skillId);

	/// <summary>
	/// Four arrays cover coin and diamond purchases, each in a single and a five-card variant.
	/// </summary>
	float[] GetBuyCardCoinProbability();

	float[] GetBuyCardFiveCoinProbability();

	float[] GetBuyCardDiamondProbability();

	float[] GetBuyCardFiveDiamondProbability();

	float GetTailSkillValue(int tailId,int tailLevel, int skillId);

	float GetTailSkillTopValue(int tailId, int skillId);

	float GetTailSkillTopValueMax(int skillId);

	float GetTailScoreMultiplyValue(int topLevel, int tailLevel);

	int GetCostForNextTailLevel(int topLevel, int tailLevel);

	string GetCostTypeForNextTailLevel(int topLevel, int tailLevel);

	float GetPetScoreMultiplier(int quality, int level);

	int GetPetTopLevelForQuality(int currentQuality);

	int GetCostOfUpgradePet(int quality, int level);

	string GetCostTypeOfUpgradePet(int quality, int level);

	float[] GetBuyPetCoinProbability();

	float[] GetBuyPetDiamondProbability();

    int GetSkillCount();

    string GetSkillName(int skillId);

    IList<string> GetTipsData();
}
