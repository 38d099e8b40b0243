/*
 * Serializable pair of integers: a number of overs and a number of power play overs.
 */
using UnityEngine;

[System.Serializable]
public class COvers
{
    public int m_NumberOfOver;
    public int m_PowerPlayOver;
}
