/*
 * Starts a delivery when the run-up state is entered. It flags the game FSM as bowling, removes
 * the pause button page, and puts the striker and non-striker into their alert states. It then
 * hands the ball to the bowler, fires the run-up trigger chosen by bowler type, loads bowling data
 * and starts the ball simulation. The score HUD tween is turned off last.
 */
using UnityEngine;

public class CBowlerBowlingState : CBowlingState
{
    /// <summary>
    /// Kept across entries; a bowler type with no matching case below reuses whatever value this
    /// field already holds.
    /// </summary>
    int bowlerAnimHash;
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingRunupState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CGameFSM.Instance.isBowlerbowlling = true;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
        GameFSM.StrikerChangeStateTo(CStrikerState.StateEvents.Alert);
        GameFSM.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.RunAlert);
        StartBowling();
        CInGameScoreHudPage l_oInGameScoreHudPage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        // The HUD page lookup may fail or be another page type, so the tween is disabled only when
        // the cast result is non-null.
        if (l_oInGameScoreHudPage != null)
        {
            l_oInGameScoreHudPage.DisableTweenAnimation();
        }
    }
    private void StartBowling()
    {
        // The ball is put back in hand before the bowler animation and simulation begin.
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.InHand);
        CBowler l_oBowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        switch (l_oBowler.IGPlayer.PlayerBowlerType)
        {
            case CIGModelPlayer.EBowlerType.Fast_RH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tFastBowlerHash_Right;
                break;
            case CIGModelPlayer.EBowlerType.Fast_LH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tFastBowlerHash_Left;
                break;
            case CIGModelPlayer.EBowlerType.Medium_RH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tMediumBowlerHash_Right;
                break;
            case CIGModelPlayer.EBowlerType.Medium_LH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tMediumBowlerHash_Left;
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tLegSpinBowlerHash_Right;
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tLegSpinBowlerHash_Left;
                break;
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tOffSpinBowlerHash_Right;
                break;
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
                bowlerAnimHash = GameFSM.AnimationHashIDs.BL_tOffSpinBowlerHash_Left;
                break;
        }
        l_oBowler.SetAnimatorTrigger(bowlerAnimHash);
        // Bowling data is set on the module handler before the ball simulation is started.
        CGameFSM.ModuleHandler.SetBowlingData();
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.StartSimulation();
    }// StartBowling ends here
}//class CBowlerBowlingState ends here
