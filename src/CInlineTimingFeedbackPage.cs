/*
 * Shows a short feedback overlay after a shot: timing on the right board, shot selection on the
 * left and lucky or unlucky in the middle, all read from static CGameSettings values. OnStart
 * fills the boards through ShowInlineTimingFeedBack and then fades them in with the tween. The
 * tween's finish event calls HoldAndReverse, which waits m_HoldTime and plays the tween backwards,
 * and the end of that reverse removes the page through CUIManager. ShowInlineTimingFeedBack can
 * write Missed back into CGameSettings.TimingFeedback, so the FTUE check that follows it in
 * OnStart sees the corrected value.
 */
using UnityEngine;
using System;

/// <summary>
/// C inline timing feedback page.
/// </summary>
public class CInlineTimingFeedbackPage : CUIPage 
{
	#region Variables

	public UI2DSprite m_RightBoardCorner_Right;
	
	public UI2DSprite m_LeftBoardCorner_Left;
	
    public UILabel m_MiddleBoardText;
	public UILabel m_RightBoardText;
    public UILabel m_LeftBoardText;
	
	Color m_DarkGreen_Color;
	Color m_LightGreen_Color;
	Color m_Yellow_Color;
	Color m_Orange_Color;
	Color m_Red_Color;
	Color m_Grey_Color;
	Color m_Default_Color;
    Color m_RedUnlucky_Color;
    Color m_GreenLucky_Color;
    public GameObject m_BoardMiddle;	
	
	public GameObject m_BoardRight;
	
	public GameObject m_BoardLeft;
	
	/// <summary>
	/// Fades the boards in and back out; its onFinished event drives the hold, reverse and remove
	/// sequence.
	/// </summary>
	public TweenAlpha m_TweenPos;
	
	/// <summary>
	/// Seconds the fully shown boards stay up before the fade back starts.
	/// </summary>
	float m_HoldTime = 2.0f;
	
	#endregion
	
	#region Inherited Functions
	
	public override void Initialize()
	{
		base.Initialize();
		
		m_PageId = EUIPageId.INLINE_TIMING_FEEDBACK_PAGE;		
		
		// Turns 0 to 255 channel values into Unity's 0 to 1 Color range; for example, 44 / 255
		// gives about 0.173.
		float theDivisor = 255.0f;
		m_DarkGreen_Color = 	new Color( 44.0f/theDivisor, 91.0f/theDivisor, 41.0f/theDivisor, 1.0f );
		
		m_LightGreen_Color = 	new Color( 101.0f/theDivisor, 155.0f/theDivisor,16.0f/theDivisor, 1.0f );
		
		m_Yellow_Color = 		new Color( 177.0f/theDivisor,145.0f/theDivisor, 19.0f/theDivisor, 1.0f );
		
		m_Orange_Color = 		new Color( 196.0f/theDivisor,98.0f/theDivisor, 26.0f/theDivisor, 1.0f );
		
		m_Red_Color = 			new Color( 148.0f/theDivisor,32.0f/theDivisor, 32.0f/theDivisor, 1.0f );
		
		m_Grey_Color = 			new Color( 85.0f/theDivisor,86.0f/theDivisor, 85.0f/theDivisor, 1.0f );
		
		m_Default_Color = 		new Color( 1.0f, 1.0f, 1.0f, 1.0f );

        m_RedUnlucky_Color = new Color(162.0f / theDivisor, 34.0f / theDivisor, 34.0f / theDivisor, 1.0f);

        m_GreenLucky_Color = new Color(37.0f / theDivisor, 140.0f / theDivisor, 32.0f / theDivisor, 1.0f);
		
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// Boards are filled before the fade starts, and this call may rewrite
		// CGameSettings.TimingFeedback, which the FTUE check below reads.
		ShowInlineTimingFeedBack();
		
		// The third argument makes the delegate one-shot in NGUI, so it is removed after the
		// forward fade. When the reverse fade later finishes, HoldAndReverse does not fire again
		// and restart the cycle; only AnimationComplete, added in PlayReverse, runs.
		EventDelegate.Add( m_TweenPos.onFinished, HoldAndReverse, true);

		m_TweenPos.PlayForward();
		
        DebugUtils.Log(CGameSettings.TimingFeedback, 6, DebugCategory.USER5);

		// The FTUE timing card is requested only for a result that is not Missed, and only while
		// its shown flag is still false.
		if( CGameSettings.TimingFeedback != CGameSettings.ETimingFeedback.Missed && MBSingleton<FTUECardManager>.Instance.m_FTUE_Batsman_Timing_Shown == false)
		{  
            MBSingleton<FTUECardManager>.Instance.FTUEBatsmanTiming();

            DebugUtils.Log("Show timing Popup", 3, DebugCategory.USER5);
		}
        else
        {
            DebugUtils.Log("Seems to be missed", 3, DebugCategory.USER5);
        }
	}
	
	protected override void OnStop()
	{
		base.OnStop();

		// Hiding every board on stop means the next showing starts hidden, and only the boards
		// that ShowInlineTimingFeedBack enables appear.
		m_BoardMiddle.SetActive(false);
		
		m_BoardRight.SetActive(false);
		
		m_BoardLeft.SetActive(false);
	}
	
	#endregion
	
	#region Custom Methods
	
	//use this function to update the the UI
	public void ShowInlineTimingFeedBack()
	{
        // On the catch-after-probability path, SetLuckyUnluckyFeedback runs before the
        // LuckyFeedback switch below reads CGameSettings.LuckyFeedback.
        if (CGameModuleHandler.Instance.FieldingModuleHandler.FieldingAIData != null)
        {
            if (CGameModuleHandler.Instance.FieldingModuleHandler.FieldingAIData.IsGonnaCatchAfterProbability)
            {
                switch (CGameSettings.InlineFeedback)
                {
                    case CGameSettings.EInlineFeedback.Perfect_Shot_Selection:

                    case CGameSettings.EInlineFeedback.Good_Shot_Selection:

                    case CGameSettings.EInlineFeedback.Fair_Shot_Selection:

                        break;
                }

                CGameFSM.Instance.SetLuckyUnluckyFeedback();
            }			
        }

        // A missed probability and an unset value both become Missed in the shared CGameSettings,
        // so every later reader sees Missed too.
        if (CGameSettings.m_eMissedProbability == true)
        {
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;
        }

        if (CGameSettings.TimingFeedback == CGameSettings.ETimingFeedback.None)
        {
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;
        }
		
		switch( CGameSettings.TimingFeedback )
		{
		case CGameSettings.ETimingFeedback.Missed:
		
			
			break;
		
		case CGameSettings.ETimingFeedback.None:
		
		case CGameSettings.ETimingFeedback.Too_Early:
				
		case CGameSettings.ETimingFeedback.Too_Late:
			
			
			break;
		
		case CGameSettings.ETimingFeedback.Early:
			
		case CGameSettings.ETimingFeedback.Late:
			
			
			break;
		
		case CGameSettings.ETimingFeedback.Well_Timed_XEarlyQ:
			
		case CGameSettings.ETimingFeedback.Well_Timed_XLateQ:
			
			
			break;
		
		case CGameSettings.ETimingFeedback.Perfectly_Timed:
		
            break;
		}
		
		switch( CGameSettings.InlineFeedback )
		{
		case CGameSettings.EInlineFeedback.Bad_Shot_Selection:
			
			break;
		
		case CGameSettings.EInlineFeedback.Poor_Shot_Selection:
			
			break;
		
		case CGameSettings.EInlineFeedback.Fair_Shot_Selection:
			
			break;
		
		case CGameSettings.EInlineFeedback.Good_Shot_Selection:
			
			break;
		
		case CGameSettings.EInlineFeedback.Perfect_Shot_Selection:
			
			break;
		
		
		}		
		
		
		
		
		// Middle board visibility follows LuckyFeedback here, but the InlineFeedback check further
		// down can still hide it.
		switch( CGameSettings.LuckyFeedback )
		{
		case CGameSettings.EIsLuckyFeedback.Lucky:
					
			m_BoardMiddle.SetActive(true);
			break;
		
		case CGameSettings.EIsLuckyFeedback.Unlucky:
			
			m_BoardMiddle.SetActive(true);
			break;
		
		case CGameSettings.EIsLuckyFeedback.None:
			
			m_BoardMiddle.SetActive(false);
			break;
		
		}
		
		
		string theTextForTiming;
		
		// The enum name is formatted for display; for example, Well_Timed_XEarlyQ becomes "Well
		// Timed (Early)" and then "WELL TIMED (EARLY)".
		theTextForTiming = StringFilter(CGameSettings.TimingFeedback.ToString()).ToUpper();

        // A miss, or a ball that cannot be hit, shows "---" unless the shot selection is Perfect.
        // For example, Missed with Good_Shot_Selection shows "---", while Missed with
        // Perfect_Shot_Selection shows "MISSED". A hittable ball with an edge hit also shows
        // "---".
        if (CGameSettings.TimingFeedback == CGameSettings.ETimingFeedback.Missed || !CGameSettings.BallCanBeHit)
        {
            if (CGameSettings.InlineFeedback != CGameSettings.EInlineFeedback.Perfect_Shot_Selection)
            {
                theTextForTiming = "---";
            }
        }
        else
        {
            if (CGameSettings.m_bEdgeHitProbability == true)
            {
                theTextForTiming = "---";
            }
        }

		m_RightBoardText.text = theTextForTiming;
		
		m_LeftBoardText.text = StringFilter( CGameSettings.InlineFeedback.ToString() ).ToUpper();
		
		m_MiddleBoardText.text = StringFilter( CGameSettings.LuckyFeedback.ToString() ).ToUpper();
		
		m_BoardLeft.SetActive( true );
		
		m_BoardRight.SetActive( true );
		
		// An InlineFeedback of None overrides the activations above and hides all three boards.
		if( CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.None )
		{
			
			m_BoardLeft.SetActive( false );
		
			m_BoardRight.SetActive( false );
			
			m_BoardMiddle.SetActive( false );
		}
		
		if( CGameSettings.LuckyFeedback == CGameSettings.EIsLuckyFeedback.None )
		{
			
			m_BoardMiddle.SetActive( false );
		}
	}
	
	/// <summary>
	/// Replaces every underscore with a space, every capital X with "(" and every capital Q with
	/// ")", wherever they appear in the string.
	/// </summary>
	private string StringFilter( string a_Str )
	{
		a_Str = a_Str.Replace("_", " ");
		
		a_Str = a_Str.Replace("X", "(");
		
		a_Str = a_Str.Replace("Q", ")");
		
		return a_Str;
	}
	
	public void HoldAndReverse()
	{
		// Invoke finds PlayReverse by its name after m_HoldTime seconds, so renaming that method
		// breaks the call without a compile error.
		Invoke("PlayReverse", m_HoldTime);
	}
	
	private void PlayReverse()
	{
		m_TweenPos.PlayReverse();
		
		// Added as a one-shot after the reverse starts, so the next finish removes the page.
		EventDelegate.Add( m_TweenPos.onFinished , AnimationComplete , true );
	}
	
	public void AnimationComplete()
	{
		CUIManager.Instance.RemovePage( EUIPageId.INLINE_TIMING_FEEDBACK_PAGE  );
	}
	
	#endregion
}
