/*
 * Loads balancing tables once, in the constructor, and answers lookups from them. Three loaders
 * fetch text through ServiceFactory.SharedFactory.GetDownLoadServer() and build two-level
 * dictionaries keyed by a row's first two columns: star then card level, pet quality then level,
 * and tail top level then level. Two more loaders fetch buy-probability tables and turn each
 * column into running totals. Tips come from a Resources asset instead. The download server must
 * therefore be reachable through the factory before construction. Getters index the tables
 * directly, with fixed answers for the star values -100 and -99.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One star-table row: the exp getter reads requiredExp from the row of the level being reached,
/// and the feed getters read feedExp and feedCost from the current level's row.
/// </summary>
public class StarLevelData
{
    public int requiredExp;
    public float scoreMultiplier;
    public int feedExp;
    public int feedCost;
}

/// <summary>
/// One pet row: the upgrade getters read cost and cost type from the row for level + 1, and the
/// multiplier comes from the current level's row.
/// </summary>
public class QualityLevelData
{
    public int upgradeCost;
    public string upgradeCostType;
    public float petScoreMultiplier;
}
/// <summary>
/// One tail row: its getters read cost, cost type and multiplier from the row for the level passed
/// in, with no + 1.
/// </summary>
public class QualityLevelTailData
{
    public int upgradeCost;
    public string upgradeCostType;
    public float tailScoreMultiplier;
}

public class GameDataService : IGameDataService
{
    private TextAsset expForNextCardLevelText;
    private TextAsset dataForPetQualityLevelText;
    private TextAsset dataForTailQualityLevelText;
    private TextAsset dataForBuyCardProbabilityText;
    private TextAsset dataForBuyPetProbabilityText;
    private TextAsset tipsDataText;

    /// <summary>
    /// The outer key is column 0 of each row and the inner key is column 1; these tables are filled
    /// only during construction.
    /// </summary>
    private IDictionary<int, IDictionary<int, StarLevelData>> dataForStarLevel;
    private IDictionary<int, IDictionary<int, QualityLevelData>> dataForPetQualityLevel;
    private IDictionary<int, IDictionary<int, QualityLevelTailData>> dataForTailQualityLevel;

    private IList<string> tipsData = new List<string>();

    /// <summary>
    /// Every table is filled before any getter can run. A malformed number or a short row throws
    /// out of the constructor, and no instance is produced.
    /// </summary>
    public GameDataService()
    {
        LoadGameData();
        LoadPetGameData();
        LoadTailGameData();
        LoadBuyCardProbabilityData();
        LoadBuyPetProbabilityData();
        LoadTipsData();
    }

    /// <summary>
    /// Maps a star count to its top card level, for example 3 gives 40; the special values -100 and
    /// -99 give 40 and 60. Any other value logs an error and returns -1.
    /// </summary>
    public int GetTopLevelForStar(int currentStar)
    {
        if (currentStar == 1)
            return 10;
        else if (currentStar == 2)
            return 20;
        else if (currentStar == 3)
            return 40;
        else if (currentStar == 4)
            return 60;
        else if (currentStar == 5)
            return 80;

        else if (currentStar == -100)
            return 40;
        else if (currentStar == -99)
            return 60;
        Debug.LogError("illegal topStar value " + currentStar);
        return -1;
    }

    /// <summary>
    /// Returns 1 for stars 1 to 3, 5 for star 4 and 10 for star 5. There is no case for -100 or
    /// -99, so those log an error and return -1.
    /// </summary>
    public int GetStartLevelForStar(int topStar)
    {
        if (topStar == 1)
            return 1;
        else if (topStar == 2)
            return 1;
        else if (topStar == 3)
            return 1;
        else if (topStar == 4)
            return 5;
        else if (topStar == 5)
            return 10;
        Debug.LogError("illegal topStar value " + topStar);
        return -1;
    }

    public int GetStartStarForStar(int topStar)
    {
        if (topStar == 1)
            return 1;
        else if (topStar == 2)
            return 1;
        else if (topStar == 3)
            return 1;
        else if (topStar == 4)
            return 1;
        else if (topStar == 5)
            return 2;
        Debug.LogError("illegal topStar value " + topStar);
        return -1;
    }

    public IList<string> GetTipsData()
    {
        return tipsData;
    }

    /// <summary>
    /// Returns the static cumulative array itself, so all callers share one instance and see each
    /// other's writes; the other five getters below behave the same.
    /// </summary>
    public float[] GetBuyCardCoinProbability()
    {
        return buyCardCoinProbability;
    }
    public float[] GetBuyCardFiveCoinProbability()
    {
        return buyCardFiveCoinProbability;
    }
    public float[] GetBuyCardDiamondProbability()
    {
        return buyCardDiamondProbability;
    }
    public float[] GetBuyCardFiveDiamondProbability()
    {
        return buyCardFiveDiamondProbability;
    }
    public float[] GetBuyPetCoinProbability()
    {
        return buyPetCoinProbability;
    }
    public float[] GetBuyPetDiamondProbability()
    {
        return buyPetDiamondProbability;
    }

    private void LoadTipsData()
    {
        tipsDataText = (TextAsset)Resources.Load("TipsData");
        String[] tipsDataString = tipsDataText.text.Split('\n');
        for (int i = 1; i < tipsDataString.Length; i++)
        {
            if (tipsDataString[i].Trim().Length == 0)
                break;
            String[] tipsString = tipsDataString[i].Split('\t', ' ');
            tipsString = DeleteStringBlank.DeleteBlank(tipsString);
            tipsData.Add(tipsString[1]);

        }
    }
    /// <summary>
    /// Skips the first line, then stores columns 1 and 2 of row i at index i - 1, stopping at the
    /// first blank line. It then turns each source array into running totals: source 0.5, 0.3, 0.2
    /// followed by zeros gives 0.5, 0.8, 1.0, 1.0 and so on. Slots with no data stay zero, so the
    /// cumulative tail repeats the final total. More than 20 data rows would index past the arrays
    /// and throw.
    /// </summary>
    private void LoadBuyPetProbabilityData()
    {
        String downtext=ServiceFactory.SharedFactory.GetDownLoadServer().Load("buyPetProbability");
        String[] buyPetProbabilityDataString =downtext.Split('\n');
        for (int i = 1; i < buyPetProbabilityDataString.Length; i++)
        {
            if (buyPetProbabilityDataString[i].Trim().Length == 0)
                break;
            String[] buyCardProbabilityString = buyPetProbabilityDataString[i].Split('\t', ' ');
            buyCardProbabilityString = DeleteStringBlank.DeleteBlank(buyCardProbabilityString);
            buyPetCoinProbabilitysource[i-1] = Single.Parse(buyCardProbabilityString[1], CultureInfo.InvariantCulture);
            buyPetDiamondProbabilitysource[i-1] = Single.Parse(buyCardProbabilityString[2], CultureInfo.InvariantCulture);

        }
        // Index 0 has no predecessor, so it is copied before the loop adds each source value to
        // the previous total.
        buyPetCoinProbability[0] = buyPetCoinProbabilitysource[0];
        for (int i = 1; i < buyPetCoinProbabilitysource.Length; i++)
        {
            buyPetCoinProbability[i] = buyPetCoinProbability[i - 1] + buyPetCoinProbabilitysource[i];
        }
        buyPetDiamondProbability[0] = buyPetDiamondProbabilitysource[0];
        for (int i = 1; i < buyPetDiamondProbabilitysource.Length; i++)
        {
            buyPetDiamondProbability[i] = buyPetDiamondProbability[i - 1] + buyPetDiamondProbabilitysource[i];
        }
    }
    /// <summary>
    /// Uses the same layout as the pet loader, but with value columns 1 to 4 feeding four arrays of
    /// 29 slots; column 0 is not read.
    /// </summary>
    private void LoadBuyCardProbabilityData()
    {
        String downtext = ServiceFactory.SharedFactory.GetDownLoadServer().Load("buyCardProbability");
        String[] buyCardProbabilityDataString = downtext.Split('\n');
        for (int i = 1; i < buyCardProbabilityDataString.Length; i++)
        {
            if (buyCardProbabilityDataString[i].Trim().Length == 0)
                break;
            String[] buyCardProbabilityString = buyCardProbabilityDataString[i].Split('\t', ' ');
            buyCardProbabilityString = DeleteStringBlank.DeleteBlank(buyCardProbabilityString);
            buyCardCoinProbabilitysource[i-1] = Single.Parse(buyCardProbabilityString[1], CultureInfo.InvariantCulture);
            buyCardFiveCoinProbabilitysource[i-1] = Single.Parse(buyCardProbabilityString[2], CultureInfo.InvariantCulture);
            buyCardDiamondProbabilitysource[i - 1] = Single.Parse(buyCardProbabilityString[3], CultureInfo.InvariantCulture);
            buyCardFiveDiamondProbabilitysource[i - 1] = Single.Parse(buyCardProbabilityString[4], CultureInfo.InvariantCulture);

        }
        buyCardCoinProbability[0] = buyCardCoinProbabilitysource[0];
        for (int i = 1; i < buyCardCoinProbabilitysource.Length; i++)
        {
            buyCardCoinProbability[i] = buyCardCoinProbability[i - 1] + buyCardCoinProbabilitysource[i];
        }
        buyCardFiveCoinProbability[0] = buyCardFiveCoinProbabilitysource[0];
        for (int i = 1; i < buyCardFiveCoinProbabilitysource.Length; i++)
        {
            buyCardFiveCoinProbability[i] = buyCardFiveCoinProbability[i - 1] + buyCardFiveCoinProbabilitysource[i];
        }
        buyCardDiamondProbability[0] = buyCardDiamondProbabilitysource[0];
        for (int i = 1; i < buyCardDiamondProbabilitysource.Length; i++)
        {
            buyCardDiamondProbability[i] = buyCardDiamondProbability[i - 1] + buyCardDiamondProbabilitysource[i];
        }
        buyCardFiveDiamondProbability[0] = buyCardFiveDiamondProbabilitysource[0];
        for (int i = 1; i < buyCardFiveDiamondProbabilitysource.Length; i++)
        {
            buyCardFiveDiamondProbability[i] = buyCardFiveDiamondProbability[i - 1] + buyCardFiveDiamondProbabilitysource[i];
        }
    }
    /// <summary>
    /// These arrays are static and shared by every instance, so constructing another
    /// GameDataService re-parses and overwrites them. If a later load has fewer rows, source slots
    /// past its last row keep the earlier values, and those values enter the recomputed totals.
    /// </summary>
    private static float[] buyCardCoinProbability=new float[29];
    private static float[] buyCardFiveCoinProbability = new float[29];
    private static float[] buyCardDiamondProbability = new float[29];
    private static float[] buyCardFiveDiamondProbability = new float[29];

    private static float[] buyCardCoinProbabilitysource = new float[29];
    private static float[] buyCardFiveCoinProbabilitysource = new float[29];
    private static float[] buyCardDiamondProbabilitysource = new float[29];
    private static float[] buyCardFiveDiamondProbabilitysource = new float[29];

    private static float[] buyPetCoinProbability = new float[20];
    private static float[] buyPetDiamondProbability = new float[20];

    private static float[] buyPetCoinProbabilitysource = new float[20];
    private static float[] buyPetDiamondProbabilitysource = new float[20];

    /// <summary>
    /// Unlike the probability loaders, row 0 counts as data. Column 0 selects or creates the inner
    /// dictionary and column 1 is the level. A repeated pair logs an error and keeps the first row,
    /// and the rest of the repeated line is not parsed. Columns 2 to 4 give cost, cost type and
    /// multiplier.
    /// </summary>
    private void LoadTailGameData()
    {
        dataForTailQualityLevel = new Dictionary<int, IDictionary<int, QualityLevelTailData>>();
        String downtext = ServiceFactory.SharedFactory.GetDownLoadServer().Load("TailGameData");
        String[] tailQualityDataString = downtext.Split('\n');
        for (int i = 0; i < tailQualityDataString.Length; i++)
        {
            if (tailQualityDataString[i].Trim().Length == 0)
                break;
            String[] qualityGameString = tailQualityDataString[i].Split('\t', ' ');
            qualityGameString = DeleteStringBlank.DeleteBlank(qualityGameString);
            int topLevel = Int32.Parse(qualityGameString[0]);
            IDictionary<int, QualityLevelTailData> topLevelData = null;
            // TryGetValue leaves topLevelData null when the key is absent, which signals that a
            // new inner map must be created and registered.
            dataForTailQualityLevel.TryGetValue(topLevel, out topLevelData);
            if (topLevelData == null)
            {
                topLevelData = new Dictionary<int, QualityLevelTailData>();
                dataForTailQualityLevel[topLevel] = topLevelData;
            }

            int level = Int32.Parse(qualityGameString[1]);
            if (topLevelData.ContainsKey(level))
            {
                Debug.LogError("duplicated topLevel level data!!!");
                continue;
            }
            QualityLevelTailData qualityLevelData = new QualityLevelTailData();
            topLevelData[level] = qualityLevelData;
            qualityLevelData.upgradeCost = Int32.Parse(qualityGameString[2]);
            qualityLevelData.upgradeCostType = qualityGameString[3];
            qualityLevelData.tailScoreMultiplier = Single.Parse(qualityGameString[4], CultureInfo.InvariantCulture);
        }
    }
    private void LoadPetGameData()
    {
        dataForPetQualityLevel = new Dictionary<int, IDictionary<int, QualityLevelData>>();
        String downtext = ServiceFactory.SharedFactory.GetDownLoadServer().Load("PetGameData");
        String[] petQualityDataString = downtext.Split('\n');
        for (int i = 0; i < petQualityDataString.Length; i++)
        {
            if (petQualityDataString[i].Trim().Length == 0)
                break;
            String[] qualityGameString = petQualityDataString[i].Split('\t', ' ');
            qualityGameString = DeleteStringBlank.DeleteBlank(qualityGameString);
            int topLevel = Int32.Parse(qualityGameString[0]);
            IDictionary<int, QualityLevelData> topLevelData = null;
            dataForPetQualityLevel.TryGetValue(topLevel, out topLevelData);
            if (topLevelData == null)
            {
                topLevelData = new Dictionary<int, QualityLevelData>();
                dataForPetQualityLevel[topLevel] = topLevelData;
            }

            int level = Int32.Parse(qualityGameString[1]);
            if (topLevelData.ContainsKey(level))
            {
                Debug.LogError("duplicated quality level data!!!");
                continue;
            }
            QualityLevelData qualityLevelData = new QualityLevelData();
            topLevelData[level] = qualityLevelData;
            qualityLevelData.upgradeCost = Int32.Parse(qualityGameString[2]);
            qualityLevelData.upgradeCostType = qualityGameString[3];
            qualityLevelData.petScoreMultiplier = Single.Parse(qualityGameString[4], CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// Column 0 is the star and column 1 the level. Column 2 is not read, and columns 3 to 6 give
    /// requiredExp, scoreMultiplier, feedExp and feedCost, so each row needs at least seven tokens.
    /// </summary>
    private void LoadGameData()
    {
        dataForStarLevel = new Dictionary<int, IDictionary<int, StarLevelData>>();
        String downtext = ServiceFactory.SharedFactory.GetDownLoadServer().Load("gameDataTable");
        String[] gameDataString = downtext.Split('\n');
        for (int i = 0; i < gameDataString.Length; i++)
        {
            if (gameDataString[i].Trim().Length == 0)
                break;
            String[] certainStarGameString = gameDataString[i].Split('\t', ' ');
            certainStarGameString = DeleteStringBlank.DeleteBlank(certainStarGameString);
            int star = Int32.Parse(certainStarGameString[0]);
            IDictionary<int, StarLevelData> starLevelData = null;
            dataForStarLevel.TryGetValue(star, out starLevelData);
            if (starLevelData == null)
            {
                starLevelData = new Dictionary<int, StarLevelData>();
                dataForStarLevel[star] = starLevelData;
            }

            int level = Int32.Parse(certainStarGameString[1]);
            if (starLevelData.ContainsKey(level))
            {
                Debug.LogError("duplicated star level data!!!");
                continue;
            }
            StarLevelData cardLevelData = new StarLevelData();
            starLevelData[level] = cardLevelData;
            cardLevelData.requiredExp = Int32.Parse(certainStarGameString[3]);
            cardLevelData.scoreMultiplier = Single.Parse(certainStarGameString[4], CultureInfo.InvariantCulture);
            cardLevelData.feedExp = Int32.Parse(certainStarGameString[5]);
            cardLevelData.feedCost = Int32.Parse(certainStarGameString[6]);
        }
    }

    /// <summary>
    /// Looks up cardLevel + 1, so the exp comes from the next level's row. At the highest loaded
    /// level there is no such row, and -1 is returned. Stars -100 and -99 return 0. A topStar
    /// missing from the table throws KeyNotFoundException.
    /// </summary>
    public int GetExpForNextCardLevel(int topStar, int cardLevel)
    {
        if (topStar == -100)
            return 0;
        else if (topStar == -99)
            return 0;

        if (dataForStarLevel[topStar].ContainsKey(cardLevel + 1))
            return dataForStarLevel[topStar][cardLevel + 1].requiredExp;
        return -1;
    }

    public float GetCardLevelSkillDelta(int cardLevel, int skillId)
    {
        return 1f;
    }

    /// <summary>
    /// Reads the current level's row, not the next one; the special stars return fixed 40000 and
    /// 90000.
    /// </summary>
    public int GetExpOfFeedCard(int topStar, int cardLevel)
    {
        if (topStar == -100)
            return 40000;
        else if (topStar == -99)
            return 90000;
        return dataForStarLevel[topStar][cardLevel].feedExp;
    }

    public float GetCardSkillValue(int cardLevel, int star, int characterId, int skillId)
    {
        return 1f;
    }

    /// <summary>
    /// Character ids 11 and 12 return 0 whatever the star and level; all other ids read the row's
    /// multiplier.
    /// </summary>
    public float GetCardScoreMultiplier(int topstar, int level, int characterId)
    {
        if (characterId == 11 || characterId == 12)
            return 0.0f;

        return dataForStarLevel[topstar][level].scoreMultiplier;
    }

    public int GetCostOfFeedCard(int topStar, int cardLevel)
    {
        if (topStar == -100)
            return 100;
        else if (topStar == -99)
            return 200;
        return dataForStarLevel[topStar][cardLevel].feedCost;
    }

    public float GetCardSkillTopValueMax(int skillId)
    {
        return 10f;
    }

    /// <summary>
    /// The sum is computed as an integer and only then divided as a float: skillId 0 at tailLevel 4
    /// gives 5 / 10f = 0.5.
    /// </summary>
    public float GetTailSkillValue(int tailId, int tailLevel, int skillId)
    {
        return (skillId + 1 + tailLevel) / 10f;
    }

    public float GetTailSkillTopValue(int tailId, int skillId)
    {
        return 5f;
    }

    public float GetTailSkillTopValueMax(int skillId)
    {
        return 10f;
    }

    /// <summary>
    /// Reads the row at tailLevel itself, whereas GetCostOfUpgradePet reads level + 1.
    /// </summary>
    public int GetCostForNextTailLevel(int topLevel, int tailLevel)
    {
        return dataForTailQualityLevel[topLevel][tailLevel].upgradeCost;
    }

    public string GetCostTypeForNextTailLevel(int topLevel, int tailLevel)
    {
        return dataForTailQualityLevel[topLevel][tailLevel].upgradeCostType;
    }

    public float GetTailScoreMultiplyValue(int topLevel, int tailLevel)
    {
        return dataForTailQualityLevel[topLevel][tailLevel].tailScoreMultiplier;
    }

    public float GetTailLevelSkillDelta(int tailId, int tailLevel, int skillId)
    {
        return 1f;
    }

    /// <summary>
    /// Qualities 1 to 4 map to 15, 20, 25 and 30; any other value logs an error and returns 4.
    /// </summary>
    public int GetPetTopLevelForQuality(int currentQuality)
    {
        if (currentQuality == 1)
            return 15;
        else if (currentQuality == 2)
            return 20;
        else if (currentQuality == 3)
            return 25;
        else if (currentQuality == 4)
            return 30;

        Debug.LogError("illegal topStar value " + currentQuality);
        return 4;
    }

    public float GetPetScoreMultiplier(int quality, int level)
    {
        return dataForPetQualityLevel[quality][level].petScoreMultiplier;
    }

    /// <summary>
    /// Uses the row for level + 1, so at the last loaded level of a quality the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    public int GetCostOfUpgradePet(int quality, int level)
    {
        return dataForPetQualityLevel[quality][level + 1].upgradeCost;
    }

    public string GetCostTypeOfUpgradePet(int quality, int level)
    {
        return dataForPetQualityLevel[quality][level + 1].upgradeCostType;
    }


    public int GetSkillCount()
    {
        return 1;
    }

    public string GetSkillName(int skillId)
    {
        return "No Name";
    }
}
