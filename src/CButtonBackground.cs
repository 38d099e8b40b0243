/*
 * Holds a reference to one button background sprite, assigned in the inspector.
 */
using UnityEngine;

public class CButtonBackground : MonoBehaviour {

    public UISprite m_ButtonBackgound;
}
