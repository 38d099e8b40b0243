/// <summary>
/// Displays asset bundle download progress from static fields shared across instances. Update shows
/// the percentage label once any bundle has downloaded. While essential bundle info exists and the
/// static m_Percentage is below 1, Update sets m_Percentage to the current essential index divided
/// by the bundle count plus 0.3 and copies it to this page's bar and the scene loader's bar. It
/// rounds the label up to a multiple of 5, so 62 shows as 65% and 65 stays 65%. Because
/// m_Percentage is static, updates stop once it reaches 1.
/// </summary>
public class CAssetBundleDownloadedPopupPage : CUIPage
{
    public UIProgressBar m_DownloadProgressBar;
    public UILabel m_DownloadLable;
    public static float m_DownloadPercentage;
    public static float m_Percentage;
    public static string m_Action = "Checking";

    public static int m_TotalAssetBundleCount;
    public static int m_DownloadedAssetBundleCount;
    public static int m_TotalEssAssetBundleCount;
    public static int m_DownloadedEssAssetBundleCount;

    float provalue = 0f;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP;
        if (DebugUtils.Enable) DebugUtils.Log("CAssetBundleDownloadedPopupPage");
    }

    void Update()
    {
        if(m_DownloadedAssetBundleCount <= 0)
        {
        }
        else
        {
            m_DownloadLable.gameObject.SetActive(true);
        }



        if (VersionData.Instance.EssAssestBundlesInfo != null)
        {
            provalue = 1f;
            if (m_Percentage < provalue)
            {
                m_Percentage = (float)VersionData.CurrentEssAssetBundleIndex / VersionData.Instance.EssAssestBundlesInfo.Count + 0.3f;
                m_DownloadProgressBar.value = m_Percentage;
                CSceneLoadingHandler.Instance.progressBar.value = m_Percentage;
                int m_PercentagePortion = (int)(m_DownloadProgressBar.value * 100);
                if (m_PercentagePortion % 5 == 0)
                {

                }
                else
                {
                    m_PercentagePortion += 5 - m_PercentagePortion % 5;
                }
                m_DownloadLable.text = m_PercentagePortion + "%";
            }
        }



    }

    

    protected override void OnGameUpdate(float a_fDeltaTime) {
        base.OnGameUpdate(a_fDeltaTime);
    }

    protected override void OnStop() {
        base.OnStop();
    }

}
