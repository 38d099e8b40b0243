/*
 * Rate-the-app popup. Every button removes the popup and calls GameFSM.ResultClickSkipCallback.
 * The rate and don't-ask buttons also set the PlayerRatedTheApp preference to 1.
 */
using UnityEngine;

public class CRateMyAppPopupPage : CUIPage {

	// Use this for initialization
	protected override void OnStart() {
        base.OnStart();
    }
	
	protected override void OnStop() {
        base.OnStop();
	}
	
    public void DontAskAgainButtonClicked()
    {
        PlayerPrefs.SetInt("PlayerRatedTheApp", 1);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RATE_MY_APP_POPUP);
        GameFSM.ResultClickSkipCallback();
    }
    
    public void NotNowButtonClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RATE_MY_APP_POPUP);
        GameFSM.ResultClickSkipCallback();
    }
    
    /// <summary>
    /// The FSM callback runs first here, before the preference is saved, the popup is removed and
    /// the link is opened.
    /// </summary>
    public void RateButtonClicked()
    {
        GameFSM.ResultClickSkipCallback();
        PlayerPrefs.SetInt("PlayerRatedTheApp", 1);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RATE_MY_APP_POPUP);
		Application.OpenURL ("http://goo.gl/CsDN5s");
    }
}
