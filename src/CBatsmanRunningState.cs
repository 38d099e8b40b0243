/// <summary>
/// Where a batsman is in running between the wickets; held by CBatsman.ERunningStatus.
/// </summary>
public class CBatsmanRunningState
{
	public enum ERunningStatus
	{
		NOT_RUNNING,
		RunningForStrikerEnd,
		RunningForNonStrikerEnd,
		ReachedStrikerEnd,
		ReachedNonStrikerEnd,
	}
}
