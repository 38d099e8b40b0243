/*
 * For a bowler tier and batsman tier pairing, holds float weights for hit outcomes (perfect,
 * imperfect, missed, edged) and for lofted versus grounded shots.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CBattingAIData
{
    public CIGModelPlayer.EPlayerTier m_eBowlerType;
    public CIGModelPlayer.EPlayerTier m_eBatsmanType;
    public float m_PerfectHit;
    public float m_ImperfectHit;
    public float m_Missed;
    public float m_Edged;
    public float m_LoftedShot;
    public float m_GroundedShot;

    public CBattingAIData() { }
}
