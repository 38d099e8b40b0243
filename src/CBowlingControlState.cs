/*
 * Runs the bowling control step of a delivery. On entry it opens the bowling control page, shows
 * the pause button, clears the bowler's bowling flag, hides the bowling marker and second marker,
 * and starts the score HUD tween. On exit it takes the accuracy from the bowling module, or the
 * forced pitch deviation when that flag is set. It then resizes and places the marker by the
 * bowling data mapping factors and puts the second marker back at its original position at half
 * size. It also removes the pages and records the pitch deviation as the match accuracy text.
 */
using UnityEngine;

public class CBowlingControlState : CInGameState
{
	/// <summary>
	/// Set in OnEnter only when LoadBowlingMarker returns an object; nothing here resets it, and
	/// OnExit does its marker work only when it is non-null.
	/// </summary>
	private CMarkerAdjustment m_markerAdjustmentScript = null;
	public CBowlingControlState()
	{

	}

	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.BowlingControlState;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();

		DebugUtils.Log("CBowlingControlState : OnEnter", 0, DebugCategory.ALL);
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.BOWLING_CONTROL_PAGE, OnPageCreated ) ;
		
		GameFSM.ShowPauseButton();
		CGameFSM.Instance.isBowlerbowlling = false;


		// turn off the marker
		GameObject lBowlingMarkerObject = CGameFSM.Instance.LoadBowlingMarker();
		
		// With no marker object, the marker script is not fetched and the second marker is left as
		// it was.
		if (lBowlingMarkerObject != null)
		{
			m_markerAdjustmentScript = CGameFSM.Instance.GetMarkerObject();
			m_markerAdjustmentScript.SetMarKerMeshRendererActive(false);
			CGameModuleHandler.Instance.SetEnableSecondMarker(false);
		}

		CInGameScoreHudPage lpage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;

        if (lpage != null)
        {
            lpage.EnableTweenAnimation();
        }
		
	}

	private void OnPageCreated( CUIPage page )
	{
	}

	public override void OnExit ()
	{
		base.OnExit ();

        float lOutputAccuracy = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetOutputAccuracyToUse();
        // A forced pitch deviation replaces the module's accuracy, and whichever value wins sets
        // the marker size below.
        if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.m_ForcePitchDeviation)
        {
            lOutputAccuracy = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.m_PitchDevaition;
        }
		if (m_markerAdjustmentScript != null)
		{
			m_markerAdjustmentScript.SetMarKerMeshRendererActive (false);	
			if (CGameSettings.IsPlayerBatting) 
			{
				m_markerAdjustmentScript.SetMarKerMeshRendererActive (false);	
			}

			m_markerAdjustmentScript.SetSizeOfmarker (lOutputAccuracy);
			m_markerAdjustmentScript.SetAbsoluteScale (1.0f);
			m_markerAdjustmentScript.SetMarkerPositionByOffset(CGameFSM.ModuleHandler.BowlingData.xMappingFactor , CGameFSM.ModuleHandler.BowlingData.zMappingFactor );
			// The second marker is re-enabled only when both it and its transform exist.
			if(CGameFSM.Instance.GetSecondMarkerObject() != null)
			{
				Transform lSecondMarkerSize = CGameFSM.Instance.GetSecondMarkerObject().gameObject.transform;
				if(lSecondMarkerSize != null)
				{
					CGameModuleHandler.Instance.SetSecondMarkerSize(0.5f);
					lSecondMarkerSize.position = CGameModuleHandler.Instance.m_OriginalPosition;
					CGameModuleHandler.Instance.SetEnableSecondMarker(true);
				}
			}
		}

		// While the game is paused the control page stays; the pause state hides it on load and
		// re-activates it when it exits.
		if (!GameFSM.PauseGame)
		{
			CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.BOWLING_CONTROL_PAGE ) ;
		}
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.PAUSE_BUTTON ) ;

		// The stored accuracy text is the pitch deviation field even when the forced flag is off.
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_accuracy = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.m_PitchDevaition.ToString();
	}
}
