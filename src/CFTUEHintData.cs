/*
 * Serializable records that pair a tutorial hint enum value with either a GameObject name or a
 * display style, so they can be set in lists on CFTUEManager.
 */
using UnityEngine;

[System.Serializable]
public class CFTUEHintScaleData
{   
	public CFTUEManager.eFTUEUIScaleHint m_Hint;
    public string m_GameObjectName;
}

[System.Serializable]
public class CFTUEHintsPageData
{    
    public enum ShowStyle
    {
        Once,
        Multiple
    }

    public CFTUEManager.eFTUEUIHintPage m_Hint;
    public ShowStyle m_ShowStyle = ShowStyle.Once;
    public bool m_ShowOnce;
}
