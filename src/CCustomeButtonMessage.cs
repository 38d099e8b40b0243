/*
 * Sends functionName with m_teamType as its argument to the target, or to it and every descendant
 * when includeChildren is set. Receivers without that method are skipped.
 */
using UnityEngine;

public class CCustomeButtonMessage : UIButtonMessage
{
  public CGameSettings.ETeams m_teamType;

    public override void Send()
    {
        // Nothing is sent without a function name, and a null target falls back to this object.
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            Transform[] transforms = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, m_teamType, SendMessageOptions.DontRequireReceiver);
            }
        }
        else target.SendMessage(functionName,m_teamType, SendMessageOptions.DontRequireReceiver);
    }
}
