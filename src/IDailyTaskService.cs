/*
 * Contract that supplies the list of daily tasks.
 */
using System.Collections.Generic;
using UnityEngine;

					
public interface IDailyTaskService{

	IList<DailyTask> getDailyTask();

}
