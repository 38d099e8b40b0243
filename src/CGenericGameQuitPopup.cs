/// <summary>
/// Generic popup registered under the quit popup page ID.
/// </summary>
public class CGenericGameQuitPopup : CGenericPopupPage 
{
    public override void Initialize()
    {
        base.Initialize();

		m_PageId = CUIPage.EUIPageId.GENERIC_GAME_QUIT_POPUP;
    }
}
