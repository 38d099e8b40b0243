/*
 * Shows the country-by-country path of the batting-only tournament and starts the chosen match. On
 * start it hides the player's home team, sets the home and opponent flags, and marks each country
 * up to the stored "OnlyBattingLevel" as played or not played and unlocked. It also moves the
 * selection marker onto the country for the current level. If that country is the home team
 * itself, the stored level is pushed forward by one. EnterMatch records the selected country's
 * object name, which OnPlayButtonClicked then maps to a level and target before handing off to the
 * game FSM.
 */
using UnityEngine;


public class COnlyBattingTournamentMapPage : CUIPage {
	
	/// <summary>
	/// Indexed by the stored level, so the entries must follow level numbers 0 to 13. Each entry's
	/// object name also serves as a sprite name under "Country/" and as a case label in
	/// OnPlayButtonClicked.
	/// </summary>
	public GameObject[] CountryIcons;
	/// <summary>
	/// Indexed by the favourite team id. The matching entry's object name becomes teamname.
	/// </summary>
	public GameObject[] HomeCountryIcons;
	
	string teamname;
	public CTopBarScript m_TopBarScriptScript;
	public  UI2DSprite HomeTeamSprite;
	public  UI2DSprite OppTeamSprite;
	
    /// <summary>
    /// Set only by EnterMatch and compared against exact case labels, so spellings such as
    /// "ZIMBABWE" and "BanglaDesh" must match the object names. A name with no matching case makes
    /// Play do nothing.
    /// </summary>
    string mSelectedTeamStr;
	
	public  UI2DSprite SelectedSprite;
	public GameObject ScrollContainer;
	
	
	public override void Initialize () {
		base.Initialize();
		
		
		m_PageId = EUIPageId.ONLY_BATTING_TOURNAMENT_MAP_PAGE;
		
		
	}
	
	protected override void OnStart() {
		base.OnStart ();
		
		if(m_TopBarScriptScript!=null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
		}
		
		if(HomeCountryIcons!=null)
		{
			// The home team's entry is hidden, and the repositioned grid then closes the gap it
			// leaves.
			GameObject CountryHome= HomeCountryIcons[CGameFSM.Instance.UserOnlyBatsFavTeamsId];
			
			
			CountryHome.SetActive(false);
			teamname=CountryHome.name;
			
			CountryHome.GetComponentInParent<UIGrid>().repositionNow=true;
		}
		
		HomeTeamSprite.sprite2D=Resources.Load<Sprite>("Country/" +teamname);
		// "OnlyBattingLevel" reads as 0 when it has never been saved, so a first visit shows
		// CountryIcons[0] as the opponent.
		OppTeamSprite.sprite2D=Resources.Load<Sprite>("Country/" +CountryIcons[PlayerPrefs.GetInt("OnlyBattingLevel")].name);
		
		// The loop includes the current level. For example, at level 3, icons 0 to 2 show
		// "Played", icon 3 shows "Not Played" and receives the selection marker, and all four have
		// their "Disabled" child hidden. Icons past the current level keep the lock state set in
		// the scene.
		for(int  i=0;i<=PlayerPrefs.GetInt("OnlyBattingLevel"); i++)
		{
			if(i==PlayerPrefs.GetInt("OnlyBattingLevel"))
			{
				UILabel statuslabel=TransformExtenstions.FindComponentsInChildren<UILabel>(CountryIcons[i],"CurrentStatus");
				statuslabel.text="Not Played";
				EnterMatch(CountryIcons[i].transform);
				GameObject	islocked=TransformExtenstions.FindInChildren(CountryIcons[i],"Disabled");
				
				if(islocked!=null)
				{
					islocked.SetActive(false);
				}
			}																 
			else
			{
				UILabel statuslabel=TransformExtenstions.FindComponentsInChildren<UILabel>(CountryIcons[i],"CurrentStatus");
				statuslabel.text="Played";
				
				GameObject	islocked=TransformExtenstions.FindInChildren(CountryIcons[i],"Disabled");
																								 
				if(islocked!=null)
				{
					islocked.SetActive(false);
				}
			}
			
			
			
			// Each pass overwrites the scroll value, so only the last pass counts. At level 7, for
			// example, the scroll ends at 7 / 14 = 0.5.
			float scrollvalue=i/14.0f;
			
			ScrollContainer.GetComponent<UIScrollBar>().value=scrollvalue;
			
			Debug.Log("i.........."+i);
			
			Debug.Log("scrollvalue.........."+scrollvalue);
		}
		// When the current opponent is the home team, the stored level is advanced and saved, and
		// the next country is selected. "SouthAfrica" is excluded because level 13 has no level
		// after it. The scroll position is not updated for this skip, but CheckforUnlock clears
		// the lock on the newly reached icon.
		if(teamname==CountryIcons[PlayerPrefs.GetInt("OnlyBattingLevel")].name && teamname!="SouthAfrica")
		{
			int level=PlayerPrefs.GetInt("OnlyBattingLevel");
			PlayerPrefs.SetInt("OnlyBattingLevel",level+1);
			EnterMatch(CountryIcons[level+1].transform);
			CheckforUnlock();
		}
	}
	
	/// <summary>
	/// Returns to the previous screen through the same FSM call used by quick match.
	/// </summary>
	public void OnBackButtonClicked()
	{
		GameFSM.QuickMatcheBackButtonPressed();

	}
	
	/// <summary>
	/// Clears "Disabled" on every icon up to the stored level. An exception, such as one caused by
	/// a missing "Disabled" child, is logged, and any icons after it keep their lock.
	/// </summary>
	public void CheckforUnlock()
	{
		try
		{
			for(int i=0;i<=PlayerPrefs.GetInt("OnlyBattingLevel");i++)
			{
				
				if(CountryIcons[i]!=null)//in the future if something has moved from here
				{
					
					Debug.Log("================"+CountryIcons[i].name);
					TransformExtenstions.FindInChildren(CountryIcons[i],"Disabled").SetActive(false);
				}
			
			}
		}
		
		catch(System.Exception e)
		{
			Debug.Log("-------"+e.StackTrace);
		}
		
	}
	
	
	public void OnPlayButtonClicked()
	{

        // In each case, the level and target passed to OnlyBattingPlayClicked match the constants
        // in COnlyBatsCountrySettings. The favourite team id comes from the
        // "UserOnlyBatsFavTeamsId" key in PlayerPrefs. After that call, the toss callback for
        // batting runs.
        switch(mSelectedTeamStr)
        {
				case  "India":
					// The analytics event's fourth argument joins the team id and level, for
					// example "4_11" when team 4 plays India.
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+11, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+11, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(11,111,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),1,5);			
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "SriLanka":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+10, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+10, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(10,95,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),6,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
			
				case "Australia":
				
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+12, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+12, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(12,131,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),5,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
			
				case "NewZealand":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+7, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+7, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(7,59,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),3,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "SouthAfrica":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+13, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+13, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(13,153,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),10,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "BanglaDesh":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+5, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+5, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(5,43,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),7,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "Pakistan":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+8, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+8, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(8,69,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),2,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "ZIMBABWE":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+4, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+4, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(4,36,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),8,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "WestIndies":
	  				Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+6, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+6, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
	  				CGameFSM.Instance.OnlyBattingPlayClicked(6,50,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),11,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "UAE":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+0, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+0, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(0,19,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),13,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "Scotland":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+1, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+1, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(1,22,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),14,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "Ireland":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+2, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+2, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(2,26,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),9,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "Afghanistan":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+3, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+3, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(3,31,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),12,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
				
				case "ENGLAND":
					Singleton<IXVANIAEventPost>.Instance.PostGameActions("batting_star_mode","start", ""+9, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId")+"_"+9, ""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),""+0);
					CGameFSM.Instance.OnlyBattingPlayClicked(9,81,PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"),4,5);
					CGameFSM.Instance.TossPlayerSelectedBattingCallback();
					break;
        }

	}
	
	/// <summary>
	/// Moves the selection marker under the chosen country and sets its local y to 0 while keeping
	/// x and z. It then swaps the opponent flag to that country's sprite. The selection is
	/// remembered by name only.
	/// </summary>
	public void EnterMatch(Transform TeamId)
	{
		mSelectedTeamStr= TeamId.name;
        
		SelectedSprite.transform.SetParent (TeamId);
		
		SelectedSprite.transform.localPosition = new Vector3(SelectedSprite.transform.localPosition.x,0,SelectedSprite.transform.localPosition.z);
		OppTeamSprite.sprite2D=Resources.Load<Sprite>("Country/" +TeamId.name);
	}
	
}
