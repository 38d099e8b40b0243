/*
 * Entry page that offers sign-in, registration or guest play; each button sets the state machine's
 * guest flag before handing control to it, and the guest path makes up the account fields and
 * submits them through the same account-creation call that the registration form uses.
 */
using UnityEngine;

public class CCrossPromotionLoginPage : CUIPage
{
    //----------------------------------------------------
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.CROSS_PROMOTION_LOGIN_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    public void OnLoginButtonClicked()
    {
        CGameFSM.Instance.IsGuest = false;
        GameFSM.TransitionTo(CGameState.StateEvents.LOGIN_STATE, false);
    }

    public void OnRegisterButtonClicked()
    {
        CGameFSM.Instance.IsGuest = false;
        GameFSM.TransitionTo(CGameState.StateEvents.CREATE_ACCOUNT_STATE, false);
    }

    public void OnContinueAsGuestButtonClicked()
    {
		Debug.Log("OnContinueAsGuestButtonClicked");
        CGameFSM.Instance.IsGuest = true;
        PlayerPrefs.SetInt("IsGuest", 1);
        // Converts the UTC file time (100-nanosecond ticks) to milliseconds and keeps the last
        // nine digits. For example, 13,000,123,456,789 ms becomes "g123456789". Two presses within
        // the same millisecond give the same name.
        var generatedUserName = "g" + System.DateTime.UtcNow.ToFileTimeUtc() / 10000 % 1000000000;
        var generatedEmail = generatedUserName + "@guest.com";
        // Unity's integer Random.Range excludes the upper bound, so the suffix runs from 100 to
        // 998.
        var newUserName = "guest" + Random.Range(100, 999);
        GameFSM.OnCreateAccountOkClicked(generatedUserName, generatedEmail, newUserName, newUserName);
    }

    public void OnHomeBackButtonClicked()
    {
        GameFSM.OnCrossPromotionLoginBackClicked();
    }
}
