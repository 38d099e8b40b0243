/*
 * Holds a direction, angle and magnitude; the default constructor zeroes all three, and CCameraFSM
 * stores one on a bat-ball hit.
 */
using UnityEngine;

public class CCameraBallHitData 
{
    public Vector3 m_vDirection;
    public float m_fAngle;
    public float m_fMagnitude;

    public CCameraBallHitData()
    {
        m_vDirection = new Vector3(0f, 0f, 0f);
        m_fAngle = 0.0f;
        m_fMagnitude = 0.0f;
    }
    public CCameraBallHitData(Vector3 a_vDireciton,float a_fAngle,float a_fMagnitude)
    {
        m_vDirection = a_vDireciton;
        m_fAngle = a_fAngle;
        m_fMagnitude = a_fMagnitude;
    }
}
