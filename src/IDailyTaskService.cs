using System.Collections.Generic;
using UnityEngine;
using target = DailyTask.Target;

using SimpleJson;
					
public interface IDailyTaskService{

	IList<DailyTask> getDailyTask();

}
