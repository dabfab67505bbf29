/// <summary>
/// Names leaderboard kinds; Score is the only member.
/// </summary>
public enum LeaderboardNames
{
    Score
}
