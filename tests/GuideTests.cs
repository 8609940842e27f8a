/*
 * Walks the guide service's index and step counters. Stepping past a guide's last step moves to
 * the next guide, and stepping past the final guide gives index -1 with no step data. The
 * testGuide behaviour jumps to fixed guides when ClickThis is sent. The guide check lets through
 * only the tap the current guide expects.
 */
using UnityEngine;
using Xunit;
using GuideConst = GuideDatasetData.GuideConst;

public class GuideTests : GameTest
{
	static IGuideService Guide()
	{
		return ServiceFactory.SharedFactory.GetGuideService();
	}

	[Fact]
	public void AGuideStepAdvancesAndTheLastStepLeadsToTheNextGuide()
	{
		Assert.Equal(0, Guide().GetGuideIndex());
		GuideStepData first = Guide().GetGuideStepFingerMoveData();
		Assert.True(first.IsCoachMod);
		// A coach step holds one talking flag for each conversation line.
		Assert.Equal(first.Conversation.Length, first.IsCoachTalking.Length);

		Guide().SetGuideStepToNext();
		Assert.Equal(1, Guide().GetGuideStep());
		Assert.NotSame(first, Guide().GetGuideStepFingerMoveData());

		// Guide 0's last step leads to index 2 with step 0. The last step of guide 2 ends guiding
		// with index -1.
		Guide().SetGuideStep(Guide().GetGuideIndexLength(0) - 1);
		Guide().SetGuideStepToNext();
		Assert.Equal(2, Guide().GetGuideIndex());
		Assert.Equal(0, Guide().GetGuideStep());

		Guide().SetGuideStep(Guide().GetGuideIndexLength(2) - 1);
		Guide().SetGuideStepToNext();
		Assert.Equal(-1, Guide().GetGuideIndex());
		Assert.Null(Guide().GetGuideStepFingerMoveData());
	}

	[Fact]
	public void TheTestGuideHarnessJumpsToTheBadgeAndTaskGuides()
	{
		GameObject harness = new GameObject("testGuide");
		testGuide test = harness.AddComponent<testGuide>();
		// One step runs the harness's setup before its badge field is changed.
		EngineLoop.Step();

		test.badge = true;
		harness.SendMessage("ClickThis");
		// With badge set, ClickThis jumps to the badge tab guide at step 1. With it cleared,
		// ClickThis jumps to the daily task guide at step 5.
		Assert.Equal((int)GuideConst.BADGE_TAB, Guide().GetGuideIndex());
		Assert.Equal(1, Guide().GetGuideStep());
		Assert.NotNull(Guide().GetGuideStepFingerMoveData());

		test.badge = false;
		harness.SendMessage("ClickThis");
		Assert.Equal((int)GuideConst.DAILY_TASK, Guide().GetGuideIndex());
		Assert.Equal(5, Guide().GetGuideStep());
		Assert.NotNull(Guide().GetGuideStepFingerMoveData().stepDisc);
	}

	[Fact]
	public void TheGuideCheckLetsOnlyTheExpectedTapThroughAndParksAGuideLeftEarly()
	{
		IGuideCheckService check = ServiceFactory.SharedFactory.GetGuideCheckService();
		GameObject taskBook = new GameObject("2-TaskBookButton");
		GameObject other = new GameObject("Other");

		// In the last guide only the object named 2-TaskBookButton passes.
		Guide().SetGuideIndex(Guide().GetGuideLength() - 1);
		Assert.True(check.GuideCheckIsTrue(taskBook));
		Assert.False(check.GuideCheckIsTrue(other));

		// Guide 28 is treated as left early. Any tap passes, the index becomes -1 and 28 is parked
		// in the recycle list. With no guide running, every tap passes.
		Guide().SetGuideIndex(28);
		Assert.True(check.GuideCheckIsTrue(other));
		Assert.Equal(-1, Guide().GetGuideIndex());
		Assert.Contains("28", Guide().GetRecycleList());
		Assert.True(check.GuideCheckIsTrue(other));

		string[] parked = { "21", "28" };
		// ActiveRecycle resumes the parked guide 28 from step 0.
		Guide().ActiveRecycle(parked);
		Assert.Equal(28, Guide().GetGuideIndex());
		Assert.Equal(0, Guide().GetGuideStep());
	}
}
