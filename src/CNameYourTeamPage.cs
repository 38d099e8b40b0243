/*
 * Runs the team logo picker. LoadLogos adds one tile under the grid for each EnumTeamLogos value
 * and then calls UpdateCountryTeamData, which gives each tile its id and sprite, preselects the
 * first tile and wires the tile's toggle to SelectedTeamLogo. Each selection is written both to
 * m_SelectedLogoId and to the user profile. The Next button passes the selected id to the
 * registered callback and then advances the game FSM. UpdateCountryTeamData indexes
 * m_ListOfTeamLogos by position, so it depends on LoadLogos having filled the list first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CNameYourTeamPage : CUIPage {
	
	public UIGrid		m_TeamLogoGrid;
	public GameObject	m_TeamLogoGridObject;
	public List<CNameYourTeamLogoUI> m_ListOfTeamLogos;
	public int			m_SelectedLogoId;
	
	private Action<int> m_NextButtonClickAction;
	
	
	
	
	public override void Initialize () {
		base.Initialize();
		
		
		m_PageId = EUIPageId.NAME_YOUR_TEAM_PAGE;
	}
	
	protected override void OnStart() {
		base.OnStart ();
	}

	public void RegisterForNextButtonClick(Action<int> a_TamlogoSelectedAction)
	{
		m_NextButtonClickAction	=	a_TamlogoSelectedAction;
	}



	public void LoadLogos(){
	
		if(m_ListOfTeamLogos == null)
		{
			m_ListOfTeamLogos = new List<CNameYourTeamLogoUI>();			
		}

		foreach (CNameYourTeamState.EnumTeamLogos item in Enum.GetValues(typeof(CNameYourTeamState.EnumTeamLogos)))
		{
			
			GameObject lLogoObject	= NGUITools.AddChild(m_TeamLogoGrid.gameObject, m_TeamLogoGridObject);
			CNameYourTeamLogoUI lTeamlogo	=	lLogoObject.GetComponent<CNameYourTeamLogoUI>();
			m_ListOfTeamLogos.Add(lTeamlogo);
		}
		
		m_TeamLogoGrid.Reposition();
		
		UpdateCountryTeamData();	
		
	}
	
	
	public	void UpdateCountryTeamData()
	{
	
		int		lIndex	=	0;
		foreach (CNameYourTeamState.EnumTeamLogos item in Enum.GetValues(typeof(CNameYourTeamState.EnumTeamLogos)))
		{
			
			// The tile at index i receives the i-th enum value because both loops walk
			// Enum.GetValues in the same order. The sprite name must therefore match the enum
			// member's name exactly.
			m_ListOfTeamLogos[lIndex].m_logoId	=	(int)item;
			m_ListOfTeamLogos[lIndex].m_logoImage.spriteName	=	item.ToString();
			
			if(lIndex == 0)
			{
			
				m_ListOfTeamLogos[lIndex].m_ToggleButton.value	=	true;		
			}
					
			// The handler is bound by method name, and its argument is read from the tile's
			// m_SelfInstance field. Renaming either one breaks the binding only at runtime.
			EventDelegate lEventDelegate = new EventDelegate(this, "SelectedTeamLogo");
			lEventDelegate.parameters[0] = new EventDelegate.Parameter(m_ListOfTeamLogos[lIndex],"m_SelfInstance");
			
			m_ListOfTeamLogos[lIndex].AddEventDelegate(lEventDelegate);
			
			lIndex++;
			
		}

	}
	
	public void SelectedTeamLogo(CNameYourTeamLogoUI a_SelectedLogo){
		// onChange fires when a toggle turns off as well as when it turns on. Only the tile that
		// is now on records its id.
		if(a_SelectedLogo.m_ToggleButton.value)
		{

			m_SelectedLogoId	=	a_SelectedLogo.m_logoId;

			CUserProfileRC.Instance.RCProfileData.TeamLogoId	=	m_SelectedLogoId;
			
		}
		
	}
	
	public void OnNextButtonPressed()
	{
		if (m_NextButtonClickAction != null)
		{
		
			// The callback is optional. The FSM transition below happens whether or not a callback
			// is registered.
			m_NextButtonClickAction(m_SelectedLogoId);	
			
		}



        GameFSM.NameYourTeamNext(string.Empty);
		
	}
	
	public void OnBackButtonPressed()
	{
		GameFSM.NameYourTeamBack();	
	}

	public void SetTeamName()
	{
	}
}
