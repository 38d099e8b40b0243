/*
 * Stages an appeal. The wicket keeper is switched to its own appeal state, then each fielder from
 * the module handler is checked in turn. The bowler plays the bowler appeal clip, and close-in
 * catchers play a delayed appeal with one of two animator settings. A random appeal sound plays
 * after the animations are set up. FixGameUpdate and OnExit only pass through to the base state.
 */
using System;
using UnityEngine;


	public class CFielderAppealState : CFieldingState
	{
        public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderAppealState;
        }
		
		public override void OnEnter()
        {
			DebugUtils.Log("CFielderAppealState : OnEnter");
            base.OnEnter();
            SelectAndSetAppealingFielder();
            // The integer form of Random.Range excludes its upper bound, so type is 0..9. Values
            // 0–2 pick the first sound (30%), 3–5 the second (30%) and 6–9 the third (40%).
            int type = UnityEngine.Random.Range(0, 10);
            if (type < 3)
            {
                CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_01);
            }
            else if (type < 6)
            {
                CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_02);
            }
            else
            {
                CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_03);
            }
        }
		public override void FixGameUpdate(float a_fDeltaTime)
        {
            base.FixGameUpdate(a_fDeltaTime);
        }

        private void SelectAndSetAppealingFielder()
        {
            //Wicket keeper does his own thing
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperAppealState);
            // The keeper's state is changed before the loop, so keeper behaviour never depends on
            // what the fielders below do.
            foreach(CFielder a_Fielder in CGameFSM.ModuleHandler.GetFieldersList())
            {
                CheckAndPlayAppealAnimation(a_Fielder);
            }
        }

        void CheckAndPlayAppealAnimation(CFielder a_Fielder)
        {
            //Play if bowler
            if (a_Fielder.IGPlayer.m_iID == CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID)
            {
                a_Fielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BL_Appeal);
                return;
            }

            // Only the slip, leg slip, leg gully, short leg and silly positions listed here
            // appeal. Any other position falls out of the switch with no animation.
            switch (a_Fielder.m_PositionName)
            {
                case CFielderSetting.EFieldingPositionName.Slip1:
                case CFielderSetting.EFieldingPositionName.Slip2:
                case CFielderSetting.EFieldingPositionName.Slip3:
                case CFielderSetting.EFieldingPositionName.Slip4:
                case CFielderSetting.EFieldingPositionName.Slip5:
                case CFielderSetting.EFieldingPositionName.Slip6:
                case CFielderSetting.EFieldingPositionName.Slip7:
                case CFielderSetting.EFieldingPositionName.Slip8:
                case CFielderSetting.EFieldingPositionName.Slip9:
                case CFielderSetting.EFieldingPositionName.LegSlip:
                case CFielderSetting.EFieldingPositionName.LegGully:
                case CFielderSetting.EFieldingPositionName.ShortLeg:
                case CFielderSetting.EFieldingPositionName.sillyMidoff:
                case CFielderSetting.EFieldingPositionName.SillyMidon:
                    {
                        // Each close fielder gets its own start delay between 0 and 0.3 s, so
                        // their appeals begin at different moments.
                        float animationStartTime = UnityEngine.Random.Range(0f, 0.3f);
                        float animatorSpeed = UnityEngine.Random.Range(0f, 1f);
                        // The random value is snapped to exactly 0 or 1 with about even odds. For
                        // example, 0.42 gives 0 and 0.73 gives 1. That value is written to the
                        // Appeal_Random animator parameter.
                        if (animatorSpeed < 0.5f)
                        {
                            animatorSpeed = 0f;
                        }
                        else
                        {
                            animatorSpeed = 1f;
                        }
                        a_Fielder.SetAnimatorParameter("Appeal_Random", animatorSpeed);
                        a_Fielder.PlayAppealAnimationAfterTime(animationStartTime);
                        break;
                    }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
