/*
 * Plain data pair holding a world position and a time value.
 */
using UnityEngine;

public class CBallPositionNTime
{
    public Vector3 m_position;
    public float m_time;
}
