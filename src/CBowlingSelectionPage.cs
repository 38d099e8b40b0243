/*
 * Builds and drives the bowler-picking list. Instantiations clears the grid and spawns 11 pooled
 * rows. FillData maps each team entry in order onto a row, disables rows for players the bowling
 * module's max-over test locks or for the current bowler, and highlights the first enabled row. A
 * click on a row reaches SelectionPressed through an EventDelegate, which moves the highlight.
 * NextButtonPressed hands the chosen row's player id to the callback stored by FillData and
 * advances the game FSM, while UpdateCoachStatus toggles the coach bonus labels on every row and
 * raises team strength when the coach is hired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plain data holder for one batting-list row. The constructor fills index, names, role flags and
/// the four stats with their bonuses, but leaves both level fields and both tiers at their defaults
/// until they are assigned separately.
/// </summary>
public class CBattingSelectionPageItemData
{
    public int m_Index;
    public string m_SrNo;
    public string m_PlayerName;
    public bool m_ISCaptain;
    public bool m_ISBatsman;
    public bool m_ISBowler;
    public bool m_ISDisabled;
    public bool m_ISOut;
    public string m_BattingType;

    public float m_Power;
    public float m_Elevation;
    public float m_Timing;
    public float m_Inline;
    public float m_Power_Bonus;
    public float m_Elevation_Bonus;
    public float m_Timing_Bonus;
    public float m_Inline_Bonus;

    public int m_PlayerBattingLevel;
    public int m_PlayerBowingLevel;

    /// <summary>
    /// Private backing field for BattingTier; unlike m_BowlingingTier it can only be reached
    /// through its property.
    /// </summary>
    CIGModelPlayer.EPlayerTier m_BattingTier;
    public CIGModelPlayer.EPlayerTier m_BowlingingTier;


    public CBattingSelectionPageItemData(int a_Index, string a_SrNo, string a_PlayerName, bool a_ISCaptain, bool a_ISBatsman, bool a_ISBowler, string a_BattingType, bool a_ISDisabled, bool a_ISOut,float aPower,float aElevation,float aTiming,float aInline,float aPower_Bonus,float aElevation_Bonus,float aTiming_Bonus,float aInline_Bonus)
    {
        m_Index = a_Index;
        m_SrNo = a_SrNo;
        m_PlayerName = a_PlayerName;
        m_ISCaptain = a_ISCaptain;
        m_ISBatsman = a_ISBatsman;
        m_ISBowler = a_ISBowler;
        m_BattingType = a_BattingType;
        m_ISDisabled = a_ISDisabled;
        m_ISOut = a_ISOut;
        m_Power = aPower;
        m_Elevation = aElevation;
        m_Timing = aTiming;
        m_Inline = aInline;
        m_Power_Bonus = aPower_Bonus;
        m_Elevation_Bonus = aElevation_Bonus;
        m_Timing_Bonus = aTiming_Bonus;
        m_Inline_Bonus = aInline_Bonus;
    }

    public CIGModelPlayer.EPlayerTier BattingTier
    {
        get
        {
            return m_BattingTier;
        }

        set
        {
            m_BattingTier = value;
        }
    }

    public CIGModelPlayer.EPlayerTier BowlingingTier
    {
        get
        {
            return m_BowlingingTier;
        }

        set
        {
            m_BowlingingTier = value;
        }
    }
}

public class CBowlingSelectionPage : CUIPage
{
    /// <summary>
    /// Receives the m_iID of the player on the selected row when Next is pressed.
    /// </summary>
    public delegate void NextCallBackReceiver(int aID);

    public GameObject m_PlayerListItem;
    public UIGrid m_PlayerListGrid;
    public UISprite CoachHiredSprite;
    public UILabel CoachHiredLabel;
    /// <summary>
    /// Key into m_listItems of the highlighted row. It is also that row's m_Index, because FillData
    /// keys each row by the same serial it passes to the row.
    /// </summary>
    private int m_finalSelection;

    /// <summary>
    /// Rows filled for the current team, keyed by serial from 0. FillData and OnStop both clear it,
    /// so NextButtonPressed does nothing once the page has stopped.
    /// </summary>
    private Dictionary<int, CBowlingSelectionPageItem> m_listItems = new Dictionary<int, CBowlingSelectionPageItem>();
    /// <summary>
    /// Set once a default row has been highlighted. Only OnStart resets it, so a later FillData
    /// call keeps the earlier default instead of picking a new one.
    /// </summary>
    private bool m_SetFirstAvailableBowler = false;
    private NextCallBackReceiver _callBackReceiver = null;
    private bool m_IsCoachHired;

    /// <summary>
    /// Pool of row components in grid order; FillData uses row i for team entry i.
    /// </summary>
    private List<CBowlingSelectionPageItem> m_ListOfItems;

    public bool IsBowlerCoachHired
    {
        get { return m_IsCoachHired; }
        set { m_IsCoachHired = value; }
    }

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.BOWLING_ORDER_SELECTION_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();

        GetReferences();
        m_SetFirstAvailableBowler = false;
        // Resets the strength manager to the team's base strength; a coach bonus is only added
        // later, by UpdateCoachStatus.
        CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.teamStrengthManager.getMyteamStrength(), 0);
        // The coach flag starts off on every page start, and the bonus labels and strength boost
        // appear only after it is set true.
        IsBowlerCoachHired = false;
    }

    public override void Instantiations()
    {
        base.Instantiations();
        m_ListOfItems = new List<CBowlingSelectionPageItem>();

        BetterList<Transform> _chList = new BetterList<Transform>();
        _chList = m_PlayerListGrid.GetChildList();
        int size = _chList.size;
        // Destroys rows left from an earlier instantiation so that old rows are not kept alongside
        // the new set.
        if (size > 0)
        {
            foreach (Transform _tr in _chList)
            {
                NGUITools.Destroy(_tr.gameObject);
            }
        }

        m_ListOfItems.Clear();

        // There are always 11 rows, and FillData indexes this list by team position, so the team
        // list has to fit within them.
        for (int i = 0; i < 11; i++)
        {
            GameObject item = null;
            item = NGUITools.AddChild(m_PlayerListGrid.gameObject, m_PlayerListItem);
            m_ListOfItems.Add(item.GetComponent<CBowlingSelectionPageItem>());
        }

        // Only the hired state is applied here; with the flag false, the bonus labels keep
        // whatever visibility the prefab gives them.
        if (IsBowlerCoachHired)
        {
            UpdateCoachStatus();
        }
    }

    protected override void OnStop()
    {
        base.OnStop();
        m_listItems.Clear();
    }

    public void NextButtonPressed()
    {
        // Acts only when the stored selection names a filled row, so nothing happens after OnStop
        // has cleared the dictionary.
        if (m_listItems.ContainsKey(m_finalSelection))
        {
            // Uses the callback stored by an earlier FillData, passing it the selected row's
            // player id before the FSM moves on.
            _callBackReceiver(m_listItems[m_finalSelection].m_PlayerId);
            GameFSM.OnBowlingSelectionNext();
        }

    }

    /// <summary>
    /// Receives the clicked row's m_Index from its EventDelegate, and the previous key must exist
    /// in m_listItems. For example, with row 0 highlighted, a click on row 3 resets row 0's
    /// colours, stores 3 and paints row 3 as selected.
    /// </summary>
    public void SelectionPressed(int aIndex)
    {
        // Changing Previous Selected Items Color To
        // Normal
        m_listItems[m_finalSelection].ResetColorToNormal();
        m_finalSelection = aIndex;
        m_listItems[m_finalSelection].SetColorToSelected();
        GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
    }

    internal void FillData(CMatchDataVO aUserMatchData, NextCallBackReceiver aCallBackReceiver)
    {
        // A null callback leaves the one from an earlier call in place.
        if (aCallBackReceiver != null)
        {
            _callBackReceiver = aCallBackReceiver;
        }
        // Rebuilt on every call from the same pooled rows, so keys again run from 0.
        m_listItems.Clear();
        int index = 0;
        if (aUserMatchData != null)
        {
            if (aUserMatchData.m_TeamData != null && aUserMatchData.m_TeamData.Count > 0)
            {
                foreach (CTeamDataVO data in aUserMatchData.m_TeamData)
                {
                    CBowlingSelectionPageItem item = m_ListOfItems[index];
                    int serial = index;
                    string type = data.m_ModelPlayer.PlayerBowlerType.ToString();
                    // A row is disabled when the bowling module's max-over test locks the player,
                    // or when the player is the current bowler, matched on m_iID.
                    bool lock_bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.TestMaxOver(data);
                    bool disabled = lock_bowler || aUserMatchData.m_CurrentBowlerId == data.ModelPlayer.m_iID;
                    m_listItems.Add(serial, item);
                    // Binds the click to SelectionPressed, reading its int argument from the row's
                    // m_Index field at click time. The row's FillData sets that field to serial,
                    // so a click on row 2 calls SelectionPressed(2).
                    EventDelegate _entry = new EventDelegate(this, "SelectionPressed");
                    _entry.parameters[0] = new EventDelegate.Parameter(item, "m_Index");
                    item.FillData(data.m_ModelPlayer, serial, disabled, _entry);
                    if (!m_SetFirstAvailableBowler)
                    {
                        // SetDefaultBowlerSelection skips disabled rows without setting the flag,
                        // so the next row is tried and the first enabled one becomes the default.
                        SetDefaultBowlerSelection(data, item);
                    }
                    index++;
                    // Disabling items of players who are not bowlers during FTUE
                    if (CGameFSM.Instance.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
                    {
                        // This runs after the default pick, so it does not change which row is
                        // preselected; it only turns off the button and collider of non-bowler
                        // rows.
                        if(data.m_ModelPlayer.m_PlayerType != CIGModelPlayer.EPlayerType.bowler)
                        {
                            item.gameObject.GetComponent<UIButton>().enabled = false;
                            item.gameObject.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }
            }
            else
            {
                DebugUtils.Log("Received aUserMatchData.m_TeamData Is NULL !!!", 0, DebugCategory.ALL);
            }
        }
        else
        {
            DebugUtils.Log("Received aUserMatchData Is NULL !!!", 0, DebugCategory.ALL);
        }

        // Lays the grid out again now that the rows have been filled.
        m_PlayerListGrid.Reposition();
    }

    private void SetDefaultBowlerSelection(CTeamDataVO aData, CBowlingSelectionPageItem aItem)
    {

        // A disabled row never becomes the default, and leaving the flag false lets FillData offer
        // the following rows.
        if (aItem.m_bDisabled)
        {
            return;
        }
        m_finalSelection = aItem.m_Index;
        aItem.SetColorToSelected();
        m_SetFirstAvailableBowler = true;
    }

    public void UpdateCoachStatus()
    {
		if (CoachHiredLabel != null && CoachHiredSprite != null)
        {
			NGUITools.SetActiveSelf(CoachHiredLabel.gameObject, m_IsCoachHired);
		}

		NGUITools.SetActiveSelf(CoachHiredSprite.gameObject, m_IsCoachHired);

        // Shows or hides the three bonus labels on every pooled row to match the flag, which
        // reveals the '+n' text each row's FillData already wrote.
        if (m_ListOfItems != null && m_ListOfItems.Count > 0)
        {
            for (int i = 0; i < m_ListOfItems.Count; i++)
            {
                if (m_ListOfItems[i].m_SpeedStatValue_BonusLabel.gameObject != null && m_ListOfItems[i].m_AccuracyStatValue_BonusLabel.gameObject != null && m_ListOfItems[i].m_AbilityStatValue_BonusLabel.gameObject != null)
                {
                    NGUITools.SetActiveSelf(m_ListOfItems[i].m_SpeedStatValue_BonusLabel.gameObject, m_IsCoachHired);
                    NGUITools.SetActiveSelf(m_ListOfItems[i].m_AccuracyStatValue_BonusLabel.gameObject, m_IsCoachHired);
                    NGUITools.SetActiveSelf(m_ListOfItems[i].m_AbilityStatValue_BonusLabel.gameObject, m_IsCoachHired);
                }
            }
        }

        // Update total team strength
        if (IsBowlerCoachHired)
        {
            int currentTeamStrength = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
            // Adds 33 per buff point to the current strength. For example, a strength of 900 with
            // a buff of 2 gives 966, which is stored in CGameSettings and pushed to the strength
            // manager.
            int newTeamStrength = currentTeamStrength + (33 * CCoachBuff._BuffStatsBowling);
            CGameSettings.totalTeamStrength = newTeamStrength;
            CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CGameSettings.totalTeamStrength, 0);
        }
    }

    private void GetReferences()
    {
        // Finds the coach indicator by child GameObject name, replacing any assignment made in the
        // inspector.
        CoachHiredSprite = this.GetComponentInChildren<UISprite>("CoachHiredBG");
        CoachHiredLabel = this.GetComponentInChildren<UILabel>("CoachHiredLabel");
    }

    private T GetComponentInChildren<T>(string a_strGOName) where T : Component
    {
        // Searches all children, inactive ones included, and returns the first T whose GameObject
        // has the given name, or null if none does. The string parameter makes calls resolve to
        // this helper rather than to Unity's built-in lookup.
        T component = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
        DebugUtils.Assert(component != null || component != null,
            string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
        return component;
    }



}
