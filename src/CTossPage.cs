/*
 * Runs the coin-toss screen. Opening the page, or an upward swipe, spawns the toss camera and coin
 * prefabs, plays the toss sound, and after 1.5 seconds calls the result method. That method
 * removes the spawned objects, decides the outcome through IsTossWinorBatting, fills the win or
 * loss panel with team logos for the current game mode, and reports to GameFSM. m_isUserBatting is
 * the state shared with the batting, bowling and play handlers, which pass the choice on to
 * GameFSM. SetCoinActive works only while the spawned coin exists, between PlayTossAnimation and
 * the result call.
 */
using UnityEngine;

public class CTossPage : CUIPage 
{
	/// <summary>
	/// Set in Initialize to the page that was initialized last.
	/// </summary>
	public static CTossPage instance;
	
	public GameObject m_TossSelection;
	
	public GameObject m_TossWin;
	public GameObject m_TossLoose;
	public GameObject m_BgBoxCollider;
	
	public UISprite m_baseArrow;
	public UISprite m_animatedArrow;
	
	/// <summary>
	/// Pointer positions recorded by SwipeClickDown and SwipeClickUp, in screen pixels with y
	/// growing upward.
	/// </summary>
	Vector3 m_firstClickPoint;
	Vector3 m_secondClickPoint;
	/// <summary>
	/// Smallest upward travel, in pixels, that SwipeClickUp accepts as a toss swipe.
	/// </summary>
	public float m_MinimumSwipeDistance;
	
	public UILabel m_lblTossStatus;
	
	public UI2DSprite m_myTeamWTLogo;
	public UI2DSprite m_myTeamWCLogo;
	public UISprite m_OppWTLogo;
	public UI2DSprite m_OppWCLogo;
	
	/// <summary>
	/// Reset on start, then set by the result method or by the batting and bowling handlers.
	/// OnClickPlay reads it to pick the callback.
	/// </summary>
	public bool m_isUserBatting = false;
	
	
	/// <summary>
	/// Both objects are spawned by PlayTossAnimation, then destroyed and nulled once the result is
	/// shown.
	/// </summary>
	private GameObject m_TossCamera;
	private GameObject m_TossCoin;
	
	public override void Initialize()
	{
		base.Initialize();
		instance = this;
		m_PageId = EUIPageId.TossSelectionPage;
	}
	
	// called when a page started
    protected override void OnStart()
	{
        base.OnStart();
		
		// Both result panels start hidden, so only the one picked after the animation appears.
		NGUITools.SetActive(m_TossWin, false);
		NGUITools.SetActive(m_TossLoose, false);
			
		m_isUserBatting = false;
		
		// The background's box collider is turned off while the toss plays.
		BoxCollider playerBallRoot = m_BgBoxCollider.GetComponent<BoxCollider>();
		if (playerBallRoot != null)
		{
			playerBallRoot.enabled = false;
		}
		
		NGUITools.SetActive(m_TossSelection, false);
		PlayTossAnimation();
		GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_coin_toss_01,1,1);
		// Invoke looks the method up by name, so this string must match the result method's name
		// exactly or nothing runs after the animation.
		Invoke("InvokeShowBattingOrBowlingSelectionPageAfterCoinTossAnimationOver",1.5f);
		
	}
	
	public void SwipeClickDown()
	{
		m_firstClickPoint = Input.mousePosition;
	}

	
	private void OnTouchDrag(GameObject go, Vector2 delta)
	{
		// Fires on every drag event, so the swipe sound can repeat during one drag.
		GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01);
	}
	
	public void SwipeClickUp()
	{
		CGameFSM.Instance.PlayScreenTransitionSound();
		m_secondClickPoint = Input.mousePosition;
		
		// Worked example: pressing at y=100 and releasing at y=260 with a minimum of 150 gives
		// 160, which starts the toss. A downward swipe gives a negative distance and does nothing.
		float distance_Y = m_secondClickPoint.y - m_firstClickPoint.y;
		
		if ( m_secondClickPoint.y > m_firstClickPoint.y && distance_Y >= m_MinimumSwipeDistance )
		{
			BoxCollider playerBallRoot = m_BgBoxCollider.GetComponent<BoxCollider>();
			if (playerBallRoot != null)
			{
				playerBallRoot.enabled = false;
			}
			NGUITools.SetActive(m_TossSelection, false);
			PlayTossAnimation();
			GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_coin_toss_01,1,1);
			Invoke("InvokeShowBattingOrBowlingSelectionPageAfterCoinTossAnimationOver",1.5f);
		}
	}
	
	/// <summary>
	/// Shows the win panel directly and reports the toss to GameFSM, with no animation and no
	/// random draw.
	/// </summary>
	private void OnClickToss()
	{
		NGUITools.SetActive(m_TossSelection, false);
		
		NGUITools.SetActive(m_TossWin, true);

		GameFSM.TossClickCallback();
	}
	
	private void OnClickBatting(string[] a_arg)
	{
		m_isUserBatting = true;
				
		GameFSM.TossPlayerSelectedBattingCallback();
	}
	
	private void OnClickBowling(string[] a_arg)
	{
		m_isUserBatting = false;
		
		GameFSM.TossPlayerSelectedBowlingCallback();
	}
	
	/// <summary>
	/// Forwards the stored side, so the earlier result or the last batting or bowling click decides
	/// which callback runs.
	/// </summary>
	private void OnClickPlay(string[] args)
	{
		if (m_isUserBatting)
		{
			GameFSM.TossPlayerSelectedBattingCallback();	
		}
		else
		{
			GameFSM.TossPlayerSelectedBowlingCallback();	
		}
	}
	/// <summary>
	/// Returns false at once when the FTUE condition holds. Otherwise a debug force setting
	/// decides, and failing that a random draw.
	/// </summary>
	private bool IsTossWinorBatting()
	{
		if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch,
						CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch,
						CFTUEManager.eFTUEStateStatus.Complete))
		{
                
			return false;
		}
		
		// Range with int bounds excludes the upper bound, so randomNo is 0 or 1 with equal odds. A
		// 1 returns true unless a force setting already returned.
		int randomNo   = UnityEngine.Random.Range(0,2);
		
		switch (CDebugSettings.Instance.m_ForceToss)
		{
		case CDebugSettings.m_eForceToss.BattingOnly:
			return true;
		case CDebugSettings.m_eForceToss.BowlingOnly:
			return false;
		default:
			{
				//do nothing.
			}
			break;	
		}	
		
		if(randomNo == 1)
		{
			return  true; //Player won the coin toss.
		}
		
		//computer won the coin toss.
		return false;
		
	}
	
	private void PlayTossAnimation()
	{
		
		// Prefabs load by path from the UI asset folder. When a load returns null, the matching
		// field keeps its previous value.
		GameObject child = (GameObject )Resources.Load(CGameSettings.UIAssetPath+"Camera_Toss");
		if(child)
		{
			m_TossCamera =(GameObject)GameObject.Instantiate(child);
		}
		GameObject childCoin = (GameObject )Resources.Load(CGameSettings.UIAssetPath+"Coin_Toss");
		if(childCoin)
		{
			m_TossCoin =(GameObject)GameObject.Instantiate(childCoin);
		}
	}
	
	public void SetCoinActive(bool a_SetActive)
	{
		// The coin exists only between PlayTossAnimation and the result method. Outside that
		// window this only logs.
		if(m_TossCoin!=null)
		{
			MeshRenderer child  =	TransformExtenstions.FindComponentsInChildren<MeshRenderer>(m_TossCoin,"coin") ;
			if(child!=null)
			{
				child.enabled = a_SetActive;
			}
			else
			{
				DebugUtils.Log("TossPage Coin renderer  NULL "+a_SetActive);
			}
		}
		else
		{
			DebugUtils.Log("TossPage Coin NULL "+a_SetActive);
		}
	}
	
	private void InvokeShowBattingOrBowlingSelectionPageAfterCoinTossAnimationOver()
	{
		// The spawned objects are removed before the result is shown, so any later SetCoinActive
		// call only logs.
		Destroy(m_TossCamera);
		Destroy(m_TossCoin);
		m_TossCamera = null;
		m_TossCoin = null;
		
		// True here means the user won the toss.
		if (IsTossWinorBatting())
		{
			NGUITools.SetActive(m_TossWin, true);
			
			// Each listed mode shows one of the two logo widgets and hides the other. A mode not
			// listed leaves both as they were.
			if(CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.WorldTour)
			{
				
				NGUITools.SetActive(m_myTeamWTLogo.gameObject,true);
				NGUITools.SetActive(m_myTeamWCLogo.gameObject,false);
				
				// Matches the profile's logo id against the enum values and shows the team sprite
				// named after the enum; if nothing matches, the logo keeps its old sprite.
				foreach (CNameYourTeamState.EnumTeamLogos logoIndex in System.Enum.GetValues(typeof(CNameYourTeamState.EnumTeamLogos)))
				{
					if(CUserProfileRC.Instance.RCProfileData.TeamLogoId == (int)logoIndex)
					{
						m_myTeamWTLogo.sprite2D = Resources.Load<Sprite>("Country/" + logoIndex.ToString());
						break;
					}
				}
			
			}
			else if(CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.WorldCup)
			{
				NGUITools.SetActive(m_myTeamWCLogo.gameObject,true);
				NGUITools.SetActive(m_myTeamWTLogo.gameObject,false);
				COpponetSelectionAndLocationPage.SetTeamSprite(CGameFSM.Instance.WorldCup_PlayerTeamID,m_myTeamWCLogo);	
			}
			else if(CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.QuickMatch)
			{
				NGUITools.SetActive(m_myTeamWCLogo.gameObject,true);
				NGUITools.SetActive(m_myTeamWTLogo.gameObject,false);
				COpponetSelectionAndLocationPage.SetTeamSprite(CGameFSM.Instance.UserTeamID,m_myTeamWCLogo);
			}

		}
		else
		{
			// A second, separate draw picks the opponent's choice. True means the opponent fields
			// and the user bats; false means the reverse.
			if (IsTossWinorBatting())
			{
				m_isUserBatting = true;
				m_lblTossStatus.text = GameFSM.MatchScoreManager.m_OpponentMatchData.m_TeamFullName +" won the toss \nand selected to Field";
			}
			else
			{
				m_isUserBatting = false;
				m_lblTossStatus.text = GameFSM.MatchScoreManager.m_OpponentMatchData.m_TeamFullName +" won the toss \nand selected to Bat";
			}
			
			NGUITools.SetActive(m_TossLoose, true);
			
			if(CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.WorldTour)
			{
				// World Tour opposition IDs above TOTAL_TEAMS are divided by 100 before the
				// lookup; for example, 1203 becomes 12 by integer division.
				if(CGameFSM.Instance.OppositionTeamID > CGameSettings.TOTAL_TEAMS )
				{
					NGUITools.SetActive(m_OppWCLogo.gameObject,true);
					NGUITools.SetActive(m_OppWTLogo.gameObject,false);
					COpponetSelectionAndLocationPage.SetTeamSprite(CGameFSM.Instance.OppositionTeamID/100,m_OppWCLogo);
				}
				else
				{
					NGUITools.SetActive(m_OppWCLogo.gameObject,true);
					NGUITools.SetActive(m_OppWTLogo.gameObject,false);
					COpponetSelectionAndLocationPage.SetTeamSprite(CGameFSM.Instance.OppositionTeamID,m_OppWCLogo);
				}
			
			}
			else if(CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.WorldCup
					|| CGameFSM.Instance.CurrentGameMode ==  CGameFSM.EGameMode.QuickMatch)
			{
				NGUITools.SetActive(m_OppWCLogo.gameObject,true);
				NGUITools.SetActive(m_OppWTLogo.gameObject,false);
				COpponetSelectionAndLocationPage.SetTeamSprite(CGameFSM.Instance.OppositionTeamID,m_OppWCLogo);
			
			}
			
		}
		
		// Both outcomes end by reporting the toss to GameFSM.
		GameFSM.TossClickCallback();
	}
}
