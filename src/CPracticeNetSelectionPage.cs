/*
 * Collects the practice nets choices from toggle callbacks as integers: batsman hand and tier, and
 * bowler hand, tier and type. On StartBatting or StartBowling it converts them to enums, passes
 * them to GameFSM.SetNetsData and switches to the nets scene. Each toggle handler plays a click
 * sound only after m_LoadingPageFirstTime is cleared, which happens 0.1 seconds after OnStart, so
 * toggles that fire while the page loads stay silent. A handler records a value only when its
 * toggle's value is true. All fields start at 0, so an untouched page means a left-handed batsman
 * and bowler, tier 0 and a fast bowler.
 */
using UnityEngine;

public class CPracticeNetSelectionPage : CUIPage
{
    private int m_BatsmanBattingStyle;
    private int m_BatsmanTier;
    private int m_BowlerBowlingStyle;
    private int m_BowlerTier;
    private int m_BowlerType;
    private bool m_LoadingPageFirstTime = true;


    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.PRACTICE_NETS_SETTINGS_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();

        // resetting the value in another 0.1 sec
        this.Invoke("InvokeResetFirstTime", 0.1f);
    }

    /// <summary>
    /// CancelInvoke drops any other pending call of this method, for example a second one queued if
    /// OnStart ran again before the first call fired.
    /// </summary>
    void InvokeResetFirstTime()
    {
		this.CancelInvoke ("InvokeResetFirstTime");
        m_LoadingPageFirstTime = false;
    }

	public void NextButtonPressed()
	{
	
	}

    public void BackButtonPressed()
    {
        // The game mode is set to QuickMatch before the state machine handles the back click.
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
		GameFSM.OnPracticeSettingsBackClicked();
    }

    /// <summary>
    /// Both batting flags are set and SetNetsData stores the choices in GameFSM before the nets
    /// scene is switched in.
    /// </summary>
    public void StartBatting()
    {
        CTossPage.instance.m_isUserBatting = true;
        SetNetsData();

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

        CGameSettings.IsPlayerBatting = true;
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToNets();
        GameFSM.SetIsInGameCameraSwitched();
    }

    public void SelectedBattingStyle(UIToggle activeBattingStyleButton)
    {
		if(m_LoadingPageFirstTime == false)
		{
        	CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

        // Only the toggle whose value is true sets the style. Any object name other than the
        // left-hand one gives 1, which SetNetsData maps to right-handed.
        if (activeBattingStyleButton.value == true)
        {
            if (activeBattingStyleButton.gameObject.name == "BulletLeftHand_Base")
            {
                m_BatsmanBattingStyle = 0;
            }
            else
            {
                m_BatsmanBattingStyle = 1;
            }
        }
    }

    public void SelectBattingTier(UIToggle activeBattingTierButton)
    {
		if(m_LoadingPageFirstTime == false)
		{
        	CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

        if (activeBattingTierButton.value == true)
        {
            // Tiers map from bronze 0 up to legend 4. A name outside these cases leaves
            // m_BatsmanTier unchanged.
            switch (activeBattingTierButton.gameObject.name)
            {
                case "bulletBronze":
                    {
                        m_BatsmanTier = 0;
                        break;
                    }
                case "bulletSilver":
                    {
                        m_BatsmanTier = 1;
                        break;
                    }
                case "bulletGold":
                    {
                        m_BatsmanTier = 2;
                        break;
                    }
                case "bulletPlatinum":
                    {
                        m_BatsmanTier = 3;
                        break;
                    }
                case "bulletLegend":
                    {
                        m_BatsmanTier = 4;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// This mirrors StartBatting with both batting flags set to false.
    /// </summary>
    public void StartBowling()
    {
        CTossPage.instance.m_isUserBatting = false;
        SetNetsData();

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

        CGameSettings.IsPlayerBatting = false;
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToNets();
        GameFSM.SetIsInGameCameraSwitched();
    }

    public void SelectedBowlingStyle(UIToggle activeBowlingStyleButton)
    {
		if(m_LoadingPageFirstTime == false)
		{
        	CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

        if (activeBowlingStyleButton.value == true)
        {
            // The name comparison is exact, including case, and any other name gives 1.
            if (activeBowlingStyleButton.gameObject.name == "BulletLefthand_Bowler")
            {
                m_BowlerBowlingStyle = 0;
            }
            else
            {
                m_BowlerBowlingStyle = 1;
            }
        }
    }

    public void SelectBowlingTier(UIToggle activeBowlingTierButton)
    {
		if(m_LoadingPageFirstTime == false)
		{
        	CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

        if (activeBowlingTierButton.value == true)
        {
            // The bowler tier toggles carry a "_Bowler" suffix, which keeps them apart from the
            // batting tier names. An unknown name leaves m_BowlerTier unchanged.
            switch (activeBowlingTierButton.gameObject.name)
            {
                case "bulletBronze_Bowler":
                    {
                        m_BowlerTier = 0;
                        break;
                    }
                case "bulletSilver_Bowler":
                    {
                        m_BowlerTier = 1;
                        break;
                    }
                case "bulletGold_Bowler":
                    {
                        m_BowlerTier = 2;
                        break;
                    }
                case "bulletPlatinum_Bowler":
                    {
                        m_BowlerTier = 3;
                        break;
                    }
                case "bulletLegend_Bowler":
                    {
                        m_BowlerTier = 4;
                        break;
                    }
            }
        }
    }

    public void SelectBowlerType(UIToggle activeBowlerTypeButton)
    {
		if(m_LoadingPageFirstTime == false)
		{
        	CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

        if (activeBowlerTypeButton.value == true)
        {
            // Types map as fast 0, medium 1, leg spin 2 and off spin 3. An unknown name leaves
            // m_BowlerType unchanged.
            switch (activeBowlerTypeButton.gameObject.name)
            {
                case "FASTBullet_Bowler":
                    {
                        m_BowlerType = 0;
                        break;
                    }
                case "MediumBullet_Bowler":
                    {
                        m_BowlerType = 1;
                        break;
                    }
                case "LegSpinBullet_Bowler":
                    {
                        m_BowlerType = 2;
                        break;
                    }
                case "OffSPinBullet_Bowler":
                    {
                        m_BowlerType = 3;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Converts the stored integers into the enums GameFSM.SetNetsData takes. For the hand choices,
    /// 0 means left and any other value means right.
    /// </summary>
    void SetNetsData()
    {
        CPlayerModel.EPlayerHandness bowlerBowlingStyle;
        if (m_BowlerBowlingStyle == 0) // left handed 
            bowlerBowlingStyle = CPlayerModel.EPlayerHandness.Left;
        else
            bowlerBowlingStyle = CPlayerModel.EPlayerHandness.Right;

        CPlayerModel.EPlayerHandness batsmanBattingStyle;
        if (m_BatsmanBattingStyle == 0) // left handed 
            batsmanBattingStyle = CPlayerModel.EPlayerHandness.Left;
        else
            batsmanBattingStyle = CPlayerModel.EPlayerHandness.Right;


        // Bowler and batsman tier, 0 = bronze, 1 = silver,, 2 = gold, 3 = platinum, 4 = legend
        CIGModelPlayer.EPlayerTier bowlerTier = (CIGModelPlayer.EPlayerTier)m_BowlerTier;
        // The integer is cast straight to the enum with no range check, so the tier handlers'
        // values 0 to 4 must match the enum's underlying values.
        CIGModelPlayer.EPlayerTier batsmanTier = (CIGModelPlayer.EPlayerTier)m_BatsmanTier;

        // Fast is the starting value, so any value outside 0 to 3 also gives a fast bowler. The
        // cases mirror SelectBowlerType.
        CIGModelPlayer.EBowlerType bowlerType = CIGModelPlayer.EBowlerType.Fast;
        switch (m_BowlerType)
        {
            case 0:
                {
                    bowlerType = CIGModelPlayer.EBowlerType.Fast;
                    break;
                }
            case 1:
                {
                    bowlerType = CIGModelPlayer.EBowlerType.Medium;
                    break;
                }
            case 2:
                {
                    bowlerType = CIGModelPlayer.EBowlerType.LegSpin;
                    break;
                }
            case 3:
                {
                    bowlerType = CIGModelPlayer.EBowlerType.OffSpin;
                    break;
                }
        }

        // The batsman's values come before the bowler's in this call.
        GameFSM.SetNetsData(batsmanBattingStyle, batsmanTier, bowlerBowlingStyle, bowlerTier, bowlerType);
    }
}
