/*
 * Shows the selected player's skills as summed labels and sliders from 0 to 1, and writes slider
 * changes back into the player list. OnEnable refills the page from CGameSettings.SelectedPlayer
 * each time the page is enabled. Each value-change handler turns its slider into an integer from 0
 * to 100 and stores it as a string on the PlayersList entry at SelectedPlayerIndex. The back
 * button serializes PlayersData into SaveData.xml before the page is removed.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable pair of a team id and a team name.
/// </summary>
[Serializable]
public class TeamsData
{
    public int m_TeamID;
    public string m_TeamName;
}

public class CPlayerCardPage : CUIPage
{
    public UILabel m_playerNameLabel;
    public UILabel m_playerSkillLabel;
    public UILabel m_battingSkillLabel;
    public UILabel m_bowlingSkillLabel;
    public UILabel m_fieldingSkillLabel;
    public UISlider m_powerSlider;
    public UISlider m_timingSlider;
    public UISlider m_shotsSlider;
    public UISlider m_speedORspinSlider;
    public UISlider m_varietySlider;
    public UISlider m_accuracySlider;
    public UISlider m_fieldingSlider;

    void OnEnable()
    {
        FillData();
    }

    /// <summary>
    /// The player stats are strings. Each label is a plain sum of parsed stats, so an empty or
    /// non-numeric stat makes int.Parse throw here.
    /// </summary>
    public void FillData()
    {
        m_playerNameLabel.text = CGameSettings.SelectedPlayer.name;
        m_playerSkillLabel.text = CGameSettings.SelectedPlayer.Rating.ToString();
        m_battingSkillLabel.text = (int.Parse(CGameSettings.SelectedPlayer.strength) +
                                    int.Parse(CGameSettings.SelectedPlayer.elevation) +
                                    int.Parse(CGameSettings.SelectedPlayer.timing) +
                                    int.Parse(CGameSettings.SelectedPlayer.efficiency) +
                                    int.Parse(CGameSettings.SelectedPlayer.shots)).ToString();
        m_bowlingSkillLabel.text = (int.Parse(CGameSettings.SelectedPlayer.runningSpeed) +
                                    int.Parse(CGameSettings.SelectedPlayer.accuracy)).ToString();
        m_fieldingSkillLabel.text = (int.Parse(CGameSettings.SelectedPlayer.dexterity) +
                                     int.Parse(CGameSettings.SelectedPlayer.throws) +
                                     int.Parse(CGameSettings.SelectedPlayer.reflexes) +
                                     int.Parse(CGameSettings.SelectedPlayer.catching)).ToString();

        // This is the mean of the two stats scaled to 0 to 1. For example, strength 80 and
        // elevation 60 give (140 * 100 / 200) / 100 = 0.7.
        m_powerSlider.value = ((float.Parse(CGameSettings.SelectedPlayer.strength) + float.Parse(CGameSettings.SelectedPlayer.elevation)) * 100f / 200f) / 100f;
        m_timingSlider.value = ((float.Parse(CGameSettings.SelectedPlayer.timing) + float.Parse(CGameSettings.SelectedPlayer.efficiency)) * 100f / 200f) / 100f;
        m_shotsSlider.value = (float.Parse(CGameSettings.SelectedPlayer.shots)) / 100f;

        m_speedORspinSlider.value = (float.Parse(CGameSettings.SelectedPlayer.runningSpeed)) / 100f;
        // No stat feeds the variety slider, so it is set to zero each time the page fills.
        m_varietySlider.value = 0;
        m_accuracySlider.value = (float.Parse(CGameSettings.SelectedPlayer.accuracy)) / 100f;

        // This is the mean of the four fielding stats scaled to 0 to 1. For example, 50, 60, 70
        // and 80 give (260 * 100 / 400) / 100 = 0.65.
        m_fieldingSlider.value = ((float.Parse(CGameSettings.SelectedPlayer.dexterity) +
                                        float.Parse(CGameSettings.SelectedPlayer.throws) +
                                        float.Parse(CGameSettings.SelectedPlayer.reflexes) +
                                        float.Parse(CGameSettings.SelectedPlayer.catching)) * 100f /400f) / 100f;
    }

    /// <summary>
    /// The handler writes to the PlayersList entry at SelectedPlayerIndex, while FillData reads
    /// SelectedPlayer. A slider at 0.7 rounds to 70 and sets both strength and elevation to "70",
    /// so the two stats become equal.
    /// </summary>
    public void OnPowerValueChange()
    {
        int intVal = Mathf.RoundToInt(m_powerSlider.value * 100f);
        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.strength = string.Empty + intVal;
        player.elevation = string.Empty + intVal;
    }

    public void OnTimingValueChange()
    {
        int intVal = Mathf.RoundToInt(m_timingSlider.value * 100f);

        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.timing = string.Empty + intVal;
        player.efficiency = string.Empty + intVal;
    }

    public void OnShotsValueChange()
    {
        int intVal = Mathf.RoundToInt(m_shotsSlider.value * 100f);
        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.shots = string.Empty + intVal;
    }

    public void OnSpeedValueChange()
    {
        int intVal = Mathf.RoundToInt(m_speedORspinSlider.value * 100f);
        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.runningSpeed = string.Empty + intVal;
    }

    public void OnVarietyValueChange()
    {
    }

    public void OnAccuracyValueChange()
    {
        int intVal = Mathf.RoundToInt(m_accuracySlider.value * 100f);
        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.accuracy = string.Empty + intVal;
    }

    public void OnFieldingValueChange()
    {
        // One slider value is spread over all four fielding stats. For example, 0.65 sets
        // dexterity, throws, reflexes and catching each to "65".
        int intVal = Mathf.RoundToInt(m_fieldingSlider.value*100f);

        CPlayer player = CGameSettings.PlayersList[CGameSettings.SelectedPlayerIndex];
        player.dexterity = string.Empty + intVal;
        player.throws = string.Empty + intVal;
        player.reflexes = string.Empty + intVal;
        player.catching = string.Empty + intVal;
    }

    /// <summary>
    /// The player data is serialized and written to the XML file before the page is removed.
    /// </summary>
    public void OnBackButtonClick()
    {
        string playerData = CUtilities.SerializeObject(CGameSettings.PlayersData, "CPlayersData");
        CUtilities.CreateXML("SaveData.xml", playerData);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PLAYERCARD_SCENE);
    }
}
