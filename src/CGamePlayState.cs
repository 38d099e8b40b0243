/*
 * Game state that runs the match. Entering starts the looping crowd sound, and leaving stops it
 * and resumes the background music. ExecuteLoading is a coroutine that runs either the full
 * first-inning load or the shorter second-inning load, then calls LoadingComplete on the current
 * state, which hands off to GameModuleHandler. The first-inning path sets animation hashes, loads
 * the stadium scene, builds avatars and module handlers, and sets player initial states. The
 * second-inning path loads no scene and only rebuilds avatars and restarts each module.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// GamePlay State
/// Loads the match scene, avatars and gameplay modules for the current inning.
/// </summary>
public class CGamePlayState : CGameState
{
    public CGamePlayState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.GAMEPLAY_STATE;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_crowd_01_lp, 1.0f, 1);
    }
    public override void LoadingComplete()
    {
        base.LoadingComplete();
        GameModuleHandler.GameplayLoadingComplete();
    }
    public override IEnumerator ExecuteLoading()
    {
        base.ExecuteLoading();

        // Only the second inning takes the short path; any other inning value runs the full
        // first-inning load.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            yield return StartCoroutine(ExecuteSecondInningLoading());
        }
        else
        {
            yield return StartCoroutine(ExecuteFirstInningLoading());
        }
	   
        // Called on whichever state is current when loading ends.
        GameFSM.CurrentState.LoadingComplete();
    }

    private IEnumerator ExecuteFirstInningLoading()
    {
        CGameSettings.LoadingText = "Setting Up TV Broadcast";
        GameModuleHandler.SetupAnimationHashIDs();
        // Each yield return null waits one frame, giving the loading screen a frame between steps.
        yield return null;

        CGameSettings.LoadingText = "Constructing Stadium";

        DebugUtils.Log("Starting Scene Async Loading", 0, DebugCategory.ALL);
        // The stadium is downloaded before the scene loads only when skipStadiumdownload is set
        // and the stadium id is 2 or 3; any other combination goes straight to LoadCurrentScene.
        if (CGameFSM.skipStadiumdownload)
        {
            if (CGameSettings.CurrentStadiumID == 2 || CGameSettings.CurrentStadiumID == 3)
            {
                yield return StartCoroutine(CGameFSM.Instance.downloadStadium());
            }
        }

        // The async operation is stored on the scene loading handler, where other code can reach
        // it, and then awaited until the scene finishes loading.
        MBSingleton<CSceneLoadingHandler>.Instance.aOp = Singleton<AssetBundleManager>.Instance.LoadCurrentScene();
        yield return MBSingleton<CSceneLoadingHandler>.Instance.aOp;
        DebugUtils.Log("Complete Scene Async Loading", 0, DebugCategory.ALL);



        DebugUtils.Log("Avatar Creation", 0, DebugCategory.ALL);
        // Avatars are built before the module handlers are set up, and initial player states are
        // set only after both are done.
        yield return StartCoroutine(GameModuleHandler.SetupAllAvatar());
        DebugUtils.Log("Avatar Complete", 0, DebugCategory.ALL);

        DebugUtils.Log("Seting Up Modules", 0, DebugCategory.ALL);
        yield return StartCoroutine(GameModuleHandler.SetupAllModuleHandler());
        DebugUtils.Log("Modules Setup Completed", 0, DebugCategory.ALL);

        yield return null;

        DebugUtils.Log("Setting up Player Inital States", 0, DebugCategory.ALL);
       
        GameModuleHandler.SetAllPlayerInitialState();

        DebugUtils.Log("Setting up Player Inital States Completed", 0, DebugCategory.ALL);
       
        yield return null;
    }

    private IEnumerator ExecuteSecondInningLoading()
    {
        yield return StartCoroutine(GameModuleHandler.SetupAllAvatar());
        
        // Modules restart in this order: bowling, fielding, wicket keeper, batsman, with a frame
        // between each.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.DoStart();
        yield return null;
        
        GameModuleHandler.FieldingModuleHandler.DoStart();
        yield return null;
        
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.DoStart();
        yield return null;
        
        GameModuleHandler.BatsmanModuleHandler.DoStart();
        yield return null;
        
        GameModuleHandler.SetAllPlayerInitialState();
        yield return null;
    }

    public override void OnExit()
    {
        base.OnExit();
        // Stop the crowd sound and play the background music
        GameFSM.p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);
        GameFSM.p_SoundManagerInstance.PlayBackgroundMusic();
    }
}
