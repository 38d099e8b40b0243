/// <summary>
/// Team ids with a fixed meaning.
/// </summary>
public class CTeamData
{
	public enum eTeamID
	{
		/// <summary>
		/// The team the user builds from their own cards (world tour and multiplayer squads).
		/// </summary>
		eUserTeamID = 60001,
	}
}
