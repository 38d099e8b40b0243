namespace LORROTEC
{
	/// <summary>
	/// Boundary reached by a ball that no fielder stops.
	/// </summary>
	public enum BOUNDARY_RUN_TYPE
	{
		NONE,
		FOUR,
		SIX,
	}
}
