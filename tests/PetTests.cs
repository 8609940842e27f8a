/*
 * Checks summoning against the pet probability table, the level cap on repeats and upgrades, the
 * used pet and its skills surviving a reload, and unlocking pets by stage. The last test runs the
 * choukatest harness and totals the counts in its log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PetTests : GameTest
{
	[Fact]
	public void SummonsFollowTheirOddsAndARepeatRaisesTheLevelUpToTheTop()
	{
		IPetService pets = ServiceFactory.SharedFactory.GetPetDataService();
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		Dictionary<int, int> times = new Dictionary<int, int>();
		for (int i = 0; i < 300; i++)
		{
			int id = pets.BuyPetSet(false).id;
			// Counts how often each pet id is drawn across 300 summons.
			times[id] = times.TryGetValue(id, out int n) ? n + 1 : 1;
		}
		// Treats the odds table as cumulative: every drawn id must have a value strictly above the
		// previous entry, so an id whose entry equals the one before it can never be drawn. Id 0
		// is compared with 0.
		Assert.All(times.Keys, id => Assert.True(data.GetBuyPetCoinProbability()[id] > (id == 0 ? 0 : data.GetBuyPetCoinProbability()[id - 1])));
		foreach (KeyValuePair<int, int> drawn in times)
		{
			Pet pet = new PetService().GetPet(drawn.Key);
			Assert.True(pet.owned);
			// Each repeat adds a level up to the quality's top; a pet drawn 5 times with a top of
			// 3 must be at level 3.
			Assert.Equal(System.Math.Min(drawn.Value, data.GetPetTopLevelForQuality(pet.quality)), pet.level);
		}
		Assert.DoesNotContain(16, Enumerable.Range(0, 200).Select(i => pets.BuyPetSet(true).id));
	}

	[Fact]
	public void UpgradeStopsAtTheTopLevelForTheQuality()
	{
		IPetService pets = ServiceFactory.SharedFactory.GetPetDataService();
		pets.OwnPet(9);
		pets.UpgradePet(9);
		Assert.Equal(2, new PetService().GetPet(9).level);

		pets.SetPetLevel(9, 20);
		Assert.False(pets.CanGoToNextLevel(9));
		pets.UpgradePet(9);
		Assert.Equal(20, pets.GetPet(9).level);
	}

	[Fact]
	public void TheUsedPetBringsItsSkillsAndLocksOpenByStage()
	{
		IPetService pets = ServiceFactory.SharedFactory.GetPetDataService();
		Assert.Null(pets.GetUsedPet());
		Assert.False(pets.GetIsHvaeOnyOnePetEquipMent());
		pets.OwnPet(13);
		pets.UsePet(13);
		IPetService restarted = new PetService();
		Assert.Equal(13, restarted.GetUsedPet().id);
		Assert.Equal(new[] { "s008" }, restarted.GetNowUsedPetSkills());
		Assert.True(restarted.GetIsHvaeOnyOnePetEquipMent());

		Assert.False(pets.GetPet(0).isLock);
		Assert.True(pets.GetPet(9).isLock);
		// Stage onLockLevel - 1 is one short, so the pet stays locked; at onLockLevel it unlocks,
		// and a reloaded service sees that.
		pets.UnlockPetByLevel(pets.GetPet(9).onLockLevel - 1);
		Assert.True(pets.GetPet(9).isLock);
		pets.UnlockPetByLevel(pets.GetPet(9).onLockLevel);
		Assert.False(new PetService().GetPet(9).isLock);
	}

	[Fact]
	public void ChoukatestHarnessTalliesTenThousandSummons()
	{
		string log = Harness.Run("choukatest", 1);
		Assert.DoesNotContain("Exception:", log);
		// Each log line reports one character's count after "Time is", and together the counts
		// must add up to 10000.
		Assert.Equal(10000, Regex.Matches(log, @"characterId=\d+Time is (\d+)").Sum(m => int.Parse(m.Groups[1].Value)));
	}
}
