using UnityEngine;

/// <summary>
/// Settings and state that the menus, the career and the match share for the whole app run.
/// </summary>
public class Vars {
	public static bool sound = true;
	public static bool timedGame = false;
	public static int goalsRequiredToWin = 3;
	// In seconds.
	public static int matchLength = 180;
	public static int numberOfPlayers = 1;
	public static bool allowRematch;
	// 1 when the menu scene that comes back after a match should play out the career round.
	public static int showMenuOnStart;
	public static int[] teamIDs;
	public static string[] teamNames;
	public static int ownCareerTID;
	// Indexed by division 0-3; only the bottom division is open at first.
	public static bool[] divsLocked = {true, true, true, false};
	public static int currentTable;
	public static int fixtureRound;
	public static int[] score = new int[2];
	public static int AISkill;
	public static bool mobile;
	public static bool alreadyInitialised;

	/// <summary>
	/// The direction from the first point to the second in degrees 0..360, counter-clockwise from +x.
	/// </summary>
	public static float angle(float x1, float y1, float x2, float y2)
	{
		float val = Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
		if(val < 0)
			val += 360;
		return val;
	}

	public static float distance(float x1, float y1, float x2, float y2)
	{
		return Vector2.Distance(new Vector2(x1, y1), new Vector2(x2, y2));
	}
}
