/*
 * Holds a list of difficulty levels alongside a list of integer values.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBatsnmanDifficultyData
{
    public List<CHitRegionTypes.DifficultyLevel> m_DifficultyLevel;
    public List<int> m_DifficultyValue;

    public CBatsnmanDifficultyData(){
}
}
