/*
 * Nets practice gameplay state. The loading state runs ExecuteLoading, which marks the first
 * inning, loads the scene, sets up avatars and module handlers frame by frame, then reports
 * completion. LoadingComplete puts gameplay and camera into batting or bowling control. Entering
 * shows the score HUD in debug-only mode, and exiting removes it and resumes background music.
 */
using System.Collections;


using System.Collections.Generic;
public class CNetsGameplayState : CGameState
{
   
    public CNetsGameplayState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.NETS_GAMEPLEY_STATE;        
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE, null);
        OnlyShowonScreenDebug();
    }

    public void OnlyShowonScreenDebug()
    { 
        // Looks up the HUD page added in OnEnter by enum and switches it to on-screen debug output
        // only.
        CInGameScoreHudPage l_InGameScorePage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        l_InGameScorePage.OnlyShowonScreenDebug();
    
    }
    
       
    public override void LoadingComplete()
    {
        base.LoadingComplete();

        // Batting gets the batting control state and, depending on the camera switch setting, the
        // idle or user batting camera; bowling always gets bowling control with the idle camera.
        if (CGameSettings.IsPlayerBatting == true)
        {
            GameModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);

            if (CCameraSetting.m_SwitchInGameCamera)
            {
                CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);              
            }
            else
            {
                CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraUserBattingState);
            }
        }
        else
        {
            GameModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BowlingControlState);            
            CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
        }
    }

    public override IEnumerator ExecuteLoading()
    {
        base.ExecuteLoading();
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;
        yield return StartCoroutine(ExecuteNetsLoading());
        // Completion is reported to whichever state the FSM currently holds, not necessarily this
        // one.
        GameFSM.CurrentState.LoadingComplete();
    }

    private IEnumerator ExecuteNetsLoading()
    {
        CGameSettings.LoadingText = "Setting Up TV Broadcast";
        GameModuleHandler.SetupAnimationHashIDs();
        yield return null;

        // Stadium
        CGameSettings.LoadingText = "Constructing Stadium";

        DebugUtils.Log("Step 1 Excuting");

        // The scene load operation is stored on the scene loading handler before it is awaited,
        // and avatars and modules are set up only after it finishes.
        MBSingleton<CSceneLoadingHandler>.Instance.aOp = Singleton<AssetBundleManager>.Instance.LoadCurrentScene();
        yield return MBSingleton<CSceneLoadingHandler>.Instance.aOp;
        yield return StartCoroutine(GameModuleHandler.SetupAllAvatarForNets());

        yield return StartCoroutine(GameModuleHandler.SetupAllModuleHandler());

        // The bowler and then the ball are reset to idle, with a one-frame yield after each.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
        yield return null;
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.Idle);
        yield return null;
    }

     

   

    public override void OnExit()
    {
        base.OnExit();
        GameFSM.p_SoundManagerInstance.PlayBackgroundMusic();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
    }
}
