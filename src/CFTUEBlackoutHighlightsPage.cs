/*
 * Tutorial overlay page that owns six highlight sets, enables the one matching the FTUE status,
 * and advances it step by step. Each step's widgets are reparented under m_ParentHolder and their
 * panel depths are raised so they draw above the overlay. Their old parents are kept so
 * DisableAllSteps can restore them. Overlay taps run the callback stored by SetPageFor. The skip
 * button undoes the lift and hands control to the state machine.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CFTUEBlackoutHighlightsPage : CUIPage
{
	public Transform m_ParentHolder;

	/// <summary>
	/// ShowNextStep fills this with the objects lifted out of their pages; it is index-paired with
	/// m_OriginalParentList.
	/// </summary>
	public List<GameObject> m_ObjectShiftedList;//Made as public for making visible in inspector
	public List<Transform> m_OriginalParentList;//Made as public for making visible in inspector

	public CFTUEBaseSet m_SplashSet;
	public CFTUEBaseSet m_BattingSet;
	public CFTUEBaseSet m_BowlingSet;
	public CFTUEBaseSet m_QuickMatchResultSet;
	public CFTUEBaseSet m_MainMenuWorldCupStartSet;
	public CFTUEBaseSet m_ResultSet;

	public List<GameObject> m_ListOfMobileOnlyFTUEObjects;
	public List<GameObject> m_ListOfPCOnlyFTUEObjects;
    public List<GameObject> m_ListOfFTUEObjectsToRemoveIfLoggedIn;

	[HideInInspector]
	public CFTUEBaseSet m_ActiveSet;
	
	/// <summary>
	/// Callback stored by SetPageFor and run by EventReciver on each overlay tap.
	/// </summary>
	Action m_Delegates;

	public override void Initialize()
	{
		base.Initialize();

		m_PageId = EUIPageId.FTUE_OVERLAYS;
	}
	/// <summary>
	/// Added to every lifted panel's depth and later subtracted; example: a panel at depth 4 draws
	/// at 55 while highlighted, then returns to 4.
	/// </summary>
	private int m_depthRaise = 51;


    protected override void OnStart()
	{
        base.OnStart();

        //To change Loading button depth
        PlayerPrefs.SetInt("loadingRms", 2);

		// On PC builds the PC-only objects are shown and the mobile-only ones hidden; on other
		// builds the inspector state is kept.
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			ActivatePCOnlyFTUEObjects();
        }
       

        // The six sets are started here and stopped in OnStop, together with the page.
        m_SplashSet.DoStart();
        m_BattingSet.DoStart();
        m_BowlingSet.DoStart();
        m_QuickMatchResultSet.DoStart();
        m_MainMenuWorldCupStartSet.DoStart();
        m_ResultSet.DoStart();
    }

    protected override void OnStop()
    {
        base.OnStop();

        m_SplashSet.DoStop();
        m_BattingSet.DoStop();
        m_BowlingSet.DoStop();
        m_QuickMatchResultSet.DoStop();
        m_MainMenuWorldCupStartSet.DoStop();
        m_ResultSet.DoStop();
    }
	public void ShowNextStep()
	{
        m_ObjectShiftedList = m_ActiveSet.ShowNextStep();
        // A fresh parent list is made for each step so it pairs with the new shifted list; a null
        // shifted list leaves it empty.
        m_OriginalParentList = new List<Transform>();

        if (m_ObjectShiftedList != null)
        {
            foreach (GameObject item in m_ObjectShiftedList)
            {
                if (item != null)
                {

                    NGUITools.SetLayer(GameFSM.UIRoot.gameObject, 10);
                    
                    // Each parent is stored at the same index as its item; a null item gets a
                    // null parent entry so later indices stay paired.
                    m_OriginalParentList.Add(item.transform.parent);
                   
                    item.transform.parent = m_ParentHolder;

                    //To Change depth of Button & its particles
                    UIPanel[] panel = item.GetComponentsInChildren<UIPanel>();
                    if (panel.Length > 0)
                    {
                        foreach (UIPanel item1 in panel)
                        {
                            item1.depth += m_depthRaise;
                        }
                    }
                }
                else
                {
                    m_OriginalParentList.Add(null);
                }
            }

            //Below code is added to refresh Root depth as this is taking no effect on sprites on modifying their depth
            NGUITools.SetActiveSelf(GameFSM.UIRoot.gameObject, false);
            NGUITools.SetActiveSelf(GameFSM.UIRoot.gameObject, true);
        }
	}

	internal void SetPageFor(CFTUEManager.eFTUEStatus aStatus, Action aEventRaise)
	{
        // All sets are hidden first so only the one chosen below stays active; a status with no
        // case leaves every set hidden and m_ActiveSet unchanged.
        this.DisableAllSets();

		m_Delegates = aEventRaise;
		switch(aStatus)
		{
		case CFTUEManager.eFTUEStatus.Splash:
			NGUITools.SetActiveSelf(m_SplashSet.gameObject, true);
			m_ActiveSet = m_SplashSet;
			break;
		case CFTUEManager.eFTUEStatus.Batting:

            // For a logged-in user, the listed objects are hidden before the batting set is shown.
            if (Singleton<UserManager>.Instance.IsLoggedin)
            {
                DeactivateFTUEObjectsIfLoggedIn();
            }

			NGUITools.SetActiveSelf(m_BattingSet.gameObject, true);
			m_ActiveSet = m_BattingSet;
			break;
		case CFTUEManager.eFTUEStatus.Bowling:
			NGUITools.SetActiveSelf(m_BowlingSet.gameObject, true);
			m_ActiveSet = m_BowlingSet;
			break;
		case CFTUEManager.eFTUEStatus.QuickMatchResult:
			NGUITools.SetActiveSelf(m_QuickMatchResultSet.gameObject, true);
			m_ActiveSet = m_QuickMatchResultSet;
			break;
		case CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch:
			NGUITools.SetActiveSelf(m_MainMenuWorldCupStartSet.gameObject, true);
			m_ActiveSet = m_MainMenuWorldCupStartSet;
			break;
		case CFTUEManager.eFTUEStatus.ResultPageDetails:
			NGUITools.SetActiveSelf(m_ResultSet.gameObject, true);
			m_ActiveSet = m_ResultSet;
			break;
		}
	}

    private void DisableAllSets()
    {
        NGUITools.SetActive(m_SplashSet.gameObject, false);
        NGUITools.SetActive(m_BattingSet.gameObject, false);
        NGUITools.SetActive(m_BowlingSet.gameObject, false);
        NGUITools.SetActive(m_QuickMatchResultSet.gameObject, false);
        NGUITools.SetActive(m_MainMenuWorldCupStartSet.gameObject, false);
        NGUITools.SetActive(m_ResultSet.gameObject, false);
    }

	public void EventReciver() 
	{
		if(m_Delegates != null)
		{
			m_Delegates(); //raised when click is made in FTUE OverLay Page.
			// After the callback runs, the FTUE manager is asked to show its next event only when
			// one of these four tutorial states reports Complete.
			if( GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingPlayNext3Ball, CFTUEManager.eFTUEStateStatus.Complete) ||
			    GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingMovingLine, CFTUEManager.eFTUEStateStatus.Complete) ||
			    GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLineOfTheBall, CFTUEManager.eFTUEStateStatus.Complete) ||
			    GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MultipleModeHighlight, CFTUEManager.eFTUEStateStatus.Complete))
            {
                GameFSM.FTUEManager.EventRaiseForShow();
            }
		}
	}

    internal void DisableAllSteps()
    {
        if (m_ObjectShiftedList != null)
        {

            for (int i = 0; i < m_ObjectShiftedList.Count; i++)
            {
                // Items whose stored parent is null are skipped, so neither their parent nor their
                // depth is restored.
                if (m_ObjectShiftedList[i] != null && m_OriginalParentList[i] != null)
                {
                    m_ObjectShiftedList[i].transform.parent = m_OriginalParentList[i];
                    //To Change depth of Button & its particles
                    UIPanel[] panel = m_ObjectShiftedList[i].GetComponentsInChildren<UIPanel>();
                    if (panel.Length > 0)
                    {
                        foreach (UIPanel item1 in panel)
                        {
                            item1.depth -= m_depthRaise;
                        }
                    }
                }
            }

            NGUITools.SetActiveSelf(GameFSM.UIRoot.gameObject, false);
            NGUITools.SetActiveSelf(GameFSM.UIRoot.gameObject, true);
        }
        // The active set's entries are hidden and the time scale returns to 1 even when no objects
        // were lifted.
        m_ActiveSet.DisableAllSteps();
    }

    internal void SkipFTUESteps(int a_StepsToSkip)
    {
        // Only moves the active set's counter; the effect appears on the next ShowNextStep.
        m_ActiveSet.SkipFTUESteps(a_StepsToSkip);
    }

    public void OnSkipFTUEClicked()
    {
        // Lifted widgets go back to their pages before the state machine handles the skip.
        DisableAllSteps();
        GameFSM.OnSkipFTUEClicked();
    }

    private void ActivatePCOnlyFTUEObjects()
    {
        foreach (GameObject aFttueObject in m_ListOfPCOnlyFTUEObjects)
        {
            if (aFttueObject != null)
            {
                aFttueObject.SetActive(true);
            }
        }

        foreach (GameObject aFttueObject in m_ListOfMobileOnlyFTUEObjects)
        {
            if (aFttueObject != null)
            {
                aFttueObject.SetActive(false);
            }
        }
    }

    private void DeactivateFTUEObjectsIfLoggedIn()
    {
        foreach (GameObject aFttueObject in m_ListOfFTUEObjectsToRemoveIfLoggedIn)
        {
            if (aFttueObject != null)
            {
                aFttueObject.SetActive(false);
            }
        }
    }
}
