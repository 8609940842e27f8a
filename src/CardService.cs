/*
 * Keeps the player's card collection in memory and mirrors it as JSON in PreviewLabs preferences
 * under CARDS_KEY. The constructor restores the four draw counters, loads the probability tables
 * and groups, then either reloads saved cards or builds a starter deck chosen by the guide index.
 * GetBuyCardCharacterIdSet picks a group name from the table row selected by a draw counter, then
 * a random character from that group. BuyCardSet turns those ids into cards. Buying, feeding,
 * evolving, creating and removing cards change the list and then call SaveCardsData, which
 * rewrites the JSON, marks the list for re-sorting and extends the stored set of character ids
 * ever owned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using PreviewLabs;
using LitJson;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
public class CardService : ICardService
{
    /// <summary>
    /// In-memory card list; GetAllCards sorts it in place and hands out this same instance, while
    /// GetCard and the other loops read it in whatever order it currently has.
    /// </summary>
    private List<Card> cards;
    /// <summary>
    /// Set by the constructor and by every SaveCardsData call, cleared once GetAllCards has sorted,
    /// so sorting happens at most once per change.
    /// </summary>
    private bool isDirty;
    /// <summary>
    /// Character table indexed directly by characterId (playersDatas[characterId]) for "topStar"
    /// and "skills"; FindCardIDByCharacterID instead searches entries by their "id" field.
    /// </summary>
    private JsonData playersDatas;
    /// <summary>
    /// Outer index 0 is the normal side and 1 the high-quality side, the middle index is a row
    /// picked by a draw counter, and the inner list holds one group name per card slot; this one
    /// serves single-card draws.
    /// </summary>
    private IList<IList<IList<string>>> singleCardProbabilityTable;
    /// <summary>
    /// Same layout as singleCardProbabilityTable, used when more than one card is drawn at once.
    /// </summary>
    private IList<IList<IList<string>>> cardProbabilityTable;
    /// <summary>
    /// Group name to candidate character ids; an id listed twice in a group is twice as likely to
    /// be picked.
    /// </summary>
    private Dictionary<string, IList<int>> cardProbabilityGroups;
    /// <summary>
    /// Exp and level-cap lookups in this class go through this instance, while star and start-level
    /// lookups go through ServiceFactory.
    /// </summary>
    public IGameDataService gameDataService = new GameDataService();

    public  CardService()
    {
        // circleIndices already has four slots from its field initializer, which runs before this
        // body; each slot is restored from CIRCLE_INDEX_KEY plus its index.
        for (int i = 0; i < circleIndices.Length; i++)
        {
            circleIndices[i] = PlayerPrefs.GetInt(CIRCLE_INDEX_KEY + i);
        }
        LoadProbabilityTable(ref cardProbabilityTable, "cardProbabilityTable");
        LoadProbabilityTable(ref singleCardProbabilityTable, "singleCardProbabilityTable");
        LoadProbabilityGroups();
        isDirty = true;
        // Must be loaded before the starter deck below reads each character's topStar.
        playersDatas = PlayerDataProvider.getPlayers();
        // Saved cards are restored as they are; only a fresh profile gets a starter deck.
        if (PlayerPrefs.HasKey(CARDS_KEY))
        {
            RefreshCards();
        }
        else
        {
            IList<Card> newCard = new List<Card>();
            System.Random random = new System.Random();
            // Guide index 0 gives three cards: characters 1 and 3 at the start star and level for
            // their topStar, character 18 at its topStar and top level, and unlocks line-up slots
            // 1 and 2. Any other index gives characters 1 and 3 only.
            if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0)
            {
                // 第一次给卡牌
                for (int i = 0; i < 3; i++)
                {
                    Card newCars = new Card();
                    // GetNextCardID persists its counter on each call, so on fresh preferences the
                    // three cards get ids 0, 1 and 2.
                    newCars.id = GetNextCardID();
                    // The value 5 is replaced in each pass, since i runs only over 0, 1 and 2 and
                    // each has its own branch.
                    newCars.characterId = 5;
                    if (i == 0)
                    {
                        newCars.characterId = 1;
                        newCars.topStar = int.Parse(playersDatas[newCars.characterId]["topStar"].ToString());

                        newCars.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCars.topStar);
                        newCars.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCars.topStar);
                    }
                    if (i == 1)
                    {
                        newCars.characterId = 3;
                        newCars.topStar = int.Parse(playersDatas[newCars.characterId]["topStar"].ToString());
                        newCars.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCars.topStar);
                        newCars.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCars.topStar);
                    }
                    if (i == 2)
                    {
                        newCars.characterId = 18;
                        newCars.topStar = int.Parse(playersDatas[newCars.characterId]["topStar"].ToString());
                        newCars.star = newCars.topStar;
                        newCars.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(newCars.star);
                    }
                    newCard.Add(newCars);
                }
                ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(1);
                ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(2);
            }
            else
            {
                // 新的引导给卡牌
                for (int i = 0; i < 1; i++)
                {
                    Card newCars = new Card();
                    newCars.id = GetNextCardID();
                    newCars.characterId = 1;
                    newCars.topStar = int.Parse(playersDatas[newCars.characterId]["topStar"].ToString());
                    newCars.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCars.topStar);
                    newCars.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCars.topStar);
                    newCard.Add(newCars);

                    newCars = new Card();
                    newCars.id = GetNextCardID();
                    newCars.characterId = 3;
                    newCars.topStar = int.Parse(playersDatas[newCars.characterId]["topStar"].ToString());
                    newCars.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCars.topStar);
                    newCars.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCars.topStar);
                    newCard.Add(newCars);
                }
            }
            
           
            // The local array named cards shadows the field, hence this.cards below.
            Card[] cards = new Card[newCard.Count];
            for (int i = 0; i < newCard.Count; i++)
            {
                cards[i] = newCard[i];
            }
            string cardsJsonData = JsonMapper.ToJson(cards);
            // The starter deck is written to preferences here and kept as this.cards.
            PlayerPrefs.SetString(CARDS_KEY,cardsJsonData, true);
            this.cards = new List<Card>(newCard);
        }
       
        
    }
    //下张卡牌ID key
    private static string NEXT_ID = "NEXT_ID";
    //卡牌 存储key
    public static string CARDS_KEY = "CARDS_KEY";
    //玩家拥有卡牌列表
    public static string CHARACTER_POSSESS_KEY = "CHARACTER_POSSESS_KEY";
    public static string ALREADY_HAVE_PLAYER = "ALREADY_HAVE_PLAYER";
    public static string CIRCLE_INDEX_KEY = "CIRCLE_INDEX_KEY_";

    /// <summary>
    /// Each line holds four whitespace-separated fields: side (0 or 1), row index, position and
    /// group name. A row list is appended only when indexY equals the current row count, so rows
    /// must appear in ascending order starting at 0. Group names join their row in file order,
    /// which becomes the card-slot order; position is only range-checked. Example: on an empty
    /// table the line "1 0 2 A" creates row 0 on side 1 and stores "A" as its first slot.
    /// </summary>
    private void LoadProbabilityTable(ref IList<IList<IList<string>>> table,string fileName){
        string[] lines = ServiceFactory.SharedFactory.GetDownLoadServer().Load(fileName).Split('\n');
        // Reading stops at the first empty line; length includes that line, and the blank check
        // below ends the loop there. Example: "a\nb\n" splits into three parts, length becomes 3
        // and the third, empty part stops the loop. With no empty line all lines are read.
        int length = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                length = i + 1;
                break;
            }
            length = lines.Length;
        }

        table = new List<IList<IList<string>>>();
        table.Add(new List<IList<string>>());
        table.Add(new List<IList<string>>());
        for (int i = 0; i < length; i++)
        {
            if (lines[i].Trim().Length == 0) break;
            string[] words = lines[i].Split('\t', ' ');
            words = DeleteStringBlank.DeleteBlank(words);
            // Only sides 0 and 1 exist, so any other indexX throws on the lookup.
            int indexX = int.Parse(words[0]);
            int indexY = int.Parse(words[1]);
            if (table[indexX].Count <= indexY)
            {
                table[indexX].Add(new List<string>());
            }
            int position = int.Parse(words[2]);
            if (position > 4)
            {
                Debug.LogError("error!!! wrong card position " + position);
            }
            string group = words[3];
            table[indexX][indexY].Add(group);
        }
    }
    /// <summary>
    /// Each line is a group name followed by integer character ids; a name repeated on later lines
    /// extends the same list. Parsing stops at the first blank line, as in LoadProbabilityTable.
    /// </summary>
    private void LoadProbabilityGroups()
    {
        string[] lines = ServiceFactory.SharedFactory.GetDownLoadServer().Load("cardProbabilityGroups").Split('\n');
        int length = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                length = i + 1;
                break;
            }
            length = lines.Length;
        }
        cardProbabilityGroups = new Dictionary<string, IList<int>>();

        for (int i = 0; i < length; i++)
        {
            if (lines[i].Trim().Length == 0) break;
            string[] words = lines[i].Split('\t', ' ');
            words = DeleteStringBlank.DeleteBlank(words);
            string name = words[0];
            if (!cardProbabilityGroups.ContainsKey(name))
                cardProbabilityGroups[name] = new List<int>();
            for (int j = 1; j < words.Length; j++)
            {
                cardProbabilityGroups[name].Add(int.Parse(words[j]));
            }
        }
    }
    /// <summary>
    /// Orders cards by topStar, then star, then level, all descending, and finally by characterId
    /// ascending. Returning 1 puts c1 after c2. Example: c1 topStar 3 and c2 topStar 5 gives 1, so
    /// c2 sorts first. Cards equal on all four fields give 0 whatever their ids.
    /// </summary>
    public int ComparerByN(Card c1, Card c2)
    {
        if (c1.topStar < c2.topStar ||
            (c1.topStar == c2.topStar && c1.star < c2.star) ||
            (c1.topStar == c2.topStar && c1.star == c2.star && c1.level < c2.level) ||
            (c1.topStar == c2.topStar && c1.star == c2.star && c1.level == c2.level && c1.characterId > c2.characterId))
        {
            return 1;
        }
        else if (c1.topStar == c2.topStar && c1.star == c2.star && c1.level == c2.level && c1.characterId == c2.characterId)
            return 0;
        else
            return -1;
    }
   
    

    /// <summary>
    /// Looks the card up, then copies its character's "skills" entries as strings; returns null if
    /// the card is absent or the list is empty.
    /// </summary>
    public string[] GetCharacterSkillsWithCardId(int cardrId)
    {
        Card card = this.GetCard(cardrId);
        if (card != null)
        {
            JsonData skillsJsonData = playersDatas[card.characterId]["skills"];
            if (skillsJsonData.Count != 0)
            {
                string[] skills = new string[skillsJsonData.Count];
                for (int i = 0; i < skillsJsonData.Count; i++)
                {
                    skills[i] = playersDatas[card.characterId]["skills"][i].ToString();
                }
                return skills;
            }
        }
        return null;
    }

    /// <summary>
    /// Same copy as GetCharacterSkillsWithCardId, but the argument is used directly as the
    /// character index.
    /// </summary>
    public string[] GetCharacterCharcterIdWithCardId(int characterId)
    {
        JsonData skillsJsonData = playersDatas[characterId]["skills"];
        if (skillsJsonData.Count != 0)
        {
            string[] skills = new string[skillsJsonData.Count];
            for (int i = 0; i < skillsJsonData.Count; i++)
            {
                skills[i] = playersDatas[characterId]["skills"][i].ToString();
            }
			return skills;
        }
        return null;
    }
        /// <summary>
        /// 获取一个新的卡牌ID
        /// </summary>
	public int GetNextCardID()
    {
        // The first call stores and returns 0; later calls increment the stored value and save it
        // before returning, giving 0, 1, 2 and so on across sessions.
        if (!PlayerPrefs.HasKey(NEXT_ID))
        {
            PlayerPrefs.SetInt(NEXT_ID, 0, true);
            return 0;
        }
        int lastId = PlayerPrefs.GetInt(NEXT_ID);
        lastId++;
        PlayerPrefs.SetInt(NEXT_ID, lastId, true);
        return lastId;
    }
    /// <summary>
    /// 重置卡牌ID
    /// </summary>
    public void ResetCardID()
    {
        // The key stays present, so the next GetNextCardID returns 1, not 0.
        PlayerPrefs.SetInt(NEXT_ID, 0, true);
    }
    /// <summary>
    /// 刷新卡牌资料
    /// </summary>
    public void RefreshCards()
    {
        // Rebuilds the whole list from the saved JSON, reading six fields by name. The old list is
        // replaced, so Card objects obtained earlier no longer belong to this.cards.
        string json = PlayerPrefs.GetString(CARDS_KEY);
        JsonData jsonData = JsonMapper.ToObject(json);
        List<Card> newCards = new List<Card>();
        for (int i = 0; i < jsonData.Count; i++)
        {
            int id = int.Parse(jsonData[i]["id"].ToString());
            int characterId = int.Parse(jsonData[i]["characterId"].ToString());
            int level = int.Parse(jsonData[i]["level"].ToString());
            int star = int.Parse(jsonData[i]["star"].ToString());
            int exp = int.Parse(jsonData[i]["exp"].ToString());
             int topStar = int.Parse(jsonData[i]["topStar"].ToString());
            Card card = new Card(){id = id,characterId = characterId,level = level,star = star,exp = exp,topStar = topStar};
            newCards.Add(card);
        }
        this.cards = newCards;
    }

    public bool GetCardIsPossess(int characterId)
    {
        // Returns true for every characterId without looking at the collection.
        return true;
    }


    public void CleanAlready()
    {
        // Replaces the whole owned-character list with the single entry "1".
        PlayerPrefs.SetString(ALREADY_HAVE_PLAYER, "1",true);
    }
    /// <summary>
    /// Merges the previously stored owned ids with every current card's characterId in a HashSet,
    /// so ids stay recorded after their cards are removed. The cards are then written as JSON and
    /// the set written back.
    /// </summary>
    private void SaveCardsData()
    {
        isDirty = true;
        //新增拥有的卡牌列表
            string haveJsonData = PlayerPrefs.GetString(ALREADY_HAVE_PLAYER);
             string[] have = haveJsonData.Split('\t', ' ');
            have = DeleteStringBlank.DeleteBlank(have);
            HashSet<string> set = new HashSet<string>();
            for (int j = 0; j < have.Length; j++)
            {
                set.Add(have[j]);
            }



        Card[] cards = new Card[this.cards.Count];
        for (int i = 0; i < this.cards.Count; i++)
        {
        	set.Add(this.cards[i].characterId+"");

            cards[i] = this.cards[i];
        }
		string cardsJsonData = JsonMapper.ToJson(cards);
		PlayerPrefs.SetString(CARDS_KEY,cardsJsonData, true);

        //拉去下的卡牌编号所对应的列表(用于做着一层显示)
        StringBuilder str = new StringBuilder(string.Empty);
      

        // Each id is prefixed with a space, so {1, 3} is stored as " 1 3", which IsHaveTheCard
        // splits on spaces again.
        foreach (var item in set)
        {
            string tmpStr = " " + item;
            str.Append(tmpStr);
        }
        PlayerPrefs.SetString(ALREADY_HAVE_PLAYER, str.ToString(), true);
    }
    /// <summary>
    /// Adds a card that only has an id; the caller fills in character and stats. Nothing is saved
    /// here, and BuyCardSet saves after filling all cards.
    /// </summary>
    private Card CreateCard()
    {
        Card newCard = new Card();
        newCard.id = GetNextCardID();

        this.cards.Add(newCard);
        return newCard;
    }
    /// <summary>
    /// Takes topStar from the character table and leaves exp at its default; the card is saved at
    /// once and its new id returned.
    /// </summary>
    public int CreateTargetCard(int charactorID, int level, int star)
    {
        Card newCard = new Card();
        newCard.id = GetNextCardID();

        newCard.characterId = charactorID;
        newCard.level = level;
        newCard.topStar = int.Parse(playersDatas[charactorID]["topStar"].ToString());
        newCard.star = star;
        this.cards.Add(newCard);
        SaveCardsData();
        return newCard.id;
    }

    /// <summary>
    /// Returns the position in playersDatas whose "id" field equals characterID, or -1 after
    /// logging when none matches.
    /// </summary>
    private int FindCardIDByCharacterID(int characterID)
    {
        for (int i = 0; i < playersDatas.Count; i++)
        {
            if (int.Parse(playersDatas[i]["id"].ToString()) == characterID)
            {
                return i;
            }
        }
        Debug.LogError("Not Find");
        return -1;
    }
    public void RemoveCards(IList<Card> removeCardsList)
    {
        // List.Remove drops the first matching element; cards not in the list are skipped without
        // error. The list is saved once after all removals.
        for (int i = removeCardsList.Count - 1; i >= 0; i--)
        {
            this.cards.Remove(removeCardsList[i]);
        }
        SaveCardsData();
    }
    public void RemoveSingleCard(int cardID)
    {
        // An unknown id makes GetCard return null, so nothing matching is removed, yet the data is
        // still saved.
        this.cards.Remove(GetCard(cardID));
        SaveCardsData();
    }
    public Card GetCard(int cardId)
    {
        // Linear search returning null when absent; most methods below dereference the result
        // directly, so their ids must exist.
        for (int i=0;i<cards.Count;i++)
        {
            if (cards[i].id == cardId)
            {
                return cards[i];
            }
        }
        return null;
    }
    public IList<Card> GetAllCards()
    {
        // Sorts with ComparerByN only after a change, then returns the live list rather than a
        // copy.
        if (isDirty)
        {
            this.cards.Sort(ComparerByN);
            isDirty = false;
        }
        return this.cards;
    }

    /// <summary>
    /// 根据概率搞到的人物
    /// </summary>
    private int RandomCharacter(float[] buyCardProbability)
    {
        // buyCardProbability holds cumulative thresholds on a 0–100 scale and key is drawn from 0
        // to 100. The result is the first bucket whose upper bound reaches key. Example:
        // thresholds {30, 80, 100} and key 55 give index 1. If key exceeds the last threshold, -1
        // is logged and returned.
        float key = UnityEngine.Random.value * 100;

        int index = -1;
        if(key <= buyCardProbability[0])
        {
            index = 0;
        }
        else
        {
            for(int i = 1;i < buyCardProbability.Length;i++)
            {
                if(key > buyCardProbability[i-1] && key <= buyCardProbability[i])
                {
                    index = i;
                }
            }
        }
        if (index == -1)
        {
            UnityEngine.Debug.LogError("imposible probability");
        }
        return index;
    }
    private int RandomCharacterFirstTime()
    {
        // The integer Range excludes its upper bound, so index runs 0 to 8 and covers all nine
        // entries below.
        int index = UnityEngine.Random.Range(0, 9);
        int result = firstFiveTimeBuyBox[index];
        return result;
    }


    int[] firstFiveTimeBuyBox = {6,9,10,18,21,23,22,24,26};
    /// <summary>
    /// -1 means no default was set; GetDefaultCard then falls back to the first sorted card.
    /// </summary>
    private int defaultCardId = -1;

    /// <summary>
    /// Single draws use the single-card table and counters 0 (normal) or 1 (high); larger draws use
    /// the multi-card table and counters 2 or 3. The row is the counter modulo the side's row
    /// count, and slot i names the group for card i. Example: three rows and counter 4 pick row 1.
    /// cardCount must not exceed that row's slot count.
    /// </summary>
    public IList<int> GetBuyCardCharacterIdSet(bool highQuality, int cardCount)
    {
        IList<IList<IList<string>>> table;
        if (cardCount > 1)
            table = cardProbabilityTable;
        else
    table = singleCardProbabilityTable;
        int tableIndex;
        if (cardCount == 1)
        {
            if (!highQuality)
                tableIndex = 0;
            else
                tableIndex = 1;
        }
        else
        if (!highQuality)
            tableIndex = 2;
        else
            tableIndex = 3;

        int index1 =1;
        // With zero rows on that side, the modulo below throws DivideByZeroException.
        index1 = table[highQuality?1:0].Count;
        IList<int> result = new List<int>();

        for (int i = 0; i < cardCount; i++)
        {

	      
            string groupName = table[highQuality?1:0][circleIndices[tableIndex] % index1][i];
            // The integer Range excludes the count, so any member of the group can be chosen.
            int index2 = UnityEngine.Random.Range(0, cardProbabilityGroups[groupName].Count);
            result.Add(cardProbabilityGroups[groupName][index2]);
        }
        // The counter advances once per purchase, not per card, and is saved at once, so
        // successive purchases cycle through the rows.
        circleIndices[tableIndex]++;
        PlayerPrefs.SetInt(CIRCLE_INDEX_KEY + tableIndex, circleIndices[tableIndex],true);
        PlayerPrefs.Flush();
        return result;
    }
    /// <summary>
    /// Four draw counters: 0 single normal, 1 single high, 2 multi normal, 3 multi high.
    /// </summary>
    private int[] circleIndices = new int[4];
    /// <summary>
    /// 购买卡牌
    /// </summary>
    /// <param name="highQuality"></param>
    /// <param name="cardCount"></param>
    /// <returns></returns>
    public IList<Card> BuyCardSet(bool highQuality, int cardCount)
    {
        //共有1卡4卡，2卡4卡三个池子，每个池子有两个队列，
        //另外有三个队列记录三种卡片掉落队列的index
        //0为1普通，1为1高级，2为4普通，3为4高级
        IList<Card> result = new List<Card>();

        Card card;
        // Drawing the ids advances and saves the counter before any card exists; one card is then
        // created per id.
        IList<int> ids = GetBuyCardCharacterIdSet(highQuality, cardCount);

        for (int i = 0; i < cardCount; i++)
        {
            card = CreateCard();
            card.characterId = ids[i];
            InitializeNewCardTopStar(card);
            result.Add(card);
           
        }
        // High-quality purchases report the card count, normal five-card purchases report 1 under
        // the five-card target, and other normal purchases report the card count.
        if (highQuality)
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SENIOR_CARD_BUY, result.Count);
        else
        if (cardCount == 5)
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_5GET, 1);
        else
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_BUY, result.Count);
        //刷新缓存文件
        SaveCardsData();
        return result;
    }

    private void InitializeNewCardTopStar(Card newCard)
    {
         // characterId must already be set. Characters 11 and 12 start at their topStar and its
         // top level; all others get the start star and level that game data gives for their
         // topStar.
         newCard.topStar = int.Parse(playersDatas[newCard.characterId]["topStar"].ToString());
        if (newCard.characterId == 11 || newCard.characterId == 12)
        {
            newCard.star = newCard.topStar;
            newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(newCard.topStar);
        }
        else
        {
            newCard.star = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(newCard.topStar);
            newCard.level = ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(newCard.topStar);
        }
    }

    public bool GoToNextStage(int cardId,int feedCardId)
    {
        // Both ids must exist. The feed card must share the character, and CanGoToNextStage must
        // pass; then star rises by one, the new star is reported, the feed card is removed and the
        // data saved. Level is left unchanged.
        if (GetCard(cardId).characterId == GetCard(feedCardId).characterId)
        {
            if (CanGoToNextStage(cardId))
            {
                GetCard(cardId).star++;
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_EVOLUTION, GetCard(cardId).star);
                cards.Remove(GetCard(feedCardId));
                SaveCardsData();
                return true;
            }
            else
            {
                return false;
            }
            
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True when the card is at the top level for its star, below its topStar, and at least one
    /// other card has the same character; it does not check which card will be fed.
    /// </summary>
    public bool CanGoToNextStage(int cardId)
    {
        if (cardId == -1)
            return false;

        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].id != GetCard(cardId).id && cards[i].characterId == GetCard(cardId).characterId && GetCard(cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard(cardId).star) && GetCard(cardId).star < GetCard(cardId).topStar)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsMaxLevelForCurrenStar(int cardId)
    {
        if (cardId == -1)
            return false;
        // The same level and star test as CanGoToNextStage, without requiring a second card.
        if(GetCard(cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard(cardId).star) && GetCard(cardId).star < GetCard(cardId).topStar)
        {
            return true;
        }
        
        return false;
    }
    /// <summary>
    /// 吃掉原料卡牌 获得经验
    /// </summary>
    public void FeedCards(IList<Card> feedCards,int cardId)
	{
		int expTotal = 0;
		expTotal += GetFeedCardsExpSum(feedCards);
        // SetCardExp returns without change for a card already at its top level, but the feed
        // cards are removed either way.
        SetCardExp(cardId, expTotal);
     	RemoveCards(feedCards);
    }

    public int GetFeedCardsExpSum(IList<Card> feedCards)
    {
        int expTotal = 0;
        for (int i = 0; i < feedCards.Count; i++)
        {
             // Each feed card's value comes from game data by its topStar and level.
             expTotal +=gameDataService.GetExpOfFeedCard(feedCards[i].topStar, feedCards[i].level);
        }
        return expTotal;

    }


    /// <summary>
    /// Simulates level-ups on copies without touching the card, capped at the top level for its
    /// current star. Example: exp 10 plus 50 fed, with costs 40 at level 1 and 30 at level 2: 60-40
    /// leaves 20, below 30, so the preview is 2.
    /// </summary>
    public int GetUpgradeLevelPreview(int cardId, IList<Card> feedCards)
    {
        Card originCard = GetCard(cardId);
        int expRemain = originCard.exp + GetFeedCardsExpSum(feedCards);
        int levelPreview = originCard.level;
        while (expRemain >= gameDataService.GetExpForNextCardLevel(originCard.topStar, levelPreview) && levelPreview < gameDataService.GetTopLevelForStar(originCard.star))
        {
            expRemain -= gameDataService.GetExpForNextCardLevel(originCard.topStar, levelPreview);
            levelPreview++;
        }
        return levelPreview;
    }

    public void SetCardExp(int cardId, int exp)
    {
        // A card already at its top level gets no exp and nothing is saved.
        if (GetCard(cardId).level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(GetCard(cardId).star))
        {
            return;
        }
        GetCard(cardId).exp += exp;
        // Spends exp one level at a time while it covers the next cost and the cap is not reached,
        // reporting each level gained. The final level is reported afterwards.
        while (GetCard(cardId).exp >= gameDataService.GetExpForNextCardLevel(GetCard(cardId).topStar, GetCard(cardId).level) && CanGoToNextLevel(cardId))
        {
            GetCard(cardId).exp -= gameDataService.GetExpForNextCardLevel(GetCard(cardId).topStar, GetCard(cardId).level);
            GetCard(cardId).level++;
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_UPGRADE, 1);
        }
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_UPGREDE, GetCard(cardId).level);

        // At the cap leftover exp is dropped.
        if (GetCard(cardId).level == gameDataService.GetTopLevelForStar(GetCard(cardId).star))
        {
            GetCard(cardId).exp = 0;
        }
        //刷新缓存文件
        SaveCardsData();
    }

    public bool CanGoToNextLevel(int cardId)
    {
        // Only the level cap for the current star matters here, not topStar.
        if (GetCard(cardId).level >= gameDataService.GetTopLevelForStar(GetCard(cardId).star))
        {
            return false;
        }
        return true;
    }

    public void SetDefaultCard(int cardId)
    {
        this.defaultCardId = cardId;
    }
    public Card GetDefaultCard()
    {
        // With no default set this returns the first sorted card; an empty collection throws.
        if (defaultCardId == -1)
            return GetAllCards()[0];
        return GetCard(defaultCardId);
    }
    /// <param name="cardId">改变的卡牌</param>
    /// <param name="feedCardId">吃掉的卡牌</param>
    public bool CanUsedForStageUp(int cardId, int feedCardId)
    {
        Card card = GetCard(cardId);
        Card feedcard = GetCard(feedCardId);
        // Both ids must exist; only characterId is compared, so the same id passed twice returns
        // true.
        return (GetCard(feedCardId).characterId == GetCard(cardId).characterId);
    }

    /// <summary>
    /// 进化卡牌可选的牌 角色相同
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    public IList<int> GetEvolutionCardIds(Card card, bool isInLineup)
    {
        // Candidates share the card's character and exclude the card itself; when isInLineup is
        // false, cards placed in the line-up are also left out.
        IList<int> result = new List<int>();
		if (!isInLineup) {
			for (int i = 0; i < cards.Count; i++) {
				if (ServiceFactory.SharedFactory.GetCardService().CanUsedForStageUp (card.id, cards [i].id) && card.id != cards [i].id && !ServiceFactory.SharedFactory.GetLineUpService ().isInLineup (cards [i].id))
					result.Add (cards [i].id);
			}
			return result;
		} else {
			for (int i = 0; i < cards.Count; i++) {
				if (ServiceFactory.SharedFactory.GetCardService ().CanUsedForStageUp (card.id, cards [i].id) && card.id != cards [i].id)
					result.Add (cards [i].id);
			}
			return result;
		}
    }

    public int GetLargestCharacterLevel(int characterId)
    {
        IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
        int largestLevel = -1;
        foreach(Card card in cards)
        {
            // -1 matches every character; characters 11 and 12 never count. Returns -1 when
            // nothing matches.
            if (characterId == -1 || card.characterId == characterId)
            {
                if(card.level > largestLevel && card.characterId!=11 && card.characterId!=12)
                {
                    largestLevel = card.level;
                }
            }
        }
        return largestLevel;
    }
    public int GetLargestCardStar()
    {
        IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
        // Returns -1 for an empty collection.
        int largestStar = -1;
        foreach (Card card in cards)
        {
            if (card.star > largestStar)
            {
                largestStar = card.star;
            }

        }
        return largestStar;
    }
    /// <summary>
    /// 是否拿到了这张卡
    /// </summary>
    public bool IsHaveTheCard(int cardId){
        // The argument is compared with stored character ids, not card ids. Example: stored " 1 3"
        // and argument 3 give true. A non-numeric entry makes int.Parse throw.
        bool result = false;
        string haveJsonData = PlayerPrefs.GetString(ALREADY_HAVE_PLAYER);
        IList<int> have =new List<int>();

        string[] names = haveJsonData.Split('\t', ' ');
        names = DeleteStringBlank.DeleteBlank(names);
        for (int j = 0; j < names.Length; j++)
        {
            have.Add(int.Parse(names[j]));
        }


        for(int i=0;i< have.Count;i++)
        {
            if (have[i] == cardId)
            {
                result = true;
            }
        }
        return result;
    }
}
