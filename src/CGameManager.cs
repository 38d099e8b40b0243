/*
 * Publishes itself as CGameFSM.GameManager on Awake and drives a static list of CIGGameManager
 * objects from the state machine's callbacks. On start it starts each listed manager and then the
 * UI manager. Each update, late update and fixed update passes the delta time to every non-null
 * manager in list order and then to CUIManager, so the UI always runs after the game managers in
 * the same frame. GetInstance looks up a registered manager by type.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using LORROTEC;

public class CGameManager : CObjectBehaviour
{
    /// <summary>
    /// Static, so the registrations survive across CGameManager instances. It is null until
    /// ListOfGameManagers or AddManager first touches it.
    /// </summary>
    private static List<LORROTEC.CIGGameManager> m_lstAllManager;

    private void Awake()
    {
        DebugUtils.Log("Setting Game Manager for GameFSM ");
        CGameFSM.GameManager = this;
    }

    /// <summary>
    /// Creates the list on first access, so AddManager works even before any CGameManager has
    /// woken.
    /// </summary>
    public static List<LORROTEC.CIGGameManager> ListOfGameManagers
    {
        get
        {
            if (m_lstAllManager == null)
            {
                m_lstAllManager = new List<LORROTEC.CIGGameManager>();
            }
            return m_lstAllManager;
        }
    }

    public static void AddManager(LORROTEC.CIGGameManager a_Manager)
    {
        ListOfGameManagers.Add(a_Manager);
    }
    #region FSM_RELATED

    protected override void  OnStart()
    {
	    base.OnStart();
        InitAllManagers();
    }

    /// <summary>
    /// The loop reads Count on each pass, so a manager added during another manager's DoStart is
    /// also started. The flag is set before DoStart, so it is already true while that manager
    /// starts.
    /// </summary>
    private void InitAllManagers()
    {
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                m_lstAllManager[i].m_bGenuineStart = true;
                m_lstAllManager[i].DoStart();
            }
        }
        CUIManager.Instance.DoStart();
    }

    /// <summary>
    /// Null entries are skipped, so a null added through AddManager does not stop the later
    /// managers from updating.
    /// </summary>
    protected override void  OnGameUpdate(float a_fDeltaTime)
    {
	    base.OnGameUpdate(a_fDeltaTime);
	    
	    if(null != m_lstAllManager)
	    {
		    for(int i = 0; i < m_lstAllManager.Count ; i++)
		    {
			    if(null != m_lstAllManager[i])
			    {
				    m_lstAllManager[i].GameUpdate(a_fDeltaTime);
			    }
		    }
	    }
        CUIManager.Instance.GameUpdate(a_fDeltaTime);
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
	    base.OnLateGameUpdate(a_fDeltaTime);
	    
	    if(null != m_lstAllManager)
	    {
		    for(int i = 0; i < m_lstAllManager.Count ; i++)
		    {
			    if(null != m_lstAllManager[i])
			    {
				    m_lstAllManager[i].LateGameUpdate(a_fDeltaTime);
			    }
		    }
	    }
        CUIManager.Instance.LateGameUpdate(a_fDeltaTime);
    }
	
	protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
	    base.OnFixGameUpdate(a_fDeltaTime);
	    
	    if(null != m_lstAllManager)
	    {
		    for(int i = 0; i < m_lstAllManager.Count ; i++)
		    {
			    if(null != m_lstAllManager[i])
			    {
				    m_lstAllManager[i].FixGameUpdate(a_fDeltaTime);
			    }
		    }
	    }
        CUIManager.Instance.FixGameUpdate(a_fDeltaTime);
    }

    protected override void  OnStop()
    {
	    base.OnStop();
    }

    #endregion

    /// <summary>
    /// Builds a predicate that matches only the exact runtime type of the given manager. Unlike
    /// GetInstance, it does not match subclasses.
    /// </summary>
    private static Predicate<LORROTEC.CIGGameManager> ByManagerType(LORROTEC.CIGGameManager manager)
    {
        return delegate(LORROTEC.CIGGameManager manager_)
        {
            return manager.GetType() == manager_.GetType();
        };
    }

    /// <summary>
    /// Returns the first registered manager whose type is T or derives from T, so registration
    /// order decides the result when several match. If none matches, or the list was never created,
    /// it logs an error and returns null, so callers must handle a null result.
    /// </summary>
    public static T GetInstance<T>() where T : LORROTEC.CIGGameManager
    {
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                if (typeof(T).IsAssignableFrom(m_lstAllManager[i].GetType()))
                {
                    return (T)m_lstAllManager[i];
                }
            }
        }

        DebugUtils.Error("Did not find the manager :: " + typeof(T));

        return null;
    }

}
