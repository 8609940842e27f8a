public class GuideDatasetData
{
	/// <summary>
	/// Tutorial ids, i.e. positions in GuideService's guideDatas: the task-book tutorial and the
	/// badge-challenge tutorial.
	/// </summary>
	public enum GuideConst
	{
		DAILY_TASK = 3,
		BADGE_TAB = 10
	}
}
