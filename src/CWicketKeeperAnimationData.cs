/*
 * Plain data linking a keeper animation to catch, throw and stump frames and a catch position.
 */
using UnityEngine;

public class CWicketKeeperAnimationData
{
    public CAnimationEnums.WicketKeeperAnimation m_Animation;

    public int m_iCatchFrameNumber;

    public int m_iThrowFrameNumber;

    public int m_iStumpFrameNumber;

    public Vector3 m_vCatchPosition;
}
