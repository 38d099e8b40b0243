/*
 * Plays celebrations for every fielder on entry. The fielder flagged to catch plays the catch
 * celebration at once. Each other fielder gets a coroutine that chooses one of three celebrations
 * from his running count among the non-catchers. Under the conditions in the existing comment, it
 * also tells the stats card that it is shown for a fielder's catch. OnExit clears the id list and,
 * when the AI side is batting, hides the card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


	public class CFielderCelebrationState : CFieldingState
	{
		#region VARIABLE_DECLARATIONS
             List<CFielder> m_lstOfFielders = null;
             List<int> FielderIDs = null;
             int count = 0;
             private int[] m_OptionUsedCount;
       #endregion
        public override void Initialize()
        {
            base.Initialize();
            m_stateEvent =  CFieldingState.StateEvents.FielderCelebrationState;
        }
        
        public override void OnEnter()
        {
			DebugUtils.Log("CFielderCelebrationState OnEnter");
            base.OnEnter();
            count = 0;
            m_OptionUsedCount = new int[3];
            m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;
			// The list is created once and kept across entries; OnExit only clears it. Each entry
			// then adds the ids 0..Count−1.
			if(FielderIDs == null)
			{
				FielderIDs = new List<int>();
			}
            for (int i = 0; i < m_lstOfFielders.Count; i++)
            {
                FielderIDs.Add(count++);
            }

            PlayCelebrationAnimationForFielders();

            // The stats card appears only when the AI side is batting, a catch was taken off a
            // normal ball, and it is not a free hit.
            if (!CGameSettings.IsPlayerBatting && CGameFSM.ModuleHandler.GetFieldingAIData() != null && CGameFSM.ModuleHandler.GetFieldingAIData().ISBallCatched && CGameSettings.m_EBallType == CGameSettings.EBallType.NORMAL_BALL && !CGameSettings.m_bIsFreeHit)
            {
                DebugUtils.Log("@Fielder Takes a Catch Session Start", 4, DebugCategory.USER5);
                MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.ConditionAtWhichStatsCardsShown = CPlayerStatsOnCardAtActionOrIdle.EConditionAtWhichStatsCardsShown.FIELDER_TAKES_CATCH;
            }
        }

        public void PlayCelebrationAnimationForFielders()
        {
            int fielderCount = 0;
			foreach(CFielder fielder in m_lstOfFielders)
            {
                if(fielder.m_IsGonnaCatchAfterProbability)
                {
                    fielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_catch_celebration_1);
                }
                else
                {
                    // The counter rises before use, so the first non-catcher gets 1.
                    ++fielderCount;
                    // Even with a 0 s delay, the animation starts after the coroutine's
                    // WaitForSeconds yield and not inside this call.
                    StartCoroutine(PlayCelebrationAnimationAfterTime(fielder,0.0f, fielderCount));
                }
            }
        }

        IEnumerator PlayCelebrationAnimationAfterTime(CFielder a_Fielder, float aTime, int a_FielderCount)
        {
            yield return new WaitForSeconds(aTime);
            CAnimationEnums.FielderAnimation a_FielderAnimation = CAnimationEnums.FielderAnimation.fielder_celebration;
            // Counts 1, 2, 3, 4… map to op_2, op_3, plain, op_2… so neighbouring non-catchers in
            // list order get different celebrations.
            if ((a_FielderCount % 3) == 0)
            {
                a_FielderAnimation = CAnimationEnums.FielderAnimation.fielder_celebration;
            }
            else if ((a_FielderCount % 3) == 1)
            {
                a_FielderAnimation = CAnimationEnums.FielderAnimation.fielder_celebration_op_2;
            }
            else
            {
                a_FielderAnimation = CAnimationEnums.FielderAnimation.fielder_celebration_op_3;
            }
            a_Fielder.PlayAnimation(a_FielderAnimation);
        }

        public override void OnExit()
        {
            base.OnExit();
            count = 0;
            FielderIDs.Clear();
            // Hiding checks only that the AI side is batting, not the other entry conditions, so
            // the card is also hidden when it was never set for a catch.
            if (!CGameSettings.IsPlayerBatting)
            {
                DebugUtils.Log("@Fielder Takes a Catch Session Exit", 4, DebugCategory.USER5);
                MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
            }
        }
    }
