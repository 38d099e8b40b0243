namespace LORROTEC
{
	/// <summary>
	/// How the chosen fielder meets the ball, as decided by the fielding AI.
	/// </summary>
	public enum FIELDING_TYPE
	{
		NONE,
		STRAIGHT_CATCH,
		NORMA_FIELDING,
		SKID,
		JUMP_CATCH,
	}
}
