/*
 * Holds the data for one delivery: positions, mapping factors, no-ball, swing and side flags, and
 * setters that also pass changes on.
 */
using System;
using UnityEngine;
[Serializable]
/// <summary>
/// C bowling data.
/// Holds the bowling data of ball
/// </summary>
public class CBowlingData
{
    public enum EBowlingSide
    {
        OverTheWicket,
        RoundTheWicket
    };

    public Vector3 startPosition;
    private Vector3 bouncePosition;
    public Vector3 endPosition;
    private CPlayerBowling bowlingAttributes=new CPlayerBowling();
	
    public float xMappingFactor;
    public float zMappingFactor;
	
    public bool isNoBall;
    public bool isInswing;
    public EBowlingSide bowlingSide;
    private float m_spinAngle;
	
    public Vector3 BouncePosition
    {
        get { return bouncePosition; }
        // Every set also passes the new bounce to SetBowlerPositionRegion together with the
        // current bowling animation.
        set
        {
            bouncePosition = value;
            CGameModuleHandler.Instance.SetBowlerPositionRegion(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation, value);
        }
    }
    public CPlayerBowling BowlingAttributes
    {
        get { return bowlingAttributes; }
        // Copies the values into the existing instance instead of replacing it; Ability goes to
        // m_fSpin, and a negative Ability clears isInswing, so -0.5 gives false and 0 gives true.
        set
        {
            bowlingAttributes.m_fSpeed = value.Speed;
            bowlingAttributes.m_fSpin = value.Ability;
            bowlingAttributes.m_fAccuracy = value.Accuracy;
            if (value.Ability < 0)
                isInswing = false;
            else
                isInswing = true;
        }
    }
    public float SpinAngle
    {
        get { return m_spinAngle; }
        set { m_spinAngle = value; }
    }
}
