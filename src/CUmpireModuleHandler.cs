/*
 * Singleton that owns the single umpire. The SetupAvatar coroutine loads the umpire prefab, places
 * it and keeps one shadow object; this step is skipped in the second innings. OnStart starts that
 * umpire, adds it to the shared list, initialises the FSM and enters Alert. ChangeState stores a
 * completion callback and transitions the FSM. When an umpire's animation event fires,
 * AnimationCompleted hands the reported event to that callback. The game update calls are
 * forwarded to the FSM and to the umpire, and OnStop empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUmpireModuleHandler : CObjectBehaviourSingleton<CUmpireModuleHandler>
{
    //--------------------------------------------
    // Public Variables
    //--------------------------------------------
    public CUmpireFSM m_UmpireFSM;

    //--------------------------------------------
    // Private Variables
    //--------------------------------------------
    // getter and setter initialisation
    CUmpire _umpire1;
    /// <summary>
    /// Created lazily, so callers never receive null, even after OnStop has nulled the field.
    /// </summary>
    public List<CUmpire> ListOfUmpire
    {
        get { return m_listOfUmpire ?? (m_listOfUmpire = new List<CUmpire>()); }
    }
    public List<CUmpire> m_listOfUmpire;

    //--------------------------------------------
    // Static or Getter Setters
    //--------------------------------------------
    public UmpireAnimationForStateCompleted CallBack = null;
    public delegate void UmpireAnimationForStateCompleted(CUmpireState.StateEvents stateEvents);

    //--------------------------------------------
    // Public Functions
    //--------------------------------------------
    #region SetUps

    public override IEnumerator SetupAvatar()
    {
        //no umpire in the second inning
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            // The second innings creates no umpire; OnStart returns early in the same case.
            yield break;
        }

        base.SetupAvatar();

        _umpire1 = null;

        CGameSettings.LoadingText = "Creating Umpire";
        ResourceRequest aRequest = Resources.LoadAsync("MainCharacters/umpire_01");
        // Suspends the coroutine until the asynchronous load has finished.
        yield return aRequest;
        // The loaded prefab must carry a CUmpire component for the following lines to work.
        _umpire1 = (Instantiate(aRequest.asset) as GameObject).GetComponent<CUmpire>();

        // Same start position that ResetUmpirePosition restores.
        _umpire1.transform.position = new Vector3(0, 0, -10.416f);
        ApplyShadowBasedOnTheStadiumMode(_umpire1);
    }

    public override void DestroyAvatar()
    {
        base.DestroyAvatar();
    }

    public void DestroyInstance()
    {
        if(_umpire1 != null)
        {
            _umpire1.DoStop();
            Destroy(_umpire1.gameObject);
            _umpire1 = null;
        }
    }
    #endregion

    private void ApplyShadowBasedOnTheStadiumMode(CUmpire a_Umpire)
    {
        // Stadium IDs 4 and 5 destroy the real-time shadow object and all others destroy the night
        // shadow object, so exactly one of the two is kept.
        if (CGameSettings.CurrentStadiumID == 4 || CGameSettings.CurrentStadiumID == 5)
        {
            if (a_Umpire != null && a_Umpire.m_RealTimeShadowObject != null)
            {
                Destroy(a_Umpire.m_RealTimeShadowObject);
            }
        }
        else
        {
            if (a_Umpire != null && a_Umpire.m_NightShadowObject != null)
            {
                Destroy(a_Umpire.m_NightShadowObject);
            }
        }
    }

    public void ResetUmpirePosition()
    {
        if (_umpire1 != null)
            _umpire1.transform.position = new Vector3(0, 0, -10.416f);
    }
    //--------------------------------------------
    // Unity CallBacks
    //--------------------------------------------
    protected override void OnStart()
    {
        base.OnStart();

        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            return;
        }

        CGameSettings.LoadingText = "Umpire Checking Lights";
        // If setup produced no umpire, the FSM is neither initialised nor entered.
        if (_umpire1 == null)
            return;

        _umpire1.DoStart();
        // The umpire is added before the FSM starts, because each state's OnEnter reads this list
        // through CUmpireFSM.ListOfUmpire.
        ListOfUmpire.Add(_umpire1);

        // Init must come before the transition, since it fills the event dictionary that
        // TransitionTo searches.
        m_UmpireFSM.Init();
        m_UmpireFSM.TransitionTo(CUmpireState.StateEvents.Alert);
    }
    //--------------------------------------------
    // Event Handlers
    //--------------------------------------------

    #region UmpireAnimation

    internal void PlayUmpireAnimation(CAnimationEnums.UmpireAnimation a_UmpireAnimation, List<CUmpire> a_UmpireIDs)
    {
        // Each umpire is handled in its own try/catch, so an exception for one is logged and the
        // loop continues with the rest.
        foreach (var myUmpire in a_UmpireIDs)
        {
            try
            {
                myUmpire.PlayAnimation(a_UmpireAnimation);
            }
            catch (Exception e)
            {
                DebugUtils.Error(" PlayUmpireAnimation ::::  " + e);
            }
        }
    }

    internal void PlayInAnimatiorUmpire(int a_hashvalue)
    {
        // Uses the umpire list that the current state captured when it was entered; it does
        // nothing if any link in that chain is null.
        if (m_UmpireFSM != null && m_UmpireFSM.CurrentState != null && m_UmpireFSM.CurrentState.m_lstOfUmpire != null)
        {
            PlayInAnimatiorUmpire(a_hashvalue, m_UmpireFSM.CurrentState.m_lstOfUmpire);
        }
    }

    internal void PlayInAnimatiorUmpire(int a_hashvalue,List<CUmpire> a_UmpireIDs)
    {
        foreach (var myUmpire in a_UmpireIDs)
        {
            try
            {
                myUmpire.PlayAnimationInAnimator(a_hashvalue);
            }
            catch (Exception e)
            {
                DebugUtils.Error(" PlayUmpireAnimation ::::  " + e);
            }
        }
    }
    #endregion

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (m_UmpireFSM != null)
        {
            m_UmpireFSM.GameUpdate(a_fDeltaTime);
        }

        // The FSM is updated before the umpire in every frame.
        if (_umpire1 != null)
        {
            _umpire1.GameUpdate(a_fDeltaTime);
        }
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        if (m_UmpireFSM != null)
        {
            m_UmpireFSM.FixGameUpdate(a_fDeltaTime);
        }
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        if (m_UmpireFSM != null)
        {
            m_UmpireFSM.LateGameUpdate(a_fDeltaTime);
        }
    }

    public void ChangeState(CUmpireState.StateEvents a_event,
        UmpireAnimationForStateCompleted aCallbackOnAnimationCompleted = null)
    {
        // Replaced on every call, so passing no callback clears the previous one. It is stored
        // even when no umpire exists.
        CallBack = aCallbackOnAnimationCompleted;
        // Without an umpire no transition happens and the stored callback is never called.
        if (_umpire1 != null)
            m_UmpireFSM.TransitionTo(a_event);
    }

    public void AnimationCompleted(CUmpireState.StateEvents stateEvents)
    {
        // The callback is not cleared after it fires, so later animation completions call it again
        // until ChangeState replaces it.
        if (CallBack != null)
        {
            CallBack(stateEvents);
        }
    }

    protected override void OnStop()
    {
        base.OnStop();
        // The list is emptied and then dropped; the next access to ListOfUmpire creates a new,
        // empty list.
        ListOfUmpire.Clear();
        m_listOfUmpire = null;
    }

    internal void SetUmpireToCutSceneCamera()
    {
        if (_umpire1 != null)
        {
            // Moves the umpire back to z -13 for the cut-scene camera; ResetUmpirePosition returns
            // it to -10.416.
            _umpire1.transform.position = new Vector3(0, 0, -13.0f);
        }
    }
}
