/*
 * Inspector-serialized settings for one tutorial step: the object to show, whether time pauses,
 * and which widgets to lift.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CFTUEBlackoutHighlightData
{
	public GameObject m_Object;
    public CUIPage.EUIPageId m_WidgetContainingPageId;
	public List<string> m_strWidgetToAdjustList;
	public bool m_pauseGame;
}
