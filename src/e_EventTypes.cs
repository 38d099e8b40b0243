/// <summary>
/// Match events that earn experience points and appear in the result panels.
/// </summary>
public enum e_EventTypes
{
	Single,
	Four_Boundary,
	Six_Boundary,
	Half_Century,
	Century,
	BattingHatrick,
	Partnership_50_Runs,
	Partnership_100_Runs,
	Dot_Ball,
	Maiden_Over,
	Clean_Bowled,
	LBW,
	Catch,
	Runout,
	Wicket_Hatrick,
	Individual_10_Wickets,
	Review_Result_Is,
	Match_Won
}
