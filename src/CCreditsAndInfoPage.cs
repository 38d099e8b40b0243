/*
 * Runs a four-tab info screen. Each tab handler shows its own panel and hides the other three, and
 * it hides its own deactive overlay while showing the other three overlays. It also turns off its
 * own button's collider so the open tab cannot be clicked again, and plays the button sound.
 * OnStart opens About, and the link handlers either pass a label's text to the game FSM or open a
 * fixed web page with Application.OpenURL.
 */
using UnityEngine;

public class CCreditsAndInfoPage : CUIPage
{
    //Panels
    public GameObject m_PanelAbout;
    public GameObject m_PanelLegal;
    public GameObject m_PanelFeedback;
    public GameObject m_PanelCredits;

    //Panel Selection Buttons
    public GameObject m_AboutButton;
    public GameObject m_LegalButton;
    public GameObject m_FeedbackButton;
    public GameObject m_CreditsButton;

    /// <summary>
    /// Overlays shown on the tabs that are not selected; the selected tab's overlay is hidden.
    /// </summary>
    public GameObject m_AboutButtonDeactive;
    public GameObject m_LegalButtonDeactive;
    public GameObject m_FeedbackButtonDeactive;
    public GameObject m_CreditsButtonDeactive;


    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.CREDITS_INFO_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();
        // About is the default tab whenever the page starts, and opening it also plays the button
        // sound.
        OnAboutClicked();
    }

    public void OnBackButtonPressed()
    {
        CGameFSM.Instance.OnCreditsInfoPageBackClicked();
    }

    public void OnAboutClicked()
    {
        m_PanelAbout.SetActive(true);
        m_PanelLegal.SetActive(false);
        m_PanelFeedback.SetActive(false);
        m_PanelCredits.SetActive(false);
        
        m_AboutButtonDeactive.SetActive(false);
        m_LegalButtonDeactive.SetActive(true);
        m_FeedbackButtonDeactive.SetActive(true);
        m_CreditsButtonDeactive.SetActive(true);

        // Re-enables the other three colliders so that whichever tab was open before can be
        // clicked again.
        m_AboutButton.GetComponent<Collider>().enabled = false;
        m_LegalButton.GetComponent<Collider>().enabled = true;
        m_FeedbackButton.GetComponent<Collider>().enabled = true;
        m_CreditsButton.GetComponent<Collider>().enabled = true;
		CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.old_button_over_effect);
    }

    public void OnLegalClicked()
    {
        // Same pattern as OnAboutClicked with Legal open. Each handler sets all four panels,
        // overlays and colliders, so no state from the previous tab carries over.
        m_PanelAbout.SetActive(false);
        m_PanelLegal.SetActive(true);
        m_PanelFeedback.SetActive(false);
        m_PanelCredits.SetActive(false);

        m_AboutButtonDeactive.SetActive(true);
        m_LegalButtonDeactive.SetActive(false);
        m_FeedbackButtonDeactive.SetActive(true);
        m_CreditsButtonDeactive.SetActive(true);

        m_AboutButton.GetComponent<Collider>().enabled = true;
        m_LegalButton.GetComponent<Collider>().enabled = false;
        m_FeedbackButton.GetComponent<Collider>().enabled = true;
        m_CreditsButton.GetComponent<Collider>().enabled = true;

		CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.old_button_over_effect);
    }

    public void OnFeedbackClicked()
    {
        m_PanelAbout.SetActive(false);
        m_PanelLegal.SetActive(false);
        m_PanelFeedback.SetActive(true);
        m_PanelCredits.SetActive(false);

        m_AboutButtonDeactive.SetActive(true);
        m_LegalButtonDeactive.SetActive(true);
        m_FeedbackButtonDeactive.SetActive(false);
        m_CreditsButtonDeactive.SetActive(true);

        m_AboutButton.GetComponent<Collider>().enabled = true;
        m_LegalButton.GetComponent<Collider>().enabled = true;
        m_FeedbackButton.GetComponent<Collider>().enabled = false;
        m_CreditsButton.GetComponent<Collider>().enabled = true;

		CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.old_button_over_effect);
    }

    public void OnCreditsClicked()
    {
        m_PanelAbout.SetActive(false);
        m_PanelLegal.SetActive(false);
        m_PanelFeedback.SetActive(false);
        m_PanelCredits.SetActive(true);

        m_AboutButtonDeactive.SetActive(true);
        m_LegalButtonDeactive.SetActive(true);
        m_FeedbackButtonDeactive.SetActive(true);
        m_CreditsButtonDeactive.SetActive(false);

        m_AboutButton.GetComponent<Collider>().enabled = true;
        m_LegalButton.GetComponent<Collider>().enabled = true;
        m_FeedbackButton.GetComponent<Collider>().enabled = true;
        m_CreditsButton.GetComponent<Collider>().enabled = false;
		CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.old_button_over_effect);
    }

    public void OnServicedeskLinkClicked(UILabel a_LinkDetails)
    {
        // Passes the label's displayed text to the FSM's service-link handler instead of opening a
        // fixed page.
        CGameFSM.Instance.OnCreditsInfoServiceLinkClicked(a_LinkDetails.text);
    }

    public void OpenCyteraTermsOfUse()
    {
        // Opens a fixed page in the system browser; this and the other OpenURL handlers do not go
        // through the FSM.
        Application.OpenURL("http://www.terms.example/english/");
    }

    public void OnLinkClicked(UILabel a_LinkDetails)
    {
        // The target comes from the clicked label's text, so changing that text changes what the
        // FSM receives.
        CGameFSM.Instance.OnCreditsInfoLinkClicked(a_LinkDetails.text);
    }

    public void OnFaceBookLinkClicked()
    {
        Application.OpenURL("http://links.example/social");
    }

    public void OnGTOULinkClicked()
    {
        Application.OpenURL("http://terms.example/english/");
    }

    public void OnPrivacyPolicyLinkClicked()
    {
        Application.OpenURL("http://www.studio.example/privacy-policy.html");
    }

    public void OnIndiaAddendumtoPrivacyPolicyLinkClicked()
    {
        Application.OpenURL("http://www.studio.example/addendum-to-global-privacy-policy.html");
    }

    public void OnIndiaSupplementaryTermsLinkClicked()
    {
        Application.OpenURL("http://www.studio.example/supplemental-gtou.html");
    }
}
