// Stand-in for the Bugly crash-report SDK (not here): writes what it is asked to report to the log.
using UnityEngine;

namespace com.tencent.bugly.unity3d
{
	public enum LogSeverity
	{
		LogError
	}

	public static class Bugly
	{
		public static void EnableLog(bool enable)
		{
			Debug.Log("Bugly: log " + (enable ? "on" : "off"));
		}

		public static void RegisterHandler(LogSeverity level)
		{
			Debug.Log("Bugly: reports " + level + " and above");
		}

		public static void EnableExceptionHandler()
		{
			Debug.Log("Bugly: exception handler on");
		}
	}
}
