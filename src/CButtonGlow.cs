using UnityEngine;

/// <summary>
/// Glow that starts hidden and is toggled on request.
/// </summary>
public class CButtonGlow : MonoBehaviour
{
    // Public references used in the inspector
    public UISprite m_GlowSprite;

    public void Start(){
        m_GlowSprite.enabled = false;
    }

    // displays the Glow
    public void DisplayGlow()
    {
        m_GlowSprite.enabled = true;
    }
	
    // Sets the Glow component as off
    public void ResetGlow()
    {
        m_GlowSprite.enabled = false;
    }
}
