/*
 * Holds three Task lists as public fields and has no behavior.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class TestTaskList {

	public IList<Task> BadgeTasks;
	public IList<Task> DailyTasks;
	public IList<Task> MainTasks;
}
