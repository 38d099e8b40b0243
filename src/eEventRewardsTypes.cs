/// <summary>
/// Occasions on which an event hands out rewards.
/// </summary>
public enum eEventRewardsTypes
{
	MatchWin,
	TournamentWin,
	MainEventWin,
	NthMatchWin,
	NthTournamentWin
}
