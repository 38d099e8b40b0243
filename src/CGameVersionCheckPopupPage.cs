/*
 * Version-check popup. ShowPopUp shows the error layout with the given heading and message. OK
 * opens the store URL from VersionData and then quits the game; Cancel only quits.
 */
using UnityEngine;

public class CGameVersionCheckPopupPage : CUIPage
{
    public UILabel m_PopUpHeading;

    public UILabel m_PopUpErrorInfoMessage;

    public GameObject m_Info;
    public GameObject m_Error;

    public GameObject m_signsBg;
    public GameObject m_OkButton;
    public GameObject m_CancleButton;

    public override void Initialize()
    {
        base.Initialize();

        m_PageId = CUIPage.EUIPageId.GAME_VERSION_CHECK_POPUP;
    }

    /// <summary>
    /// The heading defaults to "HEADING" when none is passed; the info layout is always hidden and
    /// the error layout shown.
    /// </summary>
    public void ShowPopUp(string a_PopUpMessage, string a_PopUpHeading = "HEADING")
    {
        m_PopUpHeading.text = a_PopUpHeading;

        NGUITools.SetActiveSelf(m_Info, false);
        NGUITools.SetActiveSelf(m_Error, true);
        NGUITools.SetActiveSelf(m_signsBg, true);
        NGUITools.SetActiveSelf(m_OkButton, true);
        NGUITools.SetActiveSelf(m_CancleButton, true);

        m_PopUpErrorInfoMessage.text = a_PopUpMessage;
        NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject, true);
    }

    public void OnCancleClicked()
    {
        CGameFSM.Instance.OnGameQuit();
    }

    public void OnOkClicked()
    {
        string url = VersionData.Instance.GameStoreURL;
        Application.OpenURL(url);

        CGameFSM.Instance.OnGameQuit();
    }
}
