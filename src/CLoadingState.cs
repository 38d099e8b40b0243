/*
 * Loading screen state that prepares the next state before switching to it. SetLoadingParameters
 * must run first to store the events. LoadGameScene then resolves the next state by event and runs
 * its ExecuteLoading coroutine. AfterLoadingComplete needs the m_NextState that LoadGameScene set;
 * it notifies that state and transitions to it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CLoadingState : CGameState
{
    private StateEvents m_NextStateEvent;
    private StateEvents m_PreviousStateEvent;
    
    private CGameState m_NextState;

    public CLoadingState()
    {
    }

    public void SetLoadingParameters(StateEvents aPrevious, StateEvents aNext)
    {
        m_NextStateEvent = aNext;
        m_PreviousStateEvent = aPrevious;
    }

    public override void Initialize()
    {
        m_stateEvent = StateEvents.LOADING_STATE;
        base.Initialize();
    }

    public override void OnEnter()
    {
        GameFSM.p_SoundManagerInstance.StopBackgroundMusic();
        CGameSettings.LoadingText = "Loading...";
        base.OnEnter();
    }

    public IEnumerator LoadGameScene()
	{
		m_NextState = GetFSM().GetStateByTransitionEvent<CGameState>(m_NextStateEvent);
        yield return StartCoroutine(m_NextState.ExecuteLoading());
    }

    public override void LoadingComplete()
    {
        base.LoadingComplete();
    }

    public void AfterLoadingComplete()
    {
        m_NextState.LoadingComplete();

        // Passed false, so this transition asks for no further loading.
        TransitionTo(m_NextStateEvent, false);

        GetFSM().PlayScreenTransitionSound();
    }
    
}
