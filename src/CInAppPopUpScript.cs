/*
 * Drives one modal purchase-status popup: a pending message, a failure message with an error mark,
 * or a success message with a check mark. Each of these three methods stores this component in the
 * static instance. OkClicked then acts on whichever outcome was recorded last and the game state
 * current at that moment, and hides the popup.
 */
using System;
using UnityEngine;
public class CInAppPopUpScript : MonoBehaviour
{
	/// <summary>
	/// Null until WaitForInAppResponse, ErrorInAppResponse or InAppResponsePositive runs on some
	/// instance.
	/// </summary>
	public static CInAppPopUpScript m_Instance;
	public UILabel Message;
	public GameObject OkayButton;
	/// <summary>
	/// Set by the failure and success methods and read only in OkClicked. WaitForInAppResponse
	/// leaves it unchanged.
	/// </summary>
	private bool m_PurchaseSuccess;
	public GameObject MainHolder;
	public GameObject m_SuccessMark;
	public GameObject m_ErrorMark;
	public static CInAppPopUpScript Instance
	{
		get
		{
			return CInAppPopUpScript.m_Instance;
		}
	}
	/// <summary>
	/// Hides the OK button, so the pending message cannot be dismissed until a result method shows
	/// the button again.
	/// </summary>
	public void WaitForInAppResponse(string id = "", string a_GoldIconName = "")
	{
		DebugUtils.Log("WaitForInAppResponse MSG FOR ON GOING INAPP DISPLAYED !!!!");
		CInAppPopUpScript.m_Instance = this;
		this.Message.text = "IN APP PURCHASE ONGOING...";
		this.MainHolder.SetActive(true);
		this.OkayButton.SetActive(false);
		NGUITools.SetActive(this.m_SuccessMark, false);
		NGUITools.SetActive(this.m_ErrorMark, false);
	}
	public void ChangeMessage(string aMessage)
	{
		this.Message.text = aMessage;
	}
	public void ErrorInAppResponse(string aID)
	{
		CInAppPopUpScript.m_Instance = this;
		this.m_PurchaseSuccess = false;
		DebugUtils.Log("111 INAPP PURCHASE FAILED REASON : " + aID);
		// The reason is shortened at its first "(". For example, "Payment canceled (code 7)"
		// becomes "Payment cancelled " before it is shown.
		aID = aID.Replace("canceled", "cancelled");
		DebugUtils.Log("222 INAPP PURCHASE FAILED REASON : " + aID);
		if (aID.IndexOf("(") > -1)
		{
			aID = aID.Substring(0, aID.IndexOf("("));
		}
		DebugUtils.Log("333 INAPP PURCHASE FAILED REASON : " + aID);
		this.Message.text = "In app purchase failed. Regret the inconvenience.\n" + aID;
		this.MainHolder.SetActive(true);
		this.OkayButton.SetActive(true);
		NGUITools.SetActive(this.m_SuccessMark, false);
		NGUITools.SetActive(this.m_ErrorMark, true);
	}
	public void InAppResponsePositive(string item)
	{
		CInAppPopUpScript.m_Instance = this;
		this.m_PurchaseSuccess = true;
		DebugUtils.Log("PURCHASE SUCCESS");
		this.Message.text = "Congratulations! You have successfully purchased " + item + ".";
		this.MainHolder.SetActive(true);
		this.OkayButton.SetActive(true);
		NGUITools.SetActive(this.m_SuccessMark, true);
		NGUITools.SetActive(this.m_ErrorMark, false);
	}
	public void OkClicked()
	{
		// After a success, each following check reads the game state anew, so one click can notify
		// the store, the fixture page, the try-and-buy page or the settings flow, depending on the
		// state at that moment.
		if (this.m_PurchaseSuccess)
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
			if (CStorePage_new.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
			{
				CStorePage_new.Instance.ShowCardPackFromInAppPurchase();
				DebugUtils.Log("===============INAPP OK============ STORE");
			}
			if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE)
			{
				CWorldCupFixtureSelectPage cWorldCupFixtureSelectPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE) as CWorldCupFixtureSelectPage;
				if (cWorldCupFixtureSelectPage != null)
				{
					cWorldCupFixtureSelectPage.OnSuccessfulPurchsePopUpOkClicked();
				}
				DebugUtils.Log("===============INAPP OK============ WOLDCUP FIXTURE");
			}
			if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_TRY_AND_BUY_STATE)
			{
				CWorldCupTryAndBuyPage cWorldCupTryAndBuyPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE) as CWorldCupTryAndBuyPage;
				if (cWorldCupTryAndBuyPage != null)
				{
					cWorldCupTryAndBuyPage.OnSuccessfulPurchsePopUpOkClicked();
				}
				DebugUtils.Log("===============INAPP OK============ TRY N BUY");
			}
			if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.SETTINGS_STATE)
			{
				// In the settings state, the purchase-flow page is removed rather than notified.
				CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
				DebugUtils.Log("===============INAPP OK============ TRY N BUY");
			}
		}
		else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
		{
			DebugUtils.Log("===============INAPP OK============ FAILED");
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
		}
		this.MainHolder.SetActive(false);
	}
	public void DeactiveMainHolder()
	{
		this.MainHolder.SetActive(false);
	}
}
