/// <summary>
/// Step of the score manager's leaderboard call in progress.
/// </summary>
public enum LB_State
{
	FREE,
	FETCHING_SCORE,
	SAVING_SCORE,
	EDIT_SCORE,
	LB_GLOBAL,
	LB_USER_RANK
}
