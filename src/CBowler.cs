using UnityEngine;

/// <summary>
/// The bowling player. A bowler is also a fielder (appeals, run-outs), so the fielding behaviour
/// comes from CFielder; this adds where the run-up starts and the bones the ball and the camera
/// follow.
/// </summary>
public class CBowler : CFielder
{
	#region public component variables
	public Transform m_FootStepTransform;
	public Transform m_BodyTransform;
	public CBowlingAnimationData m_BowlingAnimationData = new CBowlingAnimationData();
	#endregion

	/// <summary>
	/// Where the bowler stands at the start of the run-up.
	/// </summary>
	public Vector3 BowlerPosition
	{
		get
		{
			return BowlerTransform.position;
		}
		set
		{
			BowlerTransform.position = value;
		}
	}

	private Transform BowlerTransform
	{
		get { return (m_Transform != null) ? m_Transform : transform; }
	}

	/// <summary>
	/// The ball sits in the bowling hand: the left hand for a left-arm bowler.
	/// </summary>
	public Transform GetBowlersHandTransform()
	{
		if (IGPlayer != null && IGPlayer.PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Left && m_FielderLeftHandTransform != null)
		{
			return m_FielderLeftHandTransform;
		}
		return m_FielderHandTransform;
	}

	public Transform GetBowlersBodyTransform()
	{
		return (m_BodyTransform != null) ? m_BodyTransform : BowlerTransform;
	}

	/// <summary>
	/// Animation event at the release frame of the run-up: the ball leaves the hand at the
	/// bowling data's start position and the delivery starts.
	/// </summary>
	public void AnimEventReleaseBall()
	{
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position = CGameModuleHandler.Instance.BowlingData.startPosition;
		CGameSettings.m_IsBallDetached = true;
		CGameModuleHandler.Instance.StartBallDelivery();
	}
}
