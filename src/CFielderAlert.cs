/*
 * Sets the idle stance of the fielders when this state is entered. It splits the fielding FSM's
 * fielder list by whether each fielder is inside the circle, keeping their list positions as ids.
 * Fielders inside the circle then play a forward walk and the rest play an alert pose. OnExit
 * drops both id lists and the list reference.
 */
using System.Collections.Generic;
using UnityEngine;


	public class CFielderAlert : CFieldingState
	{
		#region VARIABLE_DECLARATIONS
        List<CFielder> m_lstOfFielders = null;
        List<int> FielderIdsInsideCircle = null;
        List<int> FielderIdsOutsideCircle = null;
        int count = 0;
		#endregion
		public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderAlertState;
        }
		
		public override void OnEnter()
        {
           base.OnEnter();
            m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;
            count = 0;
            FielderIdsInsideCircle = new List<int>();
            FielderIdsOutsideCircle = new List<int>();

            foreach (CFielder fielder in m_lstOfFielders)
            {
                if (fielder.m_IsInsideCircle)
                {
                    // count rises in both branches, so ids are positions in ListOfFielder. For
                    // fielders [inside, outside, inside], the inside list is {0, 2} and the
                    // outside list is {1}.
                    FielderIdsInsideCircle.Add(count++);
                }
                else
                {
                    FielderIdsOutsideCircle.Add(count++);
                }

            }

            GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_forward_walk, FielderIdsInsideCircle);
            GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_alert, FielderIdsOutsideCircle);
        }
		public override void OnExit()
        { 
			// The lists are null until OnEnter has run, so the checks keep Clear from throwing on
			// an exit with no entry or on a second exit.
			if(FielderIdsInsideCircle != null)
			{
				FielderIdsInsideCircle.Clear();
				FielderIdsInsideCircle = null;
			}
			if(FielderIdsOutsideCircle != null)
			{
				FielderIdsOutsideCircle.Clear();
				FielderIdsOutsideCircle = null;
			}
			count = 0;
			m_lstOfFielders = null;
            base.OnExit();
        }
    }
