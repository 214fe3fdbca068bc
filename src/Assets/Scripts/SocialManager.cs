using UnityEngine;

public static class SocialManager
{
	// An achievement was unlocked during the current run (nothing in the game unlocks one).
	public static bool newAchievement = false;

	// The phone's native busy spinner, shown while the game waits on another app or the plugin.
	public static void StartActivityIndicator()
	{
		Handheld.StartActivityIndicator();
	}

	public static void StopActivityIndicator()
	{
		Handheld.StopActivityIndicator();
	}
}
