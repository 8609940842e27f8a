/*
 * Checks the starting line-up, which slots are unlocked, the team score multiplier, and how
 * members are added to and removed from the line-up; -1 marks an empty slot throughout.
 */
using UnityEngine;
using Xunit;

public class LineUpTests : GameTest
{
	[Fact]
	public void TheFirstTeamIsTheStarterDeckAndScoresTheSumOfItsCardsButExpCards()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		ILineUpService lineUp = ServiceFactory.SharedFactory.GetLineUpService();
		Assert.Equal(new[] { 2, 0, 1, -1 }, lineUp.GetLineUp());
		Assert.True(lineUp.GetSlotStatusIsUnLock(0) && lineUp.GetSlotStatusIsUnLock(1) && lineUp.GetSlotStatusIsUnLock(2));
		Assert.False(lineUp.GetSlotStatusIsUnLock(3));

		// The sum 13 + 2 + 1.5 = 16.5 must stay the same after a card is put into slot 3, which
		// the assertion above shows is locked.
		Assert.Equal(13f + 2f + 1.5f, lineUp.GetTeamScoreMultiplier(), 3);
		lineUp.ChangeToLineup(3, cards.CreateTargetCard(11, 40, -100));
		Assert.Equal(16.5f, lineUp.GetTeamScoreMultiplier(), 3);
	}

	[Fact]
	public void MembersFillTheFirstFreeSlotAndTheLastOneStays()
	{
		ILineUpService lineUp = ServiceFactory.SharedFactory.GetLineUpService();
		lineUp.SetTeamLineup(4, -1, -1);
		lineUp.AddToLineup(7);
		lineUp.AddToLineup(8);
		Assert.Equal(new[] { 4, 7, 8, -1 }, lineUp.GetLineUp());
		lineUp.RemoveFromLineup(7);
		Assert.Equal(new[] { 4, 8 }, lineUp.GetContinuousLineUp());
		// Removing the last remaining member is refused: a fresh LineUpService still reads 4 in
		// the first slot.
		lineUp.RemoveFromLineup(8);
		lineUp.RemoveFromLineup(4);
		Assert.Equal(new[] { 4, -1, -1, -1 }, new LineUpService().GetLineUp());
	}
}
