/*
 * An in-game tool: its type, name and description, and its list of data entries.
 */
using System.Collections.Generic;

public class ToolInGame
{
	public int id;
	public TOOL_TYPE toolType;
	public string name;
	public string disc;
	public IList<ToolInGameData> toolData;
}
