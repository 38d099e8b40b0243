using UnityEngine;

/// <summary>
/// The batting page's shot direction stick. The knob follows the drag within m_Radius of its rest
/// point and tells m_Target (the CBattingControlPage it sits in) through
/// OnPressJoystics, OnHowerJoystics and OnResetJoystics, passing the knob object.
/// </summary>
public class UIJoyStick : MonoBehaviour
{
	public GameObject m_Target;
	public float m_Radius = 100f;

	void OnPress(bool a_bPressed)
	{
		if (a_bPressed)
		{
			Send("OnPressJoystics");
		}
		else
		{
			transform.localPosition = Vector3.zero;
			Send("OnResetJoystics");
		}
	}

	void OnDrag(Vector2 a_Delta)
	{
		Vector3 l_Position = transform.localPosition + new Vector3(a_Delta.x, a_Delta.y, 0f);
		l_Position.z = 0f;
		if (l_Position.magnitude > m_Radius)
		{
			l_Position = l_Position.normalized * m_Radius;
		}
		transform.localPosition = l_Position;
		Send("OnHowerJoystics");
	}

	private void Send(string a_strMessage)
	{
		m_Target.SendMessage(a_strMessage, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
