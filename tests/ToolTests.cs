/*
 * Checks that tool counts and levels are saved: a new ToolService reads them back. It also checks
 * that one magnet upgrade sets level 1 and an 8-second duration, which the market data shows too.
 * Buying a mystery box makes it active and exposes its first skill; using it clears both the box
 * and the skill.
 */
using System.Linq;
using Xunit;

public class ToolTests : GameTest
{
	static ServiceFactory F => ServiceFactory.SharedFactory;

	[Fact]
	public void ToolsAreStockedUpgradedAndUsedAndAMysteryBoxIsOpened()
	{
		IToolService tools = F.GetToolService();
		tools.AddToolCount(TOOL_TYPE.SHIELD, 3);
		tools.AddToolCount(TOOL_TYPE.SHIELD, -1);
		tools.UpgradeLevel(TOOL_TYPE.MAGNET);
		// 3 added and 1 taken leaves 2.
		Assert.Equal(2, new ToolService().GetToolCount(TOOL_TYPE.SHIELD));
		Assert.Equal(1, new ToolService().GetToolLevel(TOOL_TYPE.MAGNET));
		// With no skill in play, the plain time and the duration are both 8 seconds at level 1.
		Assert.Equal(8f, tools.GetToolTimeWithoutSkill(TOOL_TYPE.MAGNET));
		Assert.Equal(8f, tools.GetToolDuration(TOOL_TYPE.MAGNET));
		Assert.Equal(1, MarketToolDataProvider.GetAllMarketToolData().Single(m => m.tool.toolType == TOOL_TYPE.MAGNET).level);

		MyseriousBox box = tools.BuyMyseriousBox();
		Assert.Same(box, tools.GetActiveMyseriousBox());
		Assert.Equal(new[] { box.skill[0].ToString() }, tools.GetNowActiveMyseriousBoxSkill());
		tools.UseMyseriousBox();
		Assert.Null(tools.GetActiveMyseriousBox());
		Assert.Null(tools.GetNowActiveMyseriousBoxSkill());
	}
}
