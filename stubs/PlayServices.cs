// Stand-ins for the play services, analytics and the rating prompt: each keeps what it was given.
using System.Collections.Generic;

public static class GooglePlayManager
{
	public static List<string> achievements = new List<string>();
	public static Dictionary<string, long> scores = new Dictionary<string, long>();
	/// <summary>
	/// Only appended to this list; nothing is sent to Google Play as the real call would.
	/// </summary>
	public static void ReportAchievement(string id) => achievements.Add(id);
	public static void SubmitScore(string leaderboardId, long score) => scores[leaderboardId] = score;
}

public static class GoogleAnalytics
{
	public static List<string> screens = new List<string>(), events = new List<string>();
	public static void LogScreen(string screen) => screens.Add(screen);
	public static void LogEvent(string category, string action) => events.Add(category + "/" + action);
}

public static class AndroidRateUsPopUp
{
	public static int shown;
	public static void Show() => shown++;
}
