/*
 * Builds one MarketToolData per tool from the tool service, in the order the service returns them,
 * and reads each tool's level by its toolType.
 */
using System.Collections.Generic;

public class MarketToolDataProvider
{
	public static IList<MarketToolData> GetAllMarketToolData()
	{
		IToolService toolService = ServiceFactory.SharedFactory.GetToolService();
		IList<MarketToolData> result = new List<MarketToolData>();
		foreach (ToolInGame tool in toolService.GetAllToolsData())
		{
			MarketToolData data = new MarketToolData();
			data.tool = tool;
			data.level = toolService.GetToolLevel(tool.toolType);
			result.Add(data);
		}
		return result;
	}
}
