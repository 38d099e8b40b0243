/*
 * Sends a button message that carries this component's integer id as its only argument, either to
 * the target alone or to every object under the target.
 */
using UnityEngine;

public class CButtonEvent : UIButtonMessage
{
    #region MEMBER VARIABLES
    public int m_id;
    #endregion

    #region UNITY FUNCTIONS
    public override void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;

        // Without an assigned target the message goes to this object itself.
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            var allTransforms = target.GetComponentsInChildren<Transform>();

            for (int a_iValue = 0, a_iMaxValue = allTransforms.Length; a_iValue < a_iMaxValue; ++a_iValue)
            {
                var t = allTransforms[a_iValue];
                // Objects without a matching method are skipped because DontRequireReceiver is
                // set.
                t.gameObject.SendMessage(functionName, m_id, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage(functionName, m_id, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion
}
