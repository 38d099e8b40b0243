/*
 * Plays the fielders' walk-on. Each non-null fielder is moved to the world origin facing 180°
 * about the y axis, and the first seven in list order get entry clips 00–06. After that it
 * advances the first-time tutorial: the batting stage is completed if it is active, and the status
 * is rechecked once the batting-end step reads as complete. On exit, if the bowling intro step is
 * executing, the tutorial's removal event is raised before the base exit.
 */
using System.Collections.Generic;
using UnityEngine;


	public class CFielderEntryState : CFieldingState
	{
		#region VARIABLE_DECLARATIONS
		List<CFielder> m_lstOfFielders;
        int count = 0;
		#endregion
		public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderEntryState;
        }
		
		public override void OnEnter()
        {
            base.OnEnter();
            count = 0;
            m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;
            foreach (CFielder fielder in m_lstOfFielders)
            {
                if(fielder != null)
                {
                    fielder.transform.position = Vector3.zero;
                    fielder.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
                    // count skips null entries, so the clip order follows the non-null fielders.
                    // An eighth or later fielder is moved but gets no clip.
                    switch (count)
                    {
                        case 0:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_00);
                            break;
                        case 1:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_01);
                            break;
                        case 2:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_02);
                            break;
                        case 3:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_03);
                            break;
                        case 4:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_04);
                            break;
                        case 5:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_05);
                            break;
                        case 6:
							fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_Entry_06);
                            break;
                    }
                    count++;
                }
            }
			
			if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Batting)
			{
				GameFSM.FTUEManager.CompleteFTUE();
			}
			
			// This test runs after CompleteFTUE, so it sees any state that the call just changed.
			if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingEnd, CFTUEManager.eFTUEStateStatus.Complete))
			{
				GameFSM.FTUEManager.CheckFTUEStatus();
			}
        }
		
		public override void OnExit()
		{
			// The tutorial check runs before base.OnExit, so it sees the tutorial state as it was
			// while this state was active.
			if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLetsLearnBowling, CFTUEManager.eFTUEStateStatus.Executing))
			{
				GameFSM.FTUEManager.EventRaiseForRemoval();
			}
			
			base.OnExit();

		}
    }
