/*
 * Holds the leaderboard ID as a single compile-time string constant.
 */
using UnityEngine;

public static class GPGSIds {
	public const string leaderboard_sections_traveled = "YOUR_LEADERBOARD_ID";
}
