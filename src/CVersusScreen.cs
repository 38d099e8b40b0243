/*
 * Pre-match page that fills in both teams' names, logos, strengths, strength icons and levels.
 * Initialize saves the user's strength before any boost and has CTeamStrengthManager cache the
 * band for each side. It then reads the cached values back, so the band calls must come before the
 * getters. The logo choice depends on the game mode, and the text label is shown only in World
 * Tour. OnClickContinue hands control back to the game state machine.
 */
using UnityEngine;
using System.Linq;

public class CVersusScreen : CUIPage {
	
	/// <summary>
	/// Set in OnStart, so Instance is null until the page has started.
	/// </summary>
	private static CVersusScreen m_Instance;
	public UILabel myteamHeading;
	public UILabel AiteamHeading;
	public UISprite m_myTeamLogo;
	public UISprite m_opponentLogo;
	public UILabel m_myTeamStrength;
	public UILabel m_opponentTeamStrength;
	public UISprite m_myTeamStrengthIcon;
	public UISprite m_opponentTeamStrengthIcon;
	public UILabel m_myTeamStrengthLevel;
	public UILabel m_opponentTeamStrengthLevel;
	public UILabel m_displayText;

    string whichTrophy;

	public static CVersusScreen Instance
	{
		get
		{
			return m_Instance;
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		
		m_Instance = this;
	}
		
	// Use this for initialization
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.VERSUS_SCREEN;
        // Stores the strength as read at this point in CGameSettings under the pre-boost name.
        CGameSettings.m_MyTeamStrengthBeforeBoost = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
		CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters (CTeamStrengthManager.teamStrengthManager.getMyteamStrength (), 0);
		CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters (CTeamStrengthManager.teamStrengthManager.getOppTeamStrength (), 1);
		
		myteamHeading.text = CTeamStrengthManager.teamStrengthManager.getMyTeamName ();
		AiteamHeading.text = CTeamStrengthManager.teamStrengthManager.getOpponentTeamName ();
        DebugUtils.Log(CGameFSM.Instance.OppositionTeamID + "****************** CGameFSM.Instance.UserTeamID " + CGameFSM.Instance.UserTeamID, 0, DebugCategory.ALL);
        // opponentID is taken from the user team and picks the user's logo below; myTeamID is
        // taken from the opposition and picks the opponent's logo. Both subtract 1 to index
        // TeamFlagIconName.
        int opponentID = CGameFSM.Instance.UserTeamID - 1;
        int myTeamID = CGameFSM.Instance.OppositionTeamID - 1;

        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            whichTrophy = GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_strFixtureName;

            // Integer division maps an OppositionTeamID of 301 to 300 / 100 - 1 = 2.
            if (!whichTrophy.Contains("International"))
                myTeamID = (CGameFSM.Instance.OppositionTeamID - 1) / 100 - 1;
            // In World Tour the user's logo comes from the profile's logo ID plus one, at a taller
            // 58 by 70 size. Otherwise a square 61 by 61 flag is used.
            m_myTeamLogo.spriteName = "GenericLogo_" + (CUserProfileRC.Instance.RCProfileData.TeamLogoId + 1).ToString();
			m_myTeamLogo.width = 58;
			m_myTeamLogo.height = 70;
			m_myTeamLogo.aspectRatio = 0.8272f;
		}
		else
		{
			m_myTeamLogo.spriteName = CGameSettings.TeamFlagIconName[opponentID,0];
			m_myTeamLogo.width = 61;
			m_myTeamLogo.height = 61;
			m_myTeamLogo.aspectRatio = 1f;

		}
		NGUITools.SetActive(m_myTeamLogo.gameObject, true);

		m_opponentLogo.spriteName = CGameSettings.TeamFlagIconName[myTeamID,0];
	
		m_opponentLogo.width = 61;
		m_opponentLogo.height = 61;
		m_opponentLogo.aspectRatio = 1;
		NGUITools.SetActive(m_opponentLogo.gameObject, true);
		
		m_myTeamStrength.text = string.Empty + CTeamStrengthManager.teamStrengthManager.getMyteamStrength ();
		m_myTeamStrengthIcon.spriteName = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthIconName ();
		m_myTeamStrengthLevel.text = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthLevel ();

        m_opponentTeamStrength.text = string.Empty + CTeamStrengthManager.teamStrengthManager.getOppTeamStrength();
        m_opponentTeamStrengthIcon.spriteName = CTeamStrengthManager.teamStrengthManager.getOppTeamStrengthIconName();
        m_opponentTeamStrengthLevel.text = CTeamStrengthManager.teamStrengthManager.getOppTeamStrengthLevel();
		// Looked up by object name on every Initialize; the helper logs and returns null when the
		// label is missing.
		m_displayText	= FindComponentsInChildren<UILabel> ("TextLabel");
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            NGUITools.SetActive(m_displayText.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_displayText.gameObject, false);
        }

	}
	
	public void OnClickContinue()
	{
		Debug.Log ("continue clicked!");
		GameFSM.OnContinueVersusScreen ();
	}
	/// <summary>
	/// Searches all children, inactive ones included, and returns the first component whose object
	/// name matches.
	/// </summary>
	private T FindComponentsInChildren<T>(string a_strGoName) where T : Component
	{
		T tInst =  this.gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => (item.gameObject.name == a_strGoName));
		if(tInst == null)
		{
			DebugUtils.Log("Could not find component in hierarchy name = " + a_strGoName, 0, DebugCategory.ALL);
			
		} 
		return tInst;
	}
}
