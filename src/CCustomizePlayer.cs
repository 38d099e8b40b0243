/*
 * Builds a player model and switches its extra objects on or off by skill type.
 * MakeWholeBodyByParts always builds the batsman model first, then lets SetActiveObject show the
 * fielder or the bowler set from m_lstGameObject. If no model detail is assigned, it only logs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCustomizePlayer : CObjectBehaviour
{
    public CPlayerModel m_PlayerModelDetail;
    public List<CActiveObject> m_lstGameObject;

    public CPlayerModel PlayerModelDetail {
        get {
            return m_PlayerModelDetail;
        }
    }

    public void MakeWholeBodyByParts()
    {
        if (PlayerModelDetail != null)
        {
            PlayerModelDetail.MakeBatsmanPlayerModel();

            // Skill types other than Bowler and Fielder leave every object's active state as it
            // was.
            switch (PlayerModelDetail.m_SkillType)
            {
                case CPlayerModel.ESkillType.Bowler:                    
                    SetActiveObject(false);
                    break;

                case CPlayerModel.ESkillType.Fielder:
                    SetActiveObject(true);
                    break;                
            }
        }
        else
        {
            DebugUtils.Log("Player Model is NULL can't make Model", 0, DebugCategory.ALL);
        }
    }

    /// <summary>
    /// An object is shown when its m_Active flag matches a_bActive: true for the fielder model,
    /// false for the bowler model.
    /// </summary>
    public void SetActiveObject(bool a_bActive)
    {
        foreach (CActiveObject a in m_lstGameObject)
        {
            a.m_Object.SetActive(a.m_Active == a_bActive);
        }

    }
}
