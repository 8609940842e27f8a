/*
 * Collects rewards by code through the reward service and checks the effect on coins, diamonds,
 * strength, three tool types, a card, a tail and a pet with Assert.assertEquals. The expected
 * values are absolute totals, not differences, so the checks assume a fresh profile in which each
 * granted item starts from a known count. Start calls one test per item. The tail and pet tests
 * each chain a second collection of the same code and expect the level to rise from 1 to 2.
 */
using UnityEngine;

public class GivePrizeTest : MonoBehaviour {
    private int level = 1;
    private int startCoinCount;
    private int startDiamondCount;
    private int startWaterCount;
    private int startDieRushCount;
    private int startLifeRealyCount;
    private int startScoreUpCount;

	// Use this for initialization
    void Start () {
        //点金石数量加100
        TestGiveCoinSuccese();

        //钻石数量加100
        TestGiveDiamondSuccese();

        //体力加5
        TestGiveWaterSuccese();

        //加1
        TestGiveDieRushSuccese();

        //加1
        TestGiveLifeRealySuccese();

        //加1
        TestGiveScoreUpSuccese();

       //C类的
        TestFirstWordIsC("c000");

       //B类的
       TestFirstWordIsBFirstSuccese("b000");

        //P类的
        TestFirstWordIsPFirstSuccese("p001");
    }

    /// <summary>
    /// Code "t008" with amount 100 is expected to leave the coin count at exactly 100, so coins
    /// must start at 0.
    /// </summary>
    void TestGiveCoinSuccese(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t008",100);
        Assert.assertEquals("The coinCount is not equal to the atcual coinCount", 100, ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount());
    }

    void TestGiveCoinFailed() {
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t008", 100);
        Assert.assertEquals("it's wrong coinCount i know", 900, ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount());
    }

     /// <summary>
     /// Code "t009" with amount 100 is checked against GetDiamondCount, the total that DiamondTest
     /// logs alongside the local and real pools.
     /// </summary>
     void TestGiveDiamondSuccese(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009",100);
        Assert.assertEquals("The diamondCount is not equal to the atcual diamondCount", 100, ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount());
    }

    void TestGiveDiamondFailed(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009",100);
        Assert.assertEquals("it's wrong diamondCount i know", 900, ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount());
    }
    /// <summary>
    /// Checks GetStrengthCount; expecting 10 after adding 5 means strength must start at 5.
    /// </summary>
    void TestGiveWaterSuccese() {
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010", 5);
        Assert.assertEquals("The waterCount is not equal to the atcual waterCount", 10, ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
    }

    void TestGiveWaterFailed() {
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010", 5);
        Assert.assertEquals("it's wrong waterCount i know", 100, ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
    }
     /// <summary>
     /// Codes "t001", "t003" and "t002" are checked against the DIE_RUSH, LIFE_RELAY and
     /// SCORE_MULTIPLIER_UP tool counts, each expected at 1 after a single grant.
     /// </summary>
     void TestGiveDieRushSuccese(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t001",1);
        Assert.assertEquals("The DieRushCount is not equal to the atcual DieRushCount", 1, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
    }

    void TestGiveDieRushFaild(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t001",1);
        Assert.assertEquals("it's wrong DieRushCount i know", 10, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
    }

    void TestGiveLifeRealySuccese(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t003",1);
        Assert.assertEquals("The LifeRealyCount is not equal to the atcual LifeRealyCount", 1, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY));
    }

    void TestGiveLifeRealyFailed(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t003",1);
        Assert.assertEquals("it's wrong LifeRealyCount i know", 10, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY));
    }

    void TestGiveScoreUpSuccese(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t002",1);
        Assert.assertEquals("The ScoreUpCount is not equal to the atcual ScoreUpCount", 1, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
    }

    void TestGiveScoreUpFaild(){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t002",1);
        Assert.assertEquals("it's wrong LifeRealyCount i know", 10, ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
    }

    /// <summary>
    /// For the "c" code, CollectReward's return value is used as the new card's id; the card is
    /// looked up by it and must have topStar 3.
    /// </summary>
    void TestFirstWordIsC(string type){
        int id = ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
        Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(id);
        Assert.assertEquals("The topStar is not equal to the atcual topStar", 3, card.topStar);
    }

    void TestFirstWordIsBFirstSuccese(string type){
        // The tail id comes from dropping the code's first letter and parsing the rest, so "b000"
        // gives tail 0.
        Tail tail = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The isBought is not equal to the atcual isBought", false, tail.isBought);
        Assert.assertEquals("The level is not equal to the atcual level", 1, tail.level);

        // The first collection is expected only to mark the tail bought and keep level 1; the
        // chained second test expects a repeat to raise the level to 2.
        ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
        Tail tailRe = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The isBought is not equal to the atcual isBought", true, tailRe.isBought);
        Assert.assertEquals("The level is not equal to the atcual level", 1, tailRe.level);
        TestFirstWordIsBSecondSuccese(type);
    }

    void TestFirstWordIsBSecondSuccese(string type){
        Tail tail = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The isBought is not equal to the atcual isBought", true, tail.isBought);
        Assert.assertEquals("The level is not equal to the atcual level", 1, tail.level);

        ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
        Tail tailRe = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The isBought is not equal to the atcual isBought", true, tailRe.isBought);
        Assert.assertEquals("The level is not equal to the atcual level", 2, tailRe.level);
    }

    /// <summary>
    /// The pet id is parsed the same way, so "p001" gives 1. The pet is read only after collecting,
    /// so its state beforehand is not checked; the first collection should give level 1 and the
    /// chained second one level 2.
    /// </summary>
    void TestFirstWordIsPFirstSuccese(string type){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
        Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The level is not equal to the atcual level", 1, pet.level);
        TestFirstWordIsPSecondSuccese(type);
    }

    void TestFirstWordIsPSecondSuccese(string type){
        ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
        Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(int.Parse(type.Remove(0, 1)));
        Assert.assertEquals("The level is not equal to the atcual level", 2, pet.level);
    }
}
