/*
 * Steps through an inspector-built list of tutorial highlight entries one at a time. Each step
 * activates its entry's object, can pause time, and asks the game UI manager to lift named
 * widgets. OnStart resets the counter and hides every entry. SkipFTUESteps moves the counter
 * forward, so the next ShowNextStep lands further along.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CFTUEBaseSet : CObjectBehaviour 
{
	public List<CFTUEBlackoutHighlightData> m_Object;
	/// <summary>
	/// A value of -1 means no step has been shown; the first ShowNextStep raises it to 0.
	/// </summary>
	private int m_currentStep = -1;
	
    protected override void OnStart()
	{
        base.OnStart();

		m_currentStep = -1;
		DisableAll();

        // Post assets load time to DMO
        float fStartTimeD = 0;
        if(float.TryParse(CGameSettings.startTimimg, out fStartTimeD))
        {
            Debug.Log("<color=red>*******<game_launch_loading_time_spent>*********</color>"+ (Time.realtimeSinceStartup - fStartTimeD));
            CGameSettings.startTimimg = System.String.Empty;
            Singleton<IXVANIAEventPost>.Instance.PostTimings(System.String.Empty, Time.realtimeSinceStartup - fStartTimeD, "game_launch_loading_time_spent", System.String.Empty);
        }
	}

	// points to always increment by 1
	public virtual List<GameObject> ShowNextStep()
	{
		List<GameObject> retList = new List<GameObject>();
		// Example: with 3 entries, a counter of 2 becomes 3, which is out of range, so an empty
		// list is returned and nothing is shown.
		m_currentStep++;
		if(m_currentStep < m_Object.Count)
		{
			retList = SetActiveStep(m_Object[m_currentStep]);
		}	
		else
		{
			DebugUtils.Log("Step count does not exist : " + m_currentStep);
		}
		return retList;
	}

	private List<GameObject> SetActiveStep(CFTUEBlackoutHighlightData cFTUEBlackoutHighlightData)
	{
		NGUITools.SetActive(cFTUEBlackoutHighlightData.m_Object, true);
	
		if(cFTUEBlackoutHighlightData.m_pauseGame == true)
		{
			// The pause lasts until DisableAll sets the time scale back to 1.
			Time.timeScale = 0;
		}

		if(cFTUEBlackoutHighlightData.m_strWidgetToAdjustList.Count > 0)
		{
            return CGameFSM.Instance.GameUIManager.PushWidgetListUp(cFTUEBlackoutHighlightData.m_strWidgetToAdjustList, cFTUEBlackoutHighlightData.m_WidgetContainingPageId);
		}
		
		// Returns null rather than an empty list when the step names no widgets, so callers must
		// handle both.
		return null;
	}

	private void DisableAll()
	{
		foreach(CFTUEBlackoutHighlightData cFTUEBlackoutHighlightData in m_Object)
		{
			NGUITools.SetActive(cFTUEBlackoutHighlightData.m_Object, false);
		}
		
		Time.timeScale = 1.0f;
	}

    internal void DisableAllSteps()
    {
        this.DisableAll();
    }

    /// <summary>
    /// Example: after showing index 1, skipping 2 sets the counter to 3, so the next ShowNextStep
    /// shows index 4.
    /// </summary>
    internal void SkipFTUESteps(int a_StepsToSkip)
    {
        m_currentStep = m_currentStep + a_StepsToSkip;
    }
}
