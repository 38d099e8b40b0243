/*
 * Page that slides in a panel showing the user team's name, strength and level, then slides it out
 * and removes itself. Initialize refreshes the user team's band through CTeamStrengthManager and
 * fills the labels. It then picks start and end positions from the entry state and screen
 * resolution, and starts the entry tween and a timer coroutine. The coroutine reuses those
 * positions for the exit tween, so it relies on Initialize having set them.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class CTeamStrengthOnEntry : CUIPage
{
	private TweenPosition m_tweenPositionPageIn;
	private TweenPosition m_tweenPositionPageOut;
	public UILabel myteamHeading;
	public UILabel m_myTeamStrength;
	public UILabel m_myTeamStrengthLevel;

    float sposY, eposY;
    float sposX, eposX;
    float bowlingPosY;
	// Use this for initialization
	public override void Initialize()
	{
		CAdsManager.m_Instance.LoadOverCompleteAd ();
		base.Initialize ();
		m_PageId = EUIPageId.TEAM_STRENGTH_ON_ENTRY;
		// Caches the band for the current strength so that the level getter used below returns a
		// fresh value.
		CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters (CTeamStrengthManager.teamStrengthManager.getMyteamStrength (), 0);
	
		myteamHeading.text = CTeamStrengthManager.teamStrengthManager.getMyTeamName ();
        int opponentID = CGameFSM.Instance.UserTeamID - 1;
        int myTeamID = CGameFSM.Instance.OppositionTeamID - 1;


        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour || GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            // Integer division: an OppositionTeamID of 301 gives 300 / 100 - 1 = 2.
            myTeamID = (CGameFSM.Instance.OppositionTeamID-1) / 100 - 1;
        }
        else
        {
        }

		m_myTeamStrength.text = string.Empty + CTeamStrengthManager.teamStrengthManager.getMyteamStrength ();
		m_myTeamStrengthLevel.text = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthLevel ();
        // The batsman entry case slides vertically at x 20; the other case slides horizontally at
        // a fixed y. Each has its own offsets for 4:3.
        if (CPlayerStatsOnCardAtActionOrIdle.Instance.batsmanEntryStateforCards)
        {
            if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
            {
                sposY = -560;
                eposY = -1000;
            }
            else
            {
                sposY = -255;
                eposY = -1000;
            }
            // The panel rests at the target position and starts from the off-screen eposY set as
            // from. The second Begin call on the same object supplies the BounceIn easing.
            m_tweenPositionPageIn = TweenPosition.Begin(gameObject, 1.5f, new Vector3(20, sposY, 0));
            TweenPosition.Begin(gameObject, 1, new Vector3(20, sposY, 0)).method = UITweener.Method.BounceIn;
            m_tweenPositionPageIn.from = new Vector3(20, eposY, 0);
        }
        else
        {
            if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
            {
                sposX = -650;
                bowlingPosY = 460;
                eposX = -2000;
            }
            else
            {
                sposX = -453;
                bowlingPosY = 210;
                eposX = -1000; 
            }
            // Same pattern along x: the panel moves from the off-screen eposX to the resting sposX
            // at a fixed bowlingPosY.
            m_tweenPositionPageIn = TweenPosition.Begin(gameObject, 1.5f, new Vector3(sposX, bowlingPosY, 0));
            TweenPosition.Begin(gameObject, 1, new Vector3(sposX, bowlingPosY, 0)).method = UITweener.Method.BounceIn;
            m_tweenPositionPageIn.from = new Vector3(eposX, bowlingPosY, 0);
        }
		// The panel stays up until the coroutine runs 3.5 seconds later.
		StartCoroutine (WaitFor3Sec());
	}

	protected override void OnStart()
	{
		base.OnStart();
		
	}

	/// <summary>
	/// Searches children, inactive ones included, and returns the first component whose object name
	/// matches, or null through FirstOrDefault.
	/// </summary>
	private T GetComponentInChildren<T>(string a_strGOName) where T : Component
	{
		T returnComponent = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => (item.gameObject.name == a_strGOName));
		DebugUtils.Assert(returnComponent != null || returnComponent != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return returnComponent;
	}

	IEnumerator WaitFor3Sec()
	{
		yield return new WaitForSeconds (3.5f);
		if (CPlayerStatsOnCardAtActionOrIdle.Instance.batsmanEntryStateforCards)
        {
            // The exit reverses the entry: the panel moves from its resting position back to the
            // off-screen value the entry started from.
            m_tweenPositionPageOut = TweenPosition.Begin(gameObject, 0.1f, new Vector3(20, sposY, 0));
            TweenPosition.Begin(gameObject, 0.5f, new Vector3(20, sposY, 0)).method = UITweener.Method.EaseOut;
            m_tweenPositionPageOut.to = new Vector3(20, eposY, 0);
        }
        else
        {
            m_tweenPositionPageOut = TweenPosition.Begin(gameObject, 0.1f, new Vector3(eposX, bowlingPosY, 0));
            TweenPosition.Begin(gameObject, 0.5f, new Vector3(eposX, bowlingPosY, 0)).method = UITweener.Method.EaseOut;
            m_tweenPositionPageOut.from = new Vector3(sposX, bowlingPosY, 0);
        }
		// The final argument makes the callback run once, so the page is removed after the exit
		// tween finishes.
		EventDelegate.Add(m_tweenPositionPageOut.onFinished , OnPageClosed , true);

	}

	/// <summary>
	/// Invoked from the exit tween's finish event.
	/// </summary>
	private void OnPageClosed()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.TEAM_STRENGTH_ON_ENTRY);
	}
}
