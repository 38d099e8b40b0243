/*
 * Runs the in-match tutorial cards while the FTUE status is MainMenuWorldCupMatch. Gameplay code
 * calls a public FTUE method, which checks the status and, for most cards, a balls-bowled count,
 * then schedules a private show method by name 0.5 s later. The show method fills a card page with
 * the current bowler's or striker's player data, shows it, adds the tap-to-continue page and
 * freezes play with Time.timeScale = 0. The tap page's OnClick restores time and calls RemovePage.
 * RemovePage uses the *_Shown flags to undo each card's changes and then removes all the FTUE
 * pages.
 */
using UnityEngine;

public class FTUECardManager : MBSingleton<FTUECardManager>, ISingleton
{
    /// <summary>
    /// Each shown flag turns true when its card is shown, and only OnInstanceCreated sets them back
    /// to false. Because of that, RemovePage repeats a card's cleanup on every later call.
    /// </summary>
    public bool m_FTUE_Bowler_Speed_Shown;
    public bool m_FTUE_Bowler_Accuracy_Shown;
    public bool m_FTUE_Bowler_Spin_Shown;
    /// <summary>
    /// Unlike the other flags, this one is set in FTUEBatsmanPower before the delay, not in the
    /// show method.
    /// </summary>
    public bool m_FTUE_Batsman_Power_Shown;
    public bool m_FTUE_Batsman_Skill_Shown;
    public bool m_FTUE_Batsman_Elevation_Shown;
    public bool m_FTUE_Batsman_Timing_Shown;
    /// <summary>
    /// Distance written on the elevation card as "&lt;n&gt; m", so 72 becomes "72 m". It is read
    /// when FTUEBatsmanElevation runs, so it must be set before that call, and OnInstanceCreated
    /// does not reset it.
    /// </summary>
    public int m_Distance_Travelled;

    /// <summary>
    /// Point in PitchParent's local space that the spin card's arrow, dot and angle label are
    /// placed around. OnInstanceCreated resets it to zero.
    /// </summary>
    public Vector3 SpinDeflectionPoint;

    /// <summary>
    /// Taken from CGameFSM's marker object each time the accuracy card is shown.
    /// </summary>
    public Transform MarkerObject;

    /// <summary>
    /// Clears the shown flags and the spin point. m_Distance_Travelled and MarkerObject keep their
    /// values.
    /// </summary>
    public void OnInstanceCreated()
    {
        m_FTUE_Bowler_Speed_Shown = false;
        m_FTUE_Bowler_Accuracy_Shown = false;
        m_FTUE_Bowler_Spin_Shown = false;

        m_FTUE_Batsman_Power_Shown = false;
        m_FTUE_Batsman_Skill_Shown = false;
        m_FTUE_Batsman_Elevation_Shown = false;
        m_FTUE_Batsman_Timing_Shown = false;

		SpinDeflectionPoint = Vector3.zero;
	}


    /// <summary>
    /// There is no ball-count check, so every call while the status matches schedules the card. The
    /// show method skips it when the player is batting. Invoke finds the method by its string name,
    /// so renaming a show method breaks this only at run time. The delay runs in scaled time and
    /// stalls while timeScale is 0.
    /// </summary>
    public void FTUEBowlerSpeed()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
            Invoke("InvokeShowFTUEBowlerSpeed", 0.5f);
    }

    /// <summary>
    /// The user's m_BallsBowled picks the bowler card: 1 schedules accuracy here, 2 schedules spin
    /// in FTUEBowlerSpin.
    /// </summary>
    public void FTUEBowlerAccuracy()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch && CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_BallsBowled == 1)
            Invoke("InvokeShowFTUEBowlerAccuracy", 0.5f);
    }

    public void FTUEBowlerSpin()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch && CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_BallsBowled == 2)
            Invoke("InvokeShowFTUEBowlerSpin", 0.5f);
    }

    /// <summary>
    /// Runs only when the player is bowling. It fills the card from the bowler held by
    /// CBowlingModuleHandler and shows it, then adds the tap page. Setting timeScale to 0 keeps
    /// play frozen until FTUE_TAP_TO_CONTINUE.OnClick sets it back to 1.
    /// </summary>
    private void InvokeShowFTUEBowlerSpeed()
    {
		if (!CGameSettings.IsPlayerBatting)
        {
            m_FTUE_Bowler_Speed_Shown = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLER_SPEED, null);
            CUIPage speedPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BOWLER_SPEED);
            CCardData cardData = speedPage.GetComponent<CCardData>();
            CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID);

            cardData.SetDataToCard(bowler_carddata, 0);
            speedPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            Time.timeScale = 0.0f;
        }
    }

    private void InvokeShowFTUEBowlerAccuracy()
    {
		if (!CGameSettings.IsPlayerBatting)
        {
            m_FTUE_Bowler_Accuracy_Shown = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLER_ACCURACY, null);
            CUIPage accuracyPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BOWLER_ACCURACY);
            CCardData cardData = accuracyPage.GetComponent<CCardData>();
            CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID);
            // Read again on each show so the arrow follows the marker's current position.
            MarkerObject = CGameFSM.Instance.m_markerObject.transform;
            // On 16:9 the arrow x is 640 * marker world x / 9, minus the page's local x. A marker
            // x of 0.9 with the page at x 0 gives 64. The arrow y is the z of the marker's screen
            // point minus the page's local y, plus 50.
            if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
            {
                Vector3 v = Camera.main.WorldToScreenPoint(MarkerObject.position);
                float x = 640 * (MarkerObject.position.x) / 9;
                Vector2 localPOSITION = accuracyPage.gameObject.transform.localPosition;
                accuracyPage.GetComponent<FTUE_BOWLER_ACCURACY_PAGE>().Arrow2.transform.localPosition = new
                                                                                                        Vector3(((x) - (localPOSITION.x)),
                                                                                                                ((v.z) - (localPOSITION.y)) + 50);
            }
            else
            {
                // Other resolutions scale by 1024 / 3, then halve and add 40. A marker x of 0.9
                // gives 307.2, and with the page at x 0 the arrow x is 307.2 / 2 + 40 = 193.6. The
                // y is found as in the 16:9 branch.
                Vector3 v = Camera.main.WorldToScreenPoint(MarkerObject.position);
                float x = 1024 * (MarkerObject.position.x) / 3;
                Vector2 localPOSITION = accuracyPage.gameObject.transform.localPosition;
                accuracyPage.GetComponent<FTUE_BOWLER_ACCURACY_PAGE>().Arrow2.transform.localPosition = new
                                                                                                        Vector3(((x) - (localPOSITION.x)) / 2 + 40,
                                                                                                                ((v.z) - (localPOSITION.y)) + 50);
            }

            cardData.SetDataToCard(bowler_carddata, 0);
            accuracyPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            Time.timeScale = 0.0f;
        }
    }

    private void InvokeShowFTUEBowlerSpin()
    {
		if (!CGameSettings.IsPlayerBatting)
        {
            m_FTUE_Bowler_Spin_Shown = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLER_SPIN, null);
            CUIPage spinPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BOWLER_SPIN);
            CCardData cardData = spinPage.GetComponent<CCardData>();
            CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID);

            Vector2 LocalPostion = spinPage.gameObject.transform.localPosition;           
            FTUE_BOWLER_SPIN_PAGE Spin_Page = spinPage.GetComponent<FTUE_BOWLER_SPIN_PAGE>();
            
            GameObject Arrow = Spin_Page.Arrow2;
            GameObject Dot = Spin_Page.DotPage;
            GameObject Angle = Spin_Page.Angle;

            // The arrow, dot and angle label are moved under PitchParent so SpinDeflectionPoint
            // can be used as their local coordinates. RemovePage moves them back under the spin
            // page.
            Arrow.transform.parent = Spin_Page.PitchParent.transform;
            // The arrow sits at (-40, +50) from the deflection point on 16:9 and at (-70, +80)
            // otherwise. On every resolution the dot sits on the point itself and the label at
            // (+10, +80).
            if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
            {
                Arrow.transform.localPosition = new Vector3(SpinDeflectionPoint.x - 40, SpinDeflectionPoint.y + 50, -900);
            }
            else
            {
                Arrow.transform.localPosition = new Vector3(SpinDeflectionPoint.x - 70, SpinDeflectionPoint.y + 80, -900);
            }
            Dot.transform.parent = Spin_Page.PitchParent.transform;
            Dot.transform.localPosition = new Vector3(SpinDeflectionPoint.x, SpinDeflectionPoint.y, -900);
            // The cast truncates toward zero, so a spin angle of 12.7 shows as "12°" and -3.9 as
            // "-3°".
            int Spin = (int)CGameModuleHandler.Instance.BowlingData.SpinAngle;
            Angle.GetComponent<UILabel>().text = Spin.ToString() + "°";
            Angle.transform.parent = Spin_Page.PitchParent.transform;
            Angle.transform.localPosition = new Vector3(SpinDeflectionPoint.x + 10 , SpinDeflectionPoint.y + 80, -900);
            cardData.SetDataToCard(bowler_carddata, 0);
            spinPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// No ball-count check. The show method reads the status again and then needs only that it is
    /// not Complete and that the player is batting.
    /// </summary>
    public void FTUEBatsmanSkill()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
            Invoke("InvokeShowFTUEBatsmanSkill", 0.5f);
    }

    /// <summary>
    /// On the opponent's first ball, this turns off the forced delivery set by the skill card and
    /// sets the power flag at once, before the card appears.
    /// </summary>
    public void FTUEBatsmanPower()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch && CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_BallsBowled == 1)
        {
            CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.DisableFTUEForcedBall();
            m_FTUE_Batsman_Power_Shown = true;
            Invoke("InvokeShowFTUEBatsmanPower", 0.5f);
        }
    }

    /// <summary>
    /// Schedules the timing card when the opponent has bowled two balls.
    /// </summary>
    public void FTUEBatsmanTiming()
    {
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch && CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_BallsBowled == 2)
            Invoke("InvokeShowFTUEBatsmanTiming", 0.5f);
    }

    /// <summary>
    /// Needs the player batting and the opponent's third ball. Unlike the other entries, it adds
    /// the elevation page at once. SetRemoveElevationDistance(true) then hides it and writes the
    /// distance text, and the delayed show method reveals it.
    /// </summary>
    public void FTUEBatsmanElevation()
    {
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch &&CGameSettings.IsPlayerBatting && CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_BallsBowled == 3)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATSMAN_ELEVATION, null);
            SetRemoveElevationDistance(true);
            Invoke("InvokeShowFTUEBatsmanElevation", 0.5f);
        }
    }

	/// <summary>
	/// Sets a forced delivery and applies it with SetBowlingDataExplicitly before showing the card;
	/// FTUEBatsmanPower later disables it. The status check here is looser than the caller's and
	/// accepts any status except Complete when the delay ends.
	/// </summary>
	private void InvokeShowFTUEBatsmanSkill()
	{
		CFTUEManager.eFTUEStatus status = CGameFSM.Instance.FTUEManager.GetStatus();
		if ( CGameSettings.IsPlayerBatting && status != CFTUEManager.eFTUEStatus.Complete)
		{
			CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SetFTUEForcedBall(new Vector3(-0.18f, 0, 8.0f), 60, 1.0f);
			CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SetBowlingDataExplicitly();
			m_FTUE_Batsman_Skill_Shown = true;
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATSMAN_SKILL, null);
			CUIPage SkillPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_SKILL);
			CCardData cardData = SkillPage.GetComponent<CCardData>();
			CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CStrikerFSM.Instance.Striker.IGPlayer.m_iID);

			// The SkillPage child is turned on here and off again in RemovePage.
			SkillPage.GetComponent<FTUE_BATSMAN_SKILL_PAGE>().SkillPage.SetActive(true);
			cardData.SetDataToCard(bowler_carddata, 0);
			SkillPage.ShowPage();
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
			Time.timeScale = 0.0f;
		}
	}

    /// <summary>
    /// Only the page and time-scale work happens here, because the power flag was already set in
    /// FTUEBatsmanPower.
    /// </summary>
    private void InvokeShowFTUEBatsmanPower()
    {
		if (CGameSettings.IsPlayerBatting)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATSMAN_POWER, null);
            CUIPage PowerPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_POWER);
            CCardData cardData = PowerPage.GetComponent<CCardData>();
            CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CStrikerFSM.Instance.Striker.IGPlayer.m_iID);

            cardData.SetDataToCard(bowler_carddata, 0);
            PowerPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            Time.timeScale = 0.0f;
        }
    }

    private void InvokeShowFTUEBatsmanTiming()
    {
		if (CGameSettings.IsPlayerBatting)
        {
            m_FTUE_Batsman_Timing_Shown = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATSMAN_TIMING, null);
            CUIPage TimingPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_TIMING);
            CCardData cardData = TimingPage.GetComponent<CCardData>();
            CPlayerData bowler_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CStrikerFSM.Instance.Striker.IGPlayer.m_iID);
        
            cardData.SetDataToCard(bowler_carddata, 0);
            TimingPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            // Yellow_Box is turned on after the card is shown and off again in RemovePage; the
            // page's Initialize starts it off.
            TimingPage.GetComponent<FTUE_BATSMAN_TIMING_PAGE>().Yellow_Box.SetActive(true);
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// Does no batting check and does not add the page. It uses the page FTUEBatsmanElevation added
    /// 0.5 s earlier, and the batting check was done there.
    /// </summary>
    private void InvokeShowFTUEBatsmanElevation()
    {
        {
            m_FTUE_Batsman_Elevation_Shown = true;
            CUIPage ElevationPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_ELEVATION);
            CCardData cardData = ElevationPage.GetComponent<CCardData>();
            CPlayerData batsmen_carddata = Singleton<CMasterTables>.Instance.GetPlayerDataById(CStrikerFSM.Instance.Striker.IGPlayer.m_iID);

            cardData.SetDataToCard(batsmen_carddata, 0);
            ElevationPage.ShowPage();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE, null);
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// FTUE_TAP_TO_CONTINUE.OnClick calls this. It first undoes the changes of each card flagged as
    /// shown: Yellow_Box off, elevation labels back to speed, SkillPage child off, spin objects
    /// back under the spin page. It then asks CUIManager to remove all eight FTUE pages, whether or
    /// not each was shown.
    /// </summary>
    public void RemovePage()
    {
        if (m_FTUE_Batsman_Timing_Shown)
        {
            CUIPage TimingPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_TIMING);
            if(TimingPage != null)
            if(TimingPage.GetComponent<FTUE_BATSMAN_TIMING_PAGE>().Yellow_Box != null)
            TimingPage.GetComponent<FTUE_BATSMAN_TIMING_PAGE>().Yellow_Box.SetActive(false);
        }
        // Puts back the HUD speed and the Speed and Kph labels that the elevation card had
        // replaced with distance text.
        if (m_FTUE_Batsman_Elevation_Shown)
        {
            SetRemoveElevationDistance(false);
        }

        if (m_FTUE_Batsman_Skill_Shown)
        {
            CUIPage SkillPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_SKILL);
            if (SkillPage != null)
                if (SkillPage.GetComponent<FTUE_BATSMAN_SKILL_PAGE>().SkillPage != null)
                    SkillPage.GetComponent<FTUE_BATSMAN_SKILL_PAGE>().SkillPage.SetActive(false);
        }

        // Reparents the spin objects back under the spin page's own transform, undoing their move
        // under PitchParent before the page is removed.
        if (m_FTUE_Bowler_Spin_Shown)
        {

            CUIPage SpinPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BOWLER_SPIN);
            if (SpinPage != null)
                if (SpinPage.GetComponent<FTUE_BOWLER_SPIN_PAGE>().Arrow2 != null)
                {
                    SpinPage.GetComponent<FTUE_BOWLER_SPIN_PAGE>().Arrow2.transform.parent = SpinPage.transform;
                    SpinPage.GetComponent<FTUE_BOWLER_SPIN_PAGE>().DotPage.transform.parent = SpinPage.transform;
                    SpinPage.GetComponent<FTUE_BOWLER_SPIN_PAGE>().Angle.transform.parent = SpinPage.transform;
                }
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLER_SPEED);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLER_ACCURACY);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLER_SPIN);

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATSMAN_POWER);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATSMAN_SKILL);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATSMAN_ELEVATION);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATSMAN_TIMING);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE);
    }
    /// <summary>
    /// With true, the elevation page must already exist. The call hides it and fills its labels:
    /// kphcounter gets m_Distance_Travelled plus " m", Kph is blanked and Speed reads "DISTANCE :
    /// ".
    /// </summary>
    private void SetRemoveElevationDistance(bool Set)
    {
        CUIPage Elevation_Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATSMAN_ELEVATION);
        CUIPage KphPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        if (Set)
        {
            Elevation_Page.HidePage();
            SetLabelText(Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().kphcounter, m_Distance_Travelled.ToString() + " m");
            SetLabelText(Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().Kph, string.Empty);
            SetLabelText(Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().Speed, "DISTANCE : ");

        }
        else
        {
            // With false, this runs only if the page and its Speed object exist. It reads the
            // current bowling speed, passes it to the score HUD's SetSpeedOnlyForDisplay, and sets
            // the labels back to "Speed" and "Kph".
            if (Elevation_Page != null)
                if (Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().Speed != null)
                {
                    float Speed = CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed;

                    KphPage.GetComponent<CInGameScoreHudPage>().SetSpeedOnlyForDisplay(Speed);
                    SetLabelText(Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().Speed, "Speed");
                    SetLabelText(Elevation_Page.GetComponent<FTUE_BATSMAN_ELEVATION_PAGE>().Kph, "Kph");

                }
        }
    }
    /// <summary>
    /// Does nothing for a null object. A non-null object must carry a UILabel, because GetComponent
    /// returns null otherwise.
    /// </summary>
    public void SetLabelText(GameObject g, string Text)
    {
        if (g != null)
            g.GetComponent<UILabel>().text = Text;
    }

}
