/*
 * Seeds the saved card list with sixteen known cards, then drives a CardService through lookup,
 * stage-up, experience, purchase, removal and feeding. Each check logs "true" (or "ture") when the
 * outcome matches, or an error line naming the call when it does not; nothing is asserted or
 * thrown, so results are read only in the console. After every write the service reloads its state
 * with RefreshCards. Later checks depend on the counts and ids left by earlier ones, so the order
 * of steps in Start must be kept.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CardServiceTest : MonoBehaviour {
    /// <summary>
    /// Created with the field so that Start can use it right away; it reads its cards from the
    /// PlayerPrefs data that SetUp writes.
    /// </summary>
    public ICardService testCardService = new CardService();
    /// <summary>
    /// Left at the default false; it is passed to BuyCardSet for the ordinary purchase, and
    /// highQualitytrue is passed for the high-quality one.
    /// </summary>
    private bool highQualityfalse;
    private bool highQualitytrue = true;
    private int cardCount1 = 3;
    private int cardCount2 = 5;
    /// <summary>
    /// Next id to hand out in SetUp, so the fifteen looped cards get ids 0 to 14.
    /// </summary>
    private int enterId;
    /// <summary>
    /// Separate lists per batch, so each RemoveCards or FeedCards call gets only the cards chosen
    /// for that step.
    /// </summary>
    private IList<Card> feedOfCards1 = new List<Card>();
    private IList<Card> feedOfCards2 = new List<Card>();
    private IList<Card> feedOfCards3 = new List<Card>();
    private IList<Card> feedOfCards4 = new List<Card>();

    /// <summary>
    /// Writes sixteen cards as one JSON array under CardService.CARDS_KEY so that the next
    /// RefreshCards loads them; ids run 0 to 15 with no gaps, which the GetCard(id) checks in Start
    /// rely on.
    /// </summary>
    public void SetUp() {
        enterId = 0;
        IList<Card> cards = new List<Card>();

        // Card i gets star i and level i + 1, so card 0 starts at star 0, level 1, and card 14 at
        // star 14, level 15.
        for (int i = 0; i < 15; i++) {
            System.Random rand = new System.Random();

            Card aCard = new Card();
            aCard.id = enterId;
            enterId++;
            // Next(0, 5) excludes the upper bound, so characterId is 0 to 4.
            int a = rand.Next(0, 5);
            aCard.characterId = a;
            aCard.star = i;
            aCard.level = i + 1;
            cards.Add(aCard);
        }

        // The sixteenth card copies card 0's characterId and star, which makes it the partner that
        // GoToNextStage(0, 15) is expected to accept.
        Card aCard1 = new Card();
        aCard1.characterId = cards[0].characterId;
        aCard1.id = 15;
        aCard1.star = cards[0].star;
        aCard1.level = 2;
        cards.Add(aCard1);

        Card[] myArray = new Card[cards.Count];
        for (int i = 0; i < cards.Count; i++)
            myArray[i] = cards[i];
        String json = JsonMapper.ToJson(myArray);
        PreviewLabs.PlayerPrefs.SetString(CardService.CARDS_KEY, json, true);
    }

    // Use this for initialization
    private void Start() {
        SetUp();
        // Loads the cards SetUp just saved; without this call the service would keep whatever it
        // had read before.
        testCardService.RefreshCards();
        IList<Card> buyCardResult = new List<Card>();

        //===================AllCardsTest===================             
        if (testCardService.GetAllCards().Count == 16)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.GetAllCards");

        //===================GetCardTest====================               
        if (testCardService.GetCard(1010) == null)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.GetCard");

        if (testCardService.GetCard(0).star == 0)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.GetCard");

        //===================GoToNextStageTest==============
        if (testCardService.CanGoToNextStage(0))
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.CanGoToNextStage");

        // Card 4 has star 4 against card 0's star 0 and a random characterId, so this stage-up is
        // expected to be refused.
        if (!testCardService.GoToNextStage(0, 4))
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.GoToNextStage");

        if (testCardService.GoToNextStage(0, 15))
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.GoToNextStage");

        // After reloading, card 0 should have moved from star 0 to star 1.
        testCardService.RefreshCards();
        if (testCardService.GetCard(0).star == 1)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.GoToNextStage");

        //===================SetCardExp&CanGoToNextLevelTest========================
        if (testCardService.GetCard(0).exp == 0)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.GetCard");

        testCardService.SetCardExp(0, 10);
        testCardService.RefreshCards();
        if (testCardService.GetCard(0).exp == 10)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.SetCardExp");

        if (testCardService.CanGoToNextLevel(0))
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.CanGoToNextLevel ");

        //===================BuyCardSetTest========================
        buyCardResult = testCardService.BuyCardSet(highQualitytrue, cardCount1);
        testCardService.RefreshCards();
        if (buyCardResult.Count == 3)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.BuyCardSet");


        for (int i = 0; i < buyCardResult.Count; i++) {
            // High-quality purchase of three cards; each card must have star 10 to 19 and level 5
            // to 19.
            if (buyCardResult[i].star >= 10 && buyCardResult[i].star < 20 && buyCardResult[i].level >= 5 && buyCardResult[i].level < 20)
                Debug.Log("true");
            else
                Debug.Log("error in testCardService.BuyCardSet");
        }

        buyCardResult = testCardService.BuyCardSet(highQualityfalse, cardCount2);
        testCardService.RefreshCards();
        if (buyCardResult.Count == 5)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.BuyCardSet");


        for (int i = 0; i < buyCardResult.Count; i++) {
            // The ordinary purchase of five cards must give star 1 to 9 and level 1 to 9.
            if (buyCardResult[i].star >= 1 && buyCardResult[i].star < 10 && buyCardResult[i].level >= 1 && buyCardResult[i].level < 10)
                Debug.Log("ture");
            else
                Debug.Log("error in testCardService.BuyCardSet");
        }

        // 23 = 15 + 3 + 5, so the test expects the stage-up to have used up the partner card,
        // which leaves 15 of the 16.
        if (testCardService.GetAllCards().Count == 23)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.BuyCardSet");

        // Assumes the eight bought cards hold ids 15 to 22; removing them should bring the count
        // back to 15.
        for (int i = 15; i < 23; i++)
            feedOfCards1.Add(testCardService.GetCard(i));

        testCardService.RemoveCards(feedOfCards1);
        testCardService.RefreshCards();

        if (testCardService.GetAllCards().Count == 15)
            Debug.Log("true");
        else
            Debug.Log("error in testCardService.RemoveCards");

        //===================FeedCardsTest========================
        for (int i = 5; i < 8; i++)
            feedOfCards2.Add(testCardService.GetCard(i));

        // Feeding cards 5 to 7 into card 0 should remove them (15 − 3 = 12) and raise card 0's exp
        // from 10 to 138 while it stays at level 1.
        testCardService.FeedCards(feedOfCards2, 0);
        testCardService.RefreshCards();

        if (testCardService.GetAllCards().Count == 12)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.RemoveCards");

        if (testCardService.GetCard(0).level == 1 && testCardService.GetCard(0).exp == 138)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.FeedCards");

        for (int i = 8; i < 10; i++)
            feedOfCards3.Add(testCardService.GetCard(i));

        testCardService.FeedCards(feedOfCards3, 0);
        testCardService.RefreshCards();

        if (testCardService.GetAllCards().Count == 10)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.RemoveCards");

        // After two more cards are fed there are 12 − 2 = 10 left, and card 0 has exp 300 at level
        // 1.
        if (testCardService.GetCard(0).level == 1 && testCardService.GetCard(0).exp == 300)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.FeedCards");

        for (int i = 10; i < 15; i++)
            feedOfCards4.Add(testCardService.GetCard(i));

        testCardService.FeedCards(feedOfCards4, 0);
        testCardService.RefreshCards();

        if (testCardService.GetAllCards().Count == 5)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.FeedCards");


        // The last five (ids 10 to 14) leave 5 cards and should carry card 0 to level 2 with exp
        // 490.
        if (testCardService.GetCard(0).level == 2 && testCardService.GetCard(0).exp == 490)
            Debug.Log("ture");
        else
            Debug.Log("error in testCardService.FeedCards");
    }

    // Update is called once per frame
    private void Update() {
    }
}
