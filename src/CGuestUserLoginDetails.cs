/*
 * Shows the guest login id and password saved in PlayerPrefs, hides the info text when opened in
 * the profile state, and hands both OK and close back to CGameFSM.
 */
using UnityEngine;

public class CGuestUserLoginDetails : CUIPage 
{
	public UILabel m_GuestUserName;
	public UILabel m_GuestUserPassword;
	public GameObject m_InfoText;

	public override void Initialize ()
	{
		base.Initialize ();
		m_PageId = CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS;
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();

		m_GuestUserName.text = PlayerPrefs.GetString("loginId");
		m_GuestUserPassword.text = PlayerPrefs.GetString("loginPassword");

		if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
		{
			m_InfoText.SetActive(false);
		}
	}
	
	public void OnOkCrossClicked()
	{
		CGameFSM.Instance.OnGuestLoginOKOrCrossClick();
	}
}
