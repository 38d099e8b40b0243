/*
 * Lets the player choose a world cup team from two fixed pools of seven. OnStart fills the ID
 * lists from TeamNames and writes each team's name into the tiles by position. When no team is
 * selected, it also switches off any toggled tile. SelectedTeam records the chosen ID and shows
 * the continue button, and OnContinueButtonClicked passes that ID on only when it is positive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CWorldCupTeamSelectPage : CUIPage 
{
	public CTopBarScript m_TopBarScriptScript;
	public List<CWorldCupTeamDetails> m_ListOfPoolATeams; 
	public List<CWorldCupTeamDetails> m_ListOfPoolBTeams;
	public CWorldCupTeamDetails m_PlayerTeamDetails;
	private List<int> m_PoolATeamIDList;
	private List<int> m_PoolBTeamIDList;
	public UIWidget poolA; 
	public UIWidget poolB;
	public GameObject m_ContinueButton;

	/// <summary>
	/// Values count up from India = 1, so Pakistan is 2 and Scotland 14; these numbers are the team
	/// IDs. Each name is shown in upper case with underscores as spaces, so New_Zealand reads NEW
	/// ZEALAND.
	/// </summary>
	public enum TeamNames
	{
		None 			= -1,
		India			= 1,
		Pakistan,
		New_Zealand,
		England,
		Australia,
		Sri_Lanka,
		Bangladesh,
		ZIMBABWE,
		IRELAND,
		South_Africa,
		WEST_INDIES,
		Afghanistan,
		UAE,
		Scotland
	}

	private int m_SelectedTeamID = -1;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart ();
		// With no player team stored globally, the local choice is cleared too, which lets the
		// pool updates switch every toggle off.
		if(CGameFSM.Instance.WorldCup_PlayerTeamID == -1 )
		{
			OnResetTournament();
		}
		if(m_PoolATeamIDList == null)
		{
			m_PoolATeamIDList = new List<int>();
		}
		if(m_PoolBTeamIDList == null)
		{
			m_PoolBTeamIDList = new List<int>();
		}
		m_PoolATeamIDList.Add((int)TeamNames.England);
		m_PoolATeamIDList.Add((int)TeamNames.Australia);
		m_PoolATeamIDList.Add((int)TeamNames.Sri_Lanka);
		m_PoolATeamIDList.Add((int)TeamNames.Bangladesh);
		m_PoolATeamIDList.Add((int)TeamNames.New_Zealand);
		m_PoolATeamIDList.Add((int)TeamNames.Afghanistan);
		m_PoolATeamIDList.Add((int)TeamNames.Scotland);
		m_PoolBTeamIDList.Add((int)TeamNames.South_Africa);
		m_PoolBTeamIDList.Add((int)TeamNames.India);
		m_PoolBTeamIDList.Add((int)TeamNames.Pakistan);
		m_PoolBTeamIDList.Add((int)TeamNames.WEST_INDIES);
		m_PoolBTeamIDList.Add((int)TeamNames.ZIMBABWE);
		m_PoolBTeamIDList.Add((int)TeamNames.IRELAND);

		m_PoolBTeamIDList.Add((int)TeamNames.UAE);
		SetUpTopBar ();
		UpdatePoolATeamsData();
		UpdatePoolBTeamsData();
	}

	public void SetUpTopBar()
	{
		if(m_TopBarScriptScript != null)
			m_TopBarScriptScript.UpdateTopBar(true);
	}

	private void UpdatePoolATeamsData()
	{
		int Iterator = 0;
		foreach(CWorldCupTeamDetails TeamDetails in m_ListOfPoolATeams)
		{
			TeamDetails.m_TeamID = m_PoolATeamIDList[Iterator];
			TeamDetails.m_TeamName.text = ((TeamNames)m_PoolATeamIDList[Iterator]).ToString().Replace("_"," ").ToUpper();
			TeamDetails.m_TeamRank.text = string.Empty;
			// optionCanBeNone lets the toggle group have no tile on, which the switch-off below
			// relies on.
			TeamDetails.m_ToggleButton.optionCanBeNone = true;
			if(m_SelectedTeamID == -1)
			{
				if(TeamDetails.m_ToggleButton.value == true)
				{
					TeamDetails.m_ToggleButton.value = false;
				}
			}
			Iterator ++;
		}
	}

	private void UpdatePoolBTeamsData()
	{
		int Iterator = 0;
		foreach(CWorldCupTeamDetails TeamDetails in m_ListOfPoolBTeams)
		{
			TeamDetails.m_TeamID = m_PoolBTeamIDList[Iterator];
			TeamDetails.m_TeamName.text = ((TeamNames)m_PoolBTeamIDList[Iterator]).ToString().Replace("_"," ").ToUpper();
			TeamDetails.m_TeamRank.text = string.Empty;
			TeamDetails.m_ToggleButton.optionCanBeNone = true;
			if(m_SelectedTeamID == -1)
			{
				if(TeamDetails.m_ToggleButton.value == true)
				{
					TeamDetails.m_ToggleButton.value = false;
				}
			}
			Iterator ++;
		}
	}

	private void UpdatePlayerTeamData()
	{
		m_PlayerTeamDetails.m_TeamID = (int)TeamNames.India;
		m_PlayerTeamDetails.m_TeamFlag.spriteName = "England";
		m_PlayerTeamDetails.m_TeamName.text = "TBD";
		m_PlayerTeamDetails.m_TeamRank.text = string.Empty;
		// The delegate calls SelectedTeam by name and fills its one parameter from this tile's
		// m_Instance field, so the handler receives the tile.
		EventDelegate lEventDelegate = new EventDelegate(this, "SelectedTeam");
		lEventDelegate.parameters[0] = new EventDelegate.Parameter(m_PlayerTeamDetails, "m_Instance");
		m_PlayerTeamDetails.AddEventDelegate (lEventDelegate);
	}

	public void SelectedTeam(CWorldCupTeamDetails a_SelectedTeam)
	{
		// Only a toggle turning on records its ID. One turning off leaves the last choice and the
		// continue button as they were.
		if(a_SelectedTeam.m_ToggleButton.value == true)
		{
			m_SelectedTeamID = a_SelectedTeam.m_TeamID;
			if(m_SelectedTeamID != -1)
			{
				CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
				m_ContinueButton.SetActive(true);
			}
		}
	}

	public void OnContinueButtonClicked()
	{
		// Requires a positive ID, so the -1 left by a reset never reaches the game state machine.
		if(m_SelectedTeamID > 0)
		{
			GameFSM.OnWorldCupTeamSelectContinueClicked (m_SelectedTeamID);
		}
	}

	public void OnResetTournament()
	{
		m_SelectedTeamID = -1;
	}

	public void OnBackButtonClicked()
	{
		GameFSM.OnWorldCupTeamSelectBackClicked ();
	}

	public void OpenProfilePage()
	{
		GameFSM.OpenProfilePageClicked();
	}
}
