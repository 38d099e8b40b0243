/*
 * Shows in-game event popups by type from a list of popup controllers. ShowPopUp either starts the
 * matching controller at once, or stores it with a delay that OnGameUpdate counts down before
 * starting it. A small state field records whether a popup is pending, shown or finished.
 * AnimationCompleted passes the stored popup type to the callback given to the latest ShowPopUp.
 * OnStart and OnStop start and stop every controller in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CIngameEventPopups: CUIPage
{

	public delegate void IngamePopupDelegate(eInGamePopUp a_CurrentPopUp);
	/// <summary>
	/// Only the callback from the most recent ShowPopUp is kept.
	/// </summary>
	IngamePopupDelegate popUpCompleted;
	public enum eInGamePopUp
	{
		None = 0,
		Runs100,
		Runs50,			
		Runs100PartnerShip,
		Runs50PartnerShip,
		Bowled,
		caught,
		FourRuns,
		SixRuns,
		FreeHit,
		Hattrick,
		Lbw,
		Out,
		PowerPlay,
		RunOut,
		NoBall,
		NotOut,
	};
	
	private enum ePopupStates
	{
		Created,
		Delayed,
		Displayed,
		Ended,
	};

	public List<CIngameEventPopupController> m_lstOfEventPopup;
	private ePopupStates m_CurrentPopUpState;

	private CIngameEventPopupController m_PopUpToshow;
	eInGamePopUp m_CurrentPopUp;

	float m_delayTime;

	public override void Initialize ()
	{
		base.Initialize ();
		m_PageId = EUIPageId.INGAME_EVENT_POPUPS;
	}
	
	public override void Instantiations ()
	{
		base.Instantiations ();
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		m_CurrentPopUpState = ePopupStates.Created;
		foreach(CIngameEventPopupController popupObject in m_lstOfEventPopup)
		{
			popupObject.DoStart();
		}
	}
	public void ShowPopUp(eInGamePopUp a_PopupToShow, float a_delayBy = 0, IngamePopupDelegate popUpCompletedCallBack = null)
	{
		popUpCompleted = popUpCompletedCallBack;
		foreach(CIngameEventPopupController popupObject in m_lstOfEventPopup)
		{
			// Every controller with a matching type is handled; with a delay, only the last match
			// is kept to show.
			if(popupObject.m_PopupType == a_PopupToShow)
			{
				// Only an exact 0 shows at once; any other value, negative included, goes through
				// the countdown.
				if(a_delayBy == 0)
				{
					popupObject.InitialisePopUp();
					m_CurrentPopUpState = ePopupStates.Displayed;
				}
				else
				{
					m_PopUpToshow = popupObject; 
					m_delayTime = a_delayBy;
					m_CurrentPopUpState = ePopupStates.Delayed;
				}
				m_CurrentPopUp = a_PopupToShow;
			}	
		}
	}
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		if(m_CurrentPopUpState == ePopupStates.Delayed)
		{
			// For a 0.5 s delay and 0.2 s frames, the value goes 0.3, 0.1 and then -0.1, so the
			// popup shows on the third update.
			m_delayTime -= a_fDeltaTime;
			if(m_delayTime <= 0)
			{
				m_CurrentPopUpState = ePopupStates.Displayed;
				m_PopUpToshow.InitialisePopUp();
			}
		}
	}

	protected override void OnStop ()
	{
		// The state is reset so a pending delayed popup won't start after the page restarts.
		m_CurrentPopUpState = ePopupStates.Created;
		base.OnStop ();
		foreach(CIngameEventPopupController popupObject in m_lstOfEventPopup)
		{
			popupObject.DoStop();
		}
	}

	public void AnimationCompleted()
	{
		if(popUpCompleted != null)
		{
			popUpCompleted(m_CurrentPopUp);	
		}
		// The state is set to Ended only after the callback has run.
		m_CurrentPopUpState = ePopupStates.Ended;
	}
}
