/*
 * Shows the World Cup fixture list and gates play behind a purchase. On start it records the start
 * time, decides whether Play starts a match or asks the user to buy, refreshes the top bar,
 * creates the fixture strips once, and fills them from the first season's first four fixtures.
 * Filling walks the strips in order, shows results of other teams' matches, and stops at the
 * user's first undecided match. That match sets the opposition ID and GameFSM's current fixture
 * and match indices, and the list scrolls to it. Buying goes PlayMatchClicked, then
 * BuyConfirmClicked, then OnWorldCupPurchased.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CWorldCupFixtureSelectPage : CUIPage
{
	public CTopBarScript 			m_TopBarScriptScript;
	public UIGrid					m_GridFixture;
	public GameObject				m_GridObject;
	public UICenterOnChild			m_CenterOnChildInstance;
	public UIScrollView				m_ScrollView;
	
	/// <summary>
	/// Strip components created under the grid. They are created once by LoadFixtures and reused
	/// when the page opens again.
	/// </summary>
	public List<CWorldCupFixtureStripDetails>	m_ListStripDetails;
	
	public UILabel					m_LabelMatchCountToQuarterFinals;
	public UILabel					m_PlayButtonLabel;
	
	public GameObject				m_BuyConfirmationPopup;
	public UILabel					m_BuyConfirmPriceLabel;
	/// <summary>
	/// When true, Play opens the purchase flow instead of starting a match. Set by
	/// CheckForWorldCupTryMatches and cleared after a purchase.
	/// </summary>
	private bool 					m_AskForBuy = false;
	
	public CInAppPopUpScript 		m_InAppPopup;
	
	/// <summary>
	/// Static handle set in OnStart and exposed through Instance. It is null until the page first
	/// starts.
	/// </summary>
	private static CWorldCupFixtureSelectPage 	m_WCFixturePage;
	
	public UIScrollBar ScrollContainer;
	
	#region Properties
	
	public static CWorldCupFixtureSelectPage Instance
	{
		get {return  m_WCFixturePage;}
	}

	#endregion Properties
	
	#region UnityFunctions
	
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE;
	}
	
	protected override void OnStart()
	{
		// Stores the real time since startup, as a string, when the page starts.
		CGameSettings.WorldCupStartTimimg = Time.realtimeSinceStartup.ToString();
		
        base.OnStart();
		m_WCFixturePage = this;
		
		// On PC builds the purchase check is skipped, leaving the Play label and m_AskForBuy as
		// they were.
		if (CDebugSettings.Instance.RunningForPCBuild == true)
		{
		}
		else
		{
			if (CGameFSM.Instance.m_IsWorldCupPurchased == false)
			{
				CheckForWorldCupTryMatches();				
			}
			else
			{
				m_AskForBuy = false;
				m_PlayButtonLabel.text = "Play";
			}
		}
		
		SetUpTopBar();
		// LoadFixtures also sets UserTeamID, OppositionTeamID and GameFSM's fixture and match
		// indices, which PlayMatchClicked relies on.
		LoadFixtures();
		SetMatchCountToFinals();
	}
	
	protected override void OnStop ()
	{
		base.OnStop ();
	}
	
	#endregion UnityFunctions DONE
	
	#region CustomFunctions
	
	#region SupportingFunctions
	
	public void SetUpTopBar()
	{
		if (m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
		}
	}

	#endregion SupportingFunctions DONE
	
	#region FixtureFunctions
	
	private void LoadFixtures()
	{
		if (m_ListStripDetails == null)
		{
			m_ListStripDetails = new List<CWorldCupFixtureStripDetails>();
		}
		
		int i;
		
		// Strips are created only when the list is empty: 49 children, indices 0 to 48, cloned
		// from m_GridObject. A list already filled in the Inspector is used as it is.
		if (m_ListStripDetails.Count <= 0)
		{
			for (i = 0; i < 48+1; i++)
			{
				m_ListStripDetails.Add(NGUITools.AddChild(m_GridFixture.gameObject, m_GridObject).GetComponent<CWorldCupFixtureStripDetails>());
			}
		}
		
		// Lays out the children in the grid before they are filled.
		m_GridFixture.Reposition();
		UpdateFixtureStripDetails();
	}
	
	private void UpdateFixtureStripDetails()
	{
		// Counter numbers strips consecutively across fixtures. If fixture 0 has 42 matches,
		// fixture 1's first match lands on strip 42 and is labelled 43.
		int Counter = 0;
		
		for (int j = 0; j <= CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures.Count; j++)
		{
			// Only the first four fixtures are read.
			if (j == 4)
			{
				break;
			}
			
			for (int l = 0; l < CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[j].m_lstOfTeam.Count; l++)
			{
				DebugUtils.Log("m_Counter = " + Counter, 5, DebugCategory.ALL);
				
				CWorldTourTeam a_team = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[j].m_lstOfTeam[l];
				
				m_ListStripDetails[Counter].SetUpFixtureStripeDetails(a_team);
				m_ListStripDetails[Counter].m_No.text = (Counter + 1).ToString();
				
				Counter++;
			}
		}
		
		DebugUtils.Log("UpdateFixtureStripDetails : CGameFSM.Instance.WorldCup_PlayerTeamID = " + CGameFSM.Instance.WorldCup_PlayerTeamID, 9, DebugCategory.ALL);
		
		// The World Cup team becomes the user team for a match started from this page.
		CGameFSM.Instance.UserTeamID = CGameFSM.Instance.WorldCup_PlayerTeamID;
		
		CWorldTourTeam rTeam = new CWorldTourTeam();
		
		// Strip index ranges map to fixtures: 0-41 to fixture 0, 42-45 to fixture 1, 46-47 to
		// fixture 2, and 48 to fixture 3. The match index counts from each range's start, so strip
		// 44 is fixture 1, match 2.
		int count1 = 42;
		int count2 = 4;
		int count3 = 2;
		
		
		float Value = 0;
		
		int TotalObject = m_ListStripDetails.Count;
		
		for (int i = 0; i < m_ListStripDetails.Count; i++)
		{
			if (i < count1)
			{
				rTeam = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam[i];
				// The indices are overwritten on each strip, so after the break they point at the
				// user's current match. Without a break they keep the last strip's values.
				GameFSM.m_CurrentFixtureIndex = 0;
				GameFSM.m_CurrentMatchIndex = i;
			}
			else if (i >= count1 && i < count1 + count2)
			{
				rTeam = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam[i - 42];
				GameFSM.m_CurrentFixtureIndex = 1;
				GameFSM.m_CurrentMatchIndex = i - count1;
			}
			else if (i >= count1 + count2 && i < count1 + count2 + count3)
			{
				rTeam = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam[i - 46];
				GameFSM.m_CurrentFixtureIndex = 2;
				GameFSM.m_CurrentMatchIndex = i - (count1 + count2);
			}
			else if (i >= count1 + count2 + count3 && i < count1 + count2 + count3 + 1)
			{
				rTeam = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3].m_lstOfTeam[i - 48];
				GameFSM.m_CurrentFixtureIndex = 3;
				GameFSM.m_CurrentMatchIndex = i - (count1 + count2 + count3);
			}
			
			// Among the user's matches, the first with no winner (-1) becomes the current match.
			// Decided ones keep the text from the first pass.
			if ((rTeam.m_team1ID == CGameFSM.Instance.WorldCup_PlayerTeamID) || (rTeam.m_team2ID == CGameFSM.Instance.WorldCup_PlayerTeamID))
			{
				if (rTeam.m_winningTeamID == -1)
				{
					if (rTeam.m_team1ID == CGameFSM.Instance.WorldCup_PlayerTeamID)
					{
						CGameFSM.Instance.OppositionTeamID = rTeam.m_team2ID;
					}
					else
					{
						CGameFSM.Instance.OppositionTeamID = rTeam.m_team1ID;
					}
					
					m_ListStripDetails[i].SetCurrentHighlight(true);
					
					// The scroll target is the strip's fraction of the list; for example, strip 45
					// of 49 gives about 0.918. With no current match it stays 0.
					Value = (float)i / (float)TotalObject;
					Debug.Log("scrollvalue : ............ " + Value);
					// Stopping here leaves later strips with only the text set in the first pass.
					break;
				}
			}
			else
			{
				// For other teams' undecided matches, team 1 is recorded as winner on rTeam, and
				// the strip shows that team.
				if (rTeam.m_winningTeamID == -1)
				{
					rTeam.m_winningTeamID = rTeam.m_team1ID;
					m_ListStripDetails[i].SetResults(rTeam.m_winningTeamID);
				}
				else
				{
					m_ListStripDetails[i].SetResults(rTeam.m_winningTeamID);
				}
			}
		}
		
		StartCoroutine(ScrollUserPosition(Value));
	}

	private IEnumerator ScrollUserPosition(float value)
	{
		// The scroll bar value is set half a second after the strips are filled.
		yield return new WaitForSeconds(0.5f);
		ScrollContainer.value = value;
	}	
	
	#endregion FixtureFunctions DONE

	#region BackendFunctions
	
	#region BackendFunctions
	
	public void PlayMatchClicked()
	{
		// With a buy pending, a missing product list shows a connection popup instead of the buy
		// confirmation.
		if (m_AskForBuy)
		{
			if (Singleton<CInAppManager>.Instance.ProductList_IAP == null)
			{
				ShowProductListNullPopUp();				
			}
			else
			{
				ShowBuyConfirmationPopup(true);
			}
		}
		else
		{
			GameFSM.WorldCUPPlayClicked();
			
			
			//code for posting play match actions
			string stage_name = string .Empty;
			// The stage name comes from matches played. Counts 0 to 5 give group_match_1 to
			// group_match_6, counts 6 to 8 give the later stage names, and any other count leaves
			// it empty.
			if(CGameFSM.Instance.m_UserNoOfMatchecsPlayed<=5)
			{
				stage_name = "group_match_" + (CGameFSM.Instance.m_UserNoOfMatchecsPlayed+1);
			}
			else if(CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 6)
			{
				stage_name = "quater_final";
			}
			else if(CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 7)
			{
				stage_name = "semi_final";
			}
			else if(CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 8)
			{
				stage_name = "final";
			}
			
			// The team pair is posted as userTeamID_oppositionTeamID, for example 3_7.
			Singleton<IXVANIAEventPost>.Instance.PostGameActions("world_cup", 
			                      "start",
			                      stage_name,
			                      CGameFSM.Instance.UserTeamID + "_" + CGameFSM.Instance.OppositionTeamID,
			                      CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel()+"",
			                      0 +"");
			
		}
	}
	
	public void OnRankTableClicked()
	{
		GameFSM.OnWorldCupFixtureRankTableClick();
	}
	
	public void OnMainMenuClicked()
	{
		GameFSM.OnWorldCupFixtureMainMenuClick();
	}
	
	public void OnCancleTournamentClicked()
	{
		GameFSM.OnWorldCupFixtureCancleTournamentClick();
	}
	
	public void OpenProfilePage()
	{
		GameFSM.OpenProfilePageClicked();	
	}

	#endregion BackendFunctions DONE
	
	#region UtilityMethods
	
	private void SetMatchCountToFinals()
	{
		// Matches left before the quarterfinals are 6 minus matches played. For example, 5 played
		// shows 1 MATCH and 2 played shows 4 MATCHES; counts above 8 leave the label unchanged.
		int Count = 6;
		
		Count -= CGameFSM.Instance.m_UserNoOfMatchecsPlayed;
		
		if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed <= 5)
		{
			if (Count <= 1)
			{
				m_LabelMatchCountToQuarterFinals.text = string.Format("{0} MATCH TO\nQUARTERFINALS", Count);
			}
			else
			{
				m_LabelMatchCountToQuarterFinals.text = string.Format("{0} MATCHES TO\nQUARTERFINALS", Count);
			}
		}
		
		if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 6)
		{
			m_LabelMatchCountToQuarterFinals.text = "QUARTER FINALS\nSTAGE";
		}
		
		if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 7)
		{
			m_LabelMatchCountToQuarterFinals.text = "SEMI FINALS\nSTAGE";
		}
		
		if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 8)
		{
			m_LabelMatchCountToQuarterFinals.text = "FINALS STAGE";
		}
	}
	
	#region WorldCupBuyFunctions
	
	private void ShowBuyConfirmationPopup(bool a_flag)
	{
		NGUITools.SetActive(m_BuyConfirmationPopup, a_flag);
	}
	
	public void BuyConfirmClicked()
	{
		// The in-app popup starts waiting before the purchase request is sent. The confirmation
		// popup closes whether or not the manager exists.
		m_InAppPopup.WaitForInAppResponse("12500_1", string.Empty);
		
		if (Singleton<CInAppManager>.Instance != null)
		{
			Singleton<CInAppManager>.Instance.PurchaseNonConsumable("12500_1");
		}
		ShowBuyConfirmationPopup(false);
	}
	
	public void BuyCancelClicked()
	{
		ShowBuyConfirmationPopup(false);
	}
	
	private void CheckForWorldCupTryMatches()
	{
		// Called from OnStart only when the mode is not bought. After exactly two matches, Play
		// becomes a buy button showing the store price, or the fallback text when the product is
		// not listed. Below two matches, play stays free.
		if(CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 2)
		{
			string m_Cost = "INR 318.12";
				
			IAPProduct findProduct = null;
			if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				findProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find((item) => item.productId == "12500_1");
			}
			
			if (findProduct != null)
			{
				m_Cost = findProduct.price;
			}
			
			m_PlayButtonLabel.text = "BUY FOR " + m_Cost;
			m_BuyConfirmPriceLabel.text = m_Cost;
			m_AskForBuy = true;
		}
		else if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed < 2)
		{
			m_PlayButtonLabel.text = "Play for free";
			m_AskForBuy = false;
			
		}
		else if (CGameFSM.Instance.m_IsWorldCupPurchased == true)
		{
			m_PlayButtonLabel.text = "Play";
			m_AskForBuy = false;
		}
	}
	
	public void OnWorldCupPurchased(object[] a_arrObj)
	{
		// Expects [0] the product ID and [1] a bool success flag. On failure, [2] holds the error.
		string a_ProductId = a_arrObj[0].ToString();
		bool   a_DidSucceed = (bool)a_arrObj[1];
		string a_Error = string.Empty;
		
		DebugUtils.Log(string.Format("============>OnItemPurchased : a_ProductId = {0} : a_DidSucceed = {1} : a_Error = {2}", a_ProductId, a_DidSucceed, a_Error));
		
		// Only a successful purchase of this product unlocks the mode. Payment events go to two
		// event-post singletons, and only when the product is in the store list.
		if(a_DidSucceed == true)
		{
			if(a_ProductId == "12500_1")
			{
				UnlockWorldCupMode();
				m_InAppPopup.InAppResponsePositive("WorldCup Mode");
				
				IAPProduct findProduct = null;
				if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
				{
					findProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find((item) => item.productId == a_ProductId);
				}
				
				if (findProduct != null)
				{
					//Retrieving the locale-specific gross cost, buying price
					Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", 
					                      "1", 
					                      findProduct.price, 
					                      findProduct.currencyCode,"worldcup");
					
					
					Singleton<CKochavaEventPost>.Instance.PostPaymentInfo(
						"WorldCup_Mode",
						"1",
						findProduct.priceForAnalytics,
						findProduct.currencyCode, 
						"worldcup");
				}
			}
		}
		else
		{
			// A failure with no error object shows nothing.
			if (a_arrObj[2] != null)
			{
				a_Error = a_arrObj[2].ToString();
				m_InAppPopup.ErrorInAppResponse(a_Error);
			}
		}
	}
	
	private void UnlockWorldCupMode()
	{
		CGameFSM.Instance.m_IsWorldCupPurchased = true;
	}
	
	/// <summary>
	/// After the success popup is dismissed, Play starts matches directly again.
	/// </summary>
	public void OnSuccessfulPurchsePopUpOkClicked()
	{
		m_PlayButtonLabel.text = "Play";
		m_AskForBuy = false;
	}
	#endregion WorldCupBuyFunctions
	
	#region CustomMessageBox
	private void ShowProductListNullPopUp()
	{
		// AddPage takes a callback that receives the created popup page; ProductListNullPopup
		// fills it in.
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ProductListNullPopup);
	}
	
	
	private void ProductListNullPopup(CUIPage a_page)
	{
		string aMessage = "Could not fetch product detail. Please try again later.";
		string aCaption = "CONNECTION LOST";
		
		CGenericPopupPage overlay = a_page as CGenericPopupPage;
		
		overlay.ShowPopUp(aMessage, CGenericPopupPage.eMessageType.Info, aCaption, CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
		// Only the confirm button stays visible.
		overlay.m_CancleButton.SetActive(false);
	}
	
	private void ShowNetworkLostPopup(CUIPage aPage)
	{
		// Fills a generic popup page as an error about the lost internet connection.
		CGenericPopupPage obj = aPage as CGenericPopupPage;
		
		obj.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
	}
	#endregion CustomMessageBox
	#endregion UtilityFunctions
	
	#endregion BackendFunctions

	#endregion CustomFunctions
}
