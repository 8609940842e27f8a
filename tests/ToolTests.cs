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
		Assert.Equal(2, new ToolService().GetToolCount(TOOL_TYPE.SHIELD));
		Assert.Equal(1, new ToolService().GetToolLevel(TOOL_TYPE.MAGNET));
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

	[Fact]
	public void EveryToolHasItsTimeAtEachLevelAndEveryBoxIdCanBeDrawn()
	{
		IToolService tools = F.GetToolService();
		foreach (ToolInGame tool in tools.GetAllToolsData())
		{
			Assert.Equal(tool, tools.GetAllToolsData()[tool.id]);
			for (int level = 0; level < tool.toolData.Count; level++)
			{
				Assert.Equal(tool.toolData[level].value, tools.GetToolTimeWithoutSkill(tool.toolType));
				tools.UpgradeLevel(tool.toolType);
			}
		}
		foreach (TOOL_TYPE timed in new[] { TOOL_TYPE.SHIELD, TOOL_TYPE.DIE_RUSH, TOOL_TYPE.MAGNET, TOOL_TYPE.ENLARGE, TOOL_TYPE.DOULE_COIN, TOOL_TYPE.SCORE_MULTIPLIER_UP })
			Assert.Contains(tools.GetAllToolsData(), t => t.toolType == timed);
		Assert.Equal(0f, tools.GetToolTimeWithoutSkill(TOOL_TYPE.LIFE_RELAY));

		for (int id = 0; id < 10; id++)
			Assert.Single(tools.GetMyseriousBox(id).skill);
	}
}
