/// <summary>
/// Kind of leaderboard an event ranks on.
/// </summary>
public enum LeaderBoardType
{
	Default
}
