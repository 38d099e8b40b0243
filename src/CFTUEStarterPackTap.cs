/*
 * Starter pack tap page that forwards each tap to the one callback last passed to SetListener.
 */
using UnityEngine;
using System;

public class CFTUEStarterPackTap : CUIPage
{
    private System.Action m_Listner = null;

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.FTUE_STARTER_PACK_TAP;
    }

    public void SetListener(System.Action aListener)
    {
        m_Listner = aListener;
    }

    public void OnTapped()
    {
        m_Listner();
    }
}
