/*
 * Game state that adds YOU_LOST_YOU_WIN_INGAME_PAGE on enter, with no load callback, and removes
 * it on exit.
 */
#region NameSpaces
using UnityEngine;
#endregion

public class CYouLostYouWinPageState : CGameState
{
    #region Constructor_Destructor

    public CYouLostYouWinPageState() { }

    #endregion

    #region CGameStateOverRide

    /// <summary>
    /// This only calls the base, so m_stateEvent is left as CGameState.Initialize leaves it.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    #endregion

    #region UI

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.YOU_LOST_YOU_WIN_INGAME_PAGE, null);
    }

    void destroyUI() 
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.YOU_LOST_YOU_WIN_INGAME_PAGE);
    }


    #endregion
}
