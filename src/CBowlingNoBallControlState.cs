/*
 * Tracks the bowler's run-up as a run of depth regions and lets a button press judge the delivery.
 * OnEnter measures from the bowler's current foot z to the green zone start. It cuts a dead zone
 * from the end of that span by a percentage from the bowling animation data, or 20 when there is
 * none, and sizes the page's dead zone sprite to match. Each GameUpdate reads the foot z, moves
 * Cancel to Dead to Green to Red as each boundary is passed, and moves the page pointer by the
 * percentage through the current region. A press stops updates, and in the cancel zone it forces a
 * dead ball.
 */
using UnityEngine;


public class CBowlingNoBallControlState : CInGameState
{
	/// <summary>
	/// Only Idle, CancelZone, DeadZone, Green and Red are set in this class; GameUpdate drives the
	/// last four and does nothing in Idle.
	/// </summary>
	public enum InternalState
	{
		DeActive = 0,
		Green,
		Red,
		DeadZone,
		CancelZone,
		Idle,

	}
	public CBowlingNoBallControlPage  m_page = null ;
	public float m_startDepth;
	public float m_deadZoneStartDepth;
	/// <summary>
	/// Depths are z values that grow as the bowler runs in, so every boundary check below uses
	/// greater-than.
	/// </summary>
	public float m_greenStartDepth = -12.3f;
	public float m_greenEndDepth = -10.5f; 
	public float m_endDepth = -7.5f;
	public InternalState m_state = InternalState.Idle;

	private bool m_bStopUpdate = false;

	public int m_percentDeadZone;
	private Vector3 m_BowlerPosition;

	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.BowlingNoBallControlState;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		// Region tracking stays idle until PageCreated switches the state to CancelZone.
		m_state = InternalState.Idle;
		m_bStopUpdate = false;

		m_startDepth = CGameModuleHandler.Instance.GetBowlerFootPosition().z;
		float lTotalLength =  m_greenStartDepth - m_startDepth;
		if(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData != null)
		{
			m_percentDeadZone = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_PercentRegionDeadZone;
		}
		else
		{
			m_percentDeadZone = 20;
		}
		// Example: a foot z of -20 gives a span of 7.7 up to the green start of -12.3. At 20
		// percent the dead zone starts at -12.3 - 1.54 = -13.84, so the cancel zone runs from -20
		// to -13.84.
		m_deadZoneStartDepth = m_greenStartDepth - (lTotalLength * m_percentDeadZone) / 100.0f;
		if ( m_page != null )
		{
			m_page.SetNewCancelTop( m_percentDeadZone );
			// Integer math: a 200 pixel cancel sprite at 20 percent gives a 40 pixel dead zone.
			int lheight = ( m_page.m_CancelZoneSprite.height * m_percentDeadZone ) / 100;
			m_page.m_DeadZoneSprite.height = lheight;
		}
		else
		{

			DebugUtils.Log("-----------m_page is null !!! stop ", (int)CDebugMenu.DebugMenuCategory.BOWLING_DEBUG, DebugCategory.ALL);
		}
		CInGameScoreHudPage lpage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
		
		if (lpage != null)
		{
			lpage.SetSpeedAndAngle(CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed, CGameModuleHandler.Instance.BowlingData.SpinAngle);
           
		}

	}

	private void PageCreated( CUIPage page )
	{
		m_page = page as CBowlingNoBallControlPage ;
		// Gives the page a back-reference to this state.
		m_page.m_State = this;
		
		// Setting CancelZone here is what starts region tracking in GameUpdate.
		m_state = InternalState.CancelZone;
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling ,CFTUEManager.eFTUEState.BowlingTrajectory ,CFTUEManager.eFTUEStateStatus.Complete))
		{
			 // Once the trajectory tutorial step is complete, the page's collider stays off until
			 // the bowler reaches the green zone.
			 m_page.DisableCollider();
		}
	}

	public override void OnExit ()
	{
		m_page = null ;
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.BOWLING_NO_BALL_CONTROL ) ;
		m_state = InternalState.Idle;

		base.OnExit ();
	}

	public override void GameUpdate (float a_fDeltaTime)
	{
		base.GameUpdate (a_fDeltaTime);
		if (m_bStopUpdate) {
			return;
		}


		switch(m_state)
		{
		case InternalState.CancelZone:
			{
				m_BowlerPosition = CGameModuleHandler.Instance.GetBowlerFootPosition ();
				
				// goto case checks the next boundary in the same frame, so a bowler who is already
				// past several boundaries skips ahead at once.
				if ( m_BowlerPosition.z > m_deadZoneStartDepth ) // meaning cancel zone ends
				{
					m_state = InternalState.DeadZone;
					goto case InternalState.DeadZone;
				}
				else
				{
					if ( m_page != null )
					{
						m_page.UpdatePointer( 1 ,GetPercentage( 1, m_BowlerPosition.z  ));
					}
				}
			}

			break;
		case InternalState.DeadZone:

			m_BowlerPosition = CGameModuleHandler.Instance.GetBowlerFootPosition();
			if ( m_BowlerPosition.z > m_greenStartDepth  )
			{
				m_state = InternalState.Green;

				if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling ,CFTUEManager.eFTUEState.BowlingTrajectory ,CFTUEManager.eFTUEStateStatus.Complete))
				{
					GameFSM.FTUEManager.EventRaiseForShow();
					m_page.EnableCollider();
				}
				goto case InternalState.Green;
			}
			else
			{
				if ( m_page != null )
				{
					m_page.UpdatePointer( 2 ,GetPercentage( 2, m_BowlerPosition.z ));
				}
			}

			break;
		case InternalState.Green:

			m_BowlerPosition = CGameModuleHandler.Instance.GetBowlerFootPosition();
			if ( m_BowlerPosition.z > m_greenEndDepth )
			{
				m_state = InternalState.Red;
				goto case InternalState.Red;
			}
			if ( m_page != null )
			{
				m_page.UpdatePointer( 3 ,GetPercentage( 3, m_BowlerPosition.z ));
			}

			break;
		case InternalState.Red:
			   
			m_BowlerPosition = CGameModuleHandler.Instance.GetBowlerFootPosition();
			if ( m_page != null )
			{
				m_page.UpdatePointer( 4 ,GetPercentage( 4, m_BowlerPosition.z ));
			}

			break;
		}
	}

	/// <summary>
	/// Normalises a depth into 0 to 100 between the bounds of region 1 (cancel), 2 (dead), 3
	/// (green) or 4 (red); any other region gives 0.
	/// </summary>
	private float GetPercentage(int region, float bowlerDepth)
	{
		switch(region)
		{
		case 1:
			return   CUtilities.NormaliseInRange( bowlerDepth, m_startDepth, m_deadZoneStartDepth, 0.0f, 100.0f);
		case 2:
			return   CUtilities.NormaliseInRange( bowlerDepth, m_deadZoneStartDepth, m_greenStartDepth, 0.0f, 100.0f);
		case 3:
			return   CUtilities.NormaliseInRange( bowlerDepth, m_greenStartDepth, m_greenEndDepth, 0.0f, 100.0f);
		case 4:
			return   CUtilities.NormaliseInRange( bowlerDepth, m_greenEndDepth, m_endDepth, 0.0f, 100.0f);

		}
		return 0.0f;
	}

	internal void NoBallControlPressed()
	{
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingNoBallControl, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
		// After any press the regions stop advancing. A press in the dead zone, red zone or idle
		// changes nothing else here.
		m_bStopUpdate = true ;
		switch(m_state)
		{
		case InternalState.Green:
			//in greenzone 
			//nothing changes , it is NOT a no ball so let it go, also the marker position 
			break;
		case InternalState.CancelZone:

			//in cancel zone 
			//ball will be forced to be a dead ball
			CGameSettings.m_EBallType = CGameSettings.EBallType.DEAD_BALL;
			CObjectBehaviourSingleton< CBowlingModuleHandler >.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingCancelState);
			break;

		}
	}
}
