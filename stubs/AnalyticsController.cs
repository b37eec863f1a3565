// Stand-in for the analytics service: events are written to the log.
public class AnalyticsController
{
	public static void LogEvent(string category, string action)
	{
		UnityEngine.Debug.Log("Analytics: " + category + " " + action);
	}
}
