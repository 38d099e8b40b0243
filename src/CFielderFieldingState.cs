/*
 * Fielding state that only tags itself FielderFieldingState; the base class supplies all
 * behaviour.
 */
using UnityEngine;


	public class CFielderFieldingState : CFieldingState
	{
		public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderFieldingState;
        }
    }
