using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BadgeTasksProgress : MonoBehaviour {

	IList<Task> currentBadgeTasks;

	// Use this for initialization
	void Start () {
		int currentBadgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
		currentBadgeTasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(currentBadgeLevel);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows progress of the first unfinished badge task as a percentage, only while a run is in
	/// progress.
	/// </summary>
	void OnGUI()
	{
		int currentGameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();

		if(currentGameMode == GameModeService.NORMAL_MODE)
		{
			// If every task is complete the loop never breaks, so the first task is shown; an
			// empty task list shows nothing.
			int currentTask = 0;
			for(int i=0;i<currentBadgeTasks.Count;i++)
			{
				if(!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(currentBadgeTasks[i].id))
				{
					currentTask = i;
					break;
				}
			}

			if(currentBadgeTasks.Count == 0)
				return;

			int currentNumber = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(currentBadgeTasks[currentTask].id);
			int totalNumber  = currentBadgeTasks[currentTask].targetCount;

			// A zero target count gives infinity or NaN rather than an exception, since this is
			// float division.
			float percent = currentNumber*1.0f / totalNumber;
			GUI.Label(new Rect(275,20,200,50),percent*100+"%");
		}
	}
}
