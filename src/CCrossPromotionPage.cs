/*
 * Hides both cross-promotion buttons when the page starts and toggles a popup: one handler opens
 * it, the close handler hides it, and the download handler opens a fixed web page.
 */
using UnityEngine;

public class CCrossPromotionPage : CUIPage 
{
    public GameObject m_BottonCrossPromotionButton;
    public GameObject m_TopCrossPromotionButton;
    public GameObject m_CrossPromotionPopup;

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.CROSS_PROMOTION_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Both buttons start hidden, and nothing on this page shows them again.
        m_TopCrossPromotionButton.SetActive(false);
        m_BottonCrossPromotionButton.SetActive(false);
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    public void CrossPromotionButtonClicked()
    {
        m_CrossPromotionPopup.SetActive(true);
    }

    public void DownloadNowButtonClicked()
    {
        Application.OpenURL("http://links.example/download");
    }

    public void CrossButtonClicked()
    {
        m_CrossPromotionPopup.SetActive(false);
    }
}
