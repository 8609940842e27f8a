/*
 * Plain data record: id, TaskType tsT, tgM, tgT, tgC and an EventReward list re.
 */
using System.Collections.Generic;

public class EventTask
{
	public int id;
	public TaskType tsT;
	public int tgM;
	public string tgT;
	public int tgC;
	public IList<EventReward> re;
}
