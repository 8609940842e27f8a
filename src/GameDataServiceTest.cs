/*
 * Checks the game data service's lookups against fixed expected values for stars 1 to 5. The
 * values cover the top and start level per star, the start star, the experience needed for the
 * next level, and a feed card's experience, score multiplier and cost. Each mismatch is reported
 * through AssertEqual as a Debug.LogError and the run goes on; a final log marks the end.
 */
using UnityEngine;

public class GameDataServiceTest : MonoBehaviour {
    // Use this for initialization
    private void Start() {
        IGameDataService gameDateService = ServiceFactory.SharedFactory.GetGameDataService();
        // Top level per star is expected to be 10, 20, 40, 60 and 80 for stars 1 to 5.
        AssertEqual("top star wrong",10,gameDateService.GetTopLevelForStar(1));
        AssertEqual("top star wrong",20,gameDateService.GetTopLevelForStar(2));
        AssertEqual("top star wrong",40,gameDateService.GetTopLevelForStar(3));
        AssertEqual("top star wrong",60,gameDateService.GetTopLevelForStar(4));
        AssertEqual("top star wrong",80,gameDateService.GetTopLevelForStar(5));

        AssertEqual("start level wrong",1,gameDateService.GetStartLevelForStar(1));
        AssertEqual("start level wrong",1,gameDateService.GetStartLevelForStar(2));
        AssertEqual("start level wrong",1,gameDateService.GetStartLevelForStar(3));
        AssertEqual("start level wrong",5,gameDateService.GetStartLevelForStar(4));
        AssertEqual("start level wrong",10,gameDateService.GetStartLevelForStar(5));

        AssertEqual("start star wrong",1,gameDateService.GetStartStarForStar(1));
        AssertEqual("start star wrong",1,gameDateService.GetStartStarForStar(2));
        AssertEqual("start star wrong",1,gameDateService.GetStartStarForStar(3));
        AssertEqual("start star wrong",1,gameDateService.GetStartStarForStar(4));
        AssertEqual("start star wrong",2,gameDateService.GetStartStarForStar(5));

        // For star 5, level 79 needs 53200, while level 80 is the top level listed above for star
        // 5 and is expected to give -1.
        AssertEqual("required exp wrong",0,gameDateService.GetExpForNextCardLevel(2,0));
        AssertEqual("required exp wrong",1200,gameDateService.GetExpForNextCardLevel(2,1));
        AssertEqual("required exp wrong",11610,gameDateService.GetExpForNextCardLevel(2,10));

        AssertEqual("required exp wrong",1600,gameDateService.GetExpForNextCardLevel(3,1));
        AssertEqual("required exp wrong",53200,gameDateService.GetExpForNextCardLevel(5,79));
        AssertEqual("required exp wrong",-1,gameDateService.GetExpForNextCardLevel(5,80));

        AssertEqual("feed exp wrong",429336,gameDateService.GetExpOfFeedCard(5,80));
        // The float multiplier is compared against 20 within 0.001 and passed as a bool, because
        // exact float equality would be fragile.
        AssertEqual("feed exp wrong",true,Mathf.Abs(20-gameDateService.GetCardScoreMultiplier(5,80,1))<0.001);

        AssertEqual("feed cost wrong",23875,gameDateService.GetCostOfFeedCard(5,80));
        Debug.Log("GameDataServiceTest finish");
    }

    // Update is called once per frame
    private void Update() {
    }

    /// <summary>
    /// Uses object.Equals on boxed values, so the types must match as well as the numbers; an int
    /// expected against a long actual fails. expected must be non-null because Equals is called on
    /// it.
    /// </summary>
    private void AssertEqual(string msg, object expected, object actual) {
        if (!expected.Equals(actual)) {
            Debug.LogError("assertion failed with msg " + msg + " expected " + expected + " but actual "+actual);
        }
    }
}
