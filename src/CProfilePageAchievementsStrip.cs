/*
 * Component holding a single label reference for an achievements strip.
 */
using UnityEngine;

public class CProfilePageAchievementsStrip : CObjectBehaviour {

    public UILabel m_AchievementsLabel;
}
