/*
 * Shows an end-of-over summary card. SetValues fills the labels for the finished over and the
 * incoming bowler, and it stores a close callback. The close button either runs that callback or,
 * when none was given, moves the game to the batting control state.
 */
using UnityEngine;

public class COverCompleteIndicator : CUIPage
{
	#region Property Fields
	
	public UILabel m_OverNumber;
	public UILabel m_OldBowlerName;
	public UILabel m_OldBowlerType;
	public UILabel m_TotalRunsInThisOver;
	public UILabel m_RunsThisOver;
	public UILabel m_NoBallsThisOver;
	public UILabel m_WideBallsThisOver;
	public UILabel m_ByesThisOver;
	public UILabel m_NewBowlerName;
	public UILabel m_NewBowlerType;
	
	private System.Action CloseCallBack;


    #endregion

    public override void Initialize()
    {
        base.Initialize();
        this.m_PageId = EUIPageId.OVER_COMPLETE_INDICATOR;
    }

    #region BUTTON CALLBACKS

    public void OnCloseButtonClicked()
    {
        // With a null callback the game falls back to the batting control state. The button sound
        // plays in both cases.
        if(CloseCallBack != null)
        {
            CloseCallBack();
        }
        else
        {
            CGameFSM.Instance.InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);
        }

        CGameFSM.Instance.PlayIngameEventSounds(SoundType.old_button_over_effect);
    }

    #endregion

    internal void SetValues(System.Action OnCloseClicked, int OverNumber, string OldBowlerName, string OldBowlerType, int RunsThisOver, int WicketsThisOver, int NoBallsThisOver, int WideBallsThisOver, string NewBowlerName, string NewBowlerType, int TotalRunsInThisOver, int ByesThisOver)
	{
		CloseCallBack = OnCloseClicked;
		
		// The over-number label is cleared rather than filled from OverNumber.
		m_OverNumber.text = string.Empty;
		m_OldBowlerName.text = OldBowlerName;
		m_OldBowlerType.text = OldBowlerType;
		m_TotalRunsInThisOver.text = TotalRunsInThisOver.ToString();
		m_RunsThisOver.text = RunsThisOver.ToString();
		m_NoBallsThisOver.text = NoBallsThisOver.ToString();
		m_WideBallsThisOver.text = WideBallsThisOver.ToString();
		m_ByesThisOver.text = ByesThisOver.ToString();
		m_NewBowlerName.text = NewBowlerName;
		m_NewBowlerType.text = NewBowlerType;
	}
}
