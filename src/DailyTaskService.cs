/*
 * Returns three new DailyTask objects, each with the same fixed description; the field holds only
 * the last one created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DailyTaskService : IDailyTaskService
{
    private DailyTask dailyTask;
    public DailyTaskService()
    {
    }
    public IList<DailyTask> getDailyTask()
    {
        IList<DailyTask> list = new List<DailyTask>();
        for (int i = 0; i < 3;i++ )
        {
            dailyTask = new DailyTask();
            dailyTask.Desc = "喵星人来也，小鱼全部吃掉";
            list.Add(dailyTask);
        }
        return list;
    }
}
