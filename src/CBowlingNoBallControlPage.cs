using UnityEngine;
using System.Linq;

/// <summary>
/// Page holding the no-ball meter: a pointer placed by region and percentage between marker
/// transforms, plus a cancel zone whose top can be lowered.
/// </summary>
public class CBowlingNoBallControlPage : CUIPage 
{
	public Transform m_Pointer; // Sprite_pointer_two
	public Transform m_cancelBottom ; //Sprite_cancel image_Right
	public Transform m_cancelTop ; // Sprite_cancel image_left
	public Transform m_perfectBottom ; // Sprite_PerfectBallImage
	public Transform m_perfectTop ; // Sprite_PerfectBallImage2
	public Transform m_noBallBottom ; // Sprite_NoBallImage
	public Transform m_noBallTop ; // Sprite_NoBallImage2


	public BoxCollider m_Collider ;
	public GameObject m_FTUERightBallRangelIndicator;
	public GameObject m_FTUECircleOnSlider;
	public GameObject m_AButtonIcon;

	public UISprite m_CancelZoneSprite;
	public UISprite m_DeadZoneSprite;

    public Vector3 m_InitialLocalPositionCancelTop;

    // This boolean is too ensure that the pointer indicator doesn;t move once it has been set. This was caused when a bowler had a bouncing ball
    // but then hit a shot with a straight ball. The page stays open but the value passed to the page still move the indictor. This addresses that
    private bool m_bStopUpdate;

	public CBowlingNoBallControlState m_State;
	public void DisableCollider()
	{
		m_Collider.enabled = false;
	}
	public void EnableCollider()
	{
		m_Collider.enabled = true;
	}

	public void OnControlPress()
	{
		// The press sets the pointer; later values must not move it while the page stays open.
		m_bStopUpdate = true;
	}
	public override void Initialize()
	{
		base.Initialize ();
        m_PageId = CUIPage.EUIPageId.BOWLING_NO_BALL_CONTROL;
        GetReferences();
        // Captured once so SetNewCancelTop always measures from the authored position rather than
        // from an earlier shift.
        m_InitialLocalPositionCancelTop = m_cancelTop.localPosition;
	}

	// Use this for initialization
	protected override void OnStart()
	{		
		base.OnStart ();
		EnableCollider ();
        m_bStopUpdate = false;
		if (GameFSM.FTUEManager.TestConditions (CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingTrajectory, 
			CFTUEManager.eFTUEStateStatus.Complete)) {
			m_FTUERightBallRangelIndicator.SetActive (true);
			m_FTUECircleOnSlider.SetActive (true);
		}
		else {
			m_FTUERightBallRangelIndicator.SetActive (false);
			m_FTUECircleOnSlider.SetActive (false);
		}

		if(!CDebugSettings.Instance.RunningForPCBuild)
		{
			NGUITools.SetActive(m_AButtonIcon, false);		
		}

    }

	public override void DownloadingComplete()
	{
		base.DownloadingComplete  ();
	}


    /// <summary>
    /// Moves the cancel top down by a_percent of the gap to the cancel bottom, e.g. top 100, bottom
    /// 20, 25 percent lowers it by 20 to 80. Zero restores the authored position.
    /// </summary>
    public void SetNewCancelTop(int a_percent = 0)
    {
        m_cancelTop.localPosition = m_InitialLocalPositionCancelTop;
        // Integer percent is applied after the float multiply, so fractional shifts are kept.
        float quarterTopLocationLimit = (m_cancelTop.localPosition.y - m_cancelBottom.localPosition.y) * a_percent/100;
        Vector3 newCanelTopPosition = new Vector3(m_cancelTop.localPosition.x, m_cancelTop.localPosition.y - quarterTopLocationLimit, m_cancelTop.localPosition.z);
       
       
        m_cancelTop.localPosition = newCanelTopPosition;

    }

	/// <summary>
	/// Maps percentage 0-100 onto the band of the given region; regions other than 1-4 leave the
	/// pointer where it was.
	/// </summary>
	internal void UpdatePointer(int region, float percentage)
	{
        // Once set, later values must not move the pointer while the page stays open.
        if(m_bStopUpdate)
        {
            return;
        }
		Vector3 pos = m_Pointer.localPosition;

		if(1== region)
		{
			// Region 1 uses the current cancel top, so a prior SetNewCancelTop narrows this band.
			pos.y = CUtilities.NormaliseInRange(percentage, 0, 100,m_cancelBottom.localPosition.y,m_cancelTop.localPosition.y);
		}

		if(2== region)
		{
			pos.y = CUtilities.NormaliseInRange(percentage, 0, 100,m_cancelTop.localPosition.y,m_perfectBottom.localPosition.y);
		}

		if(3== region)
		{
			pos.y = CUtilities.NormaliseInRange(percentage, 0, 100,m_perfectBottom.localPosition.y,m_perfectTop.localPosition.y);
		}

		if(4== region)
		{
			pos.y = CUtilities.NormaliseInRange(percentage, 0, 100,m_noBallBottom.localPosition.y,m_noBallTop.localPosition.y);
		}

		m_Pointer.localPosition = pos;
	}

	private void GetReferences()
	{
		m_CancelZoneSprite = GetComponentInChildren<UISprite>("Sprite_BaseBar_1");
		m_DeadZoneSprite = GetComponentInChildren<UISprite>("Sprite_BaseBar_1_1");
	}

	/// <summary>
	/// Finds a child by GameObject name, including inactive ones; returns null if none matches.
	/// </summary>
	private T GetComponentInChildren<T> (string a_strGOName) where T : Component
	{
		T component = gameObject.GetComponentsInChildren<T> (true).FirstOrDefault<T>(a_strGOItem => {
			return a_strGOItem.gameObject.name == a_strGOName;
		});
		
		DebugUtils.Assert(component != null || component != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return component;
	}


}
