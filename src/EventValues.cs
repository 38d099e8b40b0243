/// <summary>
/// Holds public static, writable integers for AI team batting and bowling buffs: 5 for qualifiers,
/// 10 for semi-finals, 15 for finals.
/// </summary>
public class EventValues {
	public EventValues () 
    {
    }

    public static int AI_TEAM_BUFF_QUALIFIERS_BATTING       = 5;
    public static int AI_TEAM_BUFF_QUALIFIERS_BOWLING       = 5;
    public static int AI_TEAM_BUFF_SEMI_FINALS_BATTING      = 10;
    public static int AI_TEAM_BUFF_SEMI_FINALS_BOWLING      = 10;
    public static int AI_TEAM_BUFF_FINALS_BATTING           = 15;
    public static int AI_TEAM_BUFF_FINALS_BOWLING           = 15;

}
