/*
 * Plays the slow-down run on the fielder who played the ball and on every fielder in the AI data's
 * nearest list. The run states enter this state a second after the ball reaches the boundary.
 * OnExit empties the ID list and drops the AI data.
 */
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

public class CFielderSlowDownState : CFieldingState
{
    List<int> FielderIDs;
    CFieldingAIData m_FieldingAIData;
    public CFielderSlowDownState()
	{

	}

	//-----------------------------------------------------------------------------------
	public override void Initialize()
	{
		base.Initialize ();
		m_stateEvent = StateEvents.FielderSlowDownState;
	}
	//-----------------------------------------------------------------------------------
	//Init necessary veriables
	public override void OnEnter()
	{
		base.OnEnter ();
		m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData ();
		PlaySlowDownAnimation ();
	}
	//-----------------------------------------------------------------------------------
	public override void FixGameUpdate( float a_fDeltaTime)
	{
		base.FixGameUpdate( a_fDeltaTime );
	}
	//-----------------------------------------------------------------------------------

	void PlaySlowDownAnimation()
	{
        // With no AI data nothing plays, while a null nearest list still slows the main fielder.
        if (m_FieldingAIData != null)
        {

		FielderIDs = new List<int>();
		FielderIDs.Add( m_FieldingAIData.FielderID );

		if(m_FieldingAIData.NearestFieldersList != null)
		{
			for(int i = 0 ; i < m_FieldingAIData.NearestFieldersList.Count ; i++)
				FielderIDs.Add( int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(i).ToString() )) ;
		}

            GameFSM.PlayFielderAnimation( CAnimationEnums.FielderAnimation.fielder_run_slow_down , FielderIDs );
		}
	}
	//-----------------------------------------------------------------------------------
	public override void OnExit()
	{
		base.OnExit ();
		// The list exists only if PlaySlowDownAnimation built it, hence the null check.
		if(FielderIDs != null)
			FielderIDs.Clear();

		m_FieldingAIData = null;
	}
}
