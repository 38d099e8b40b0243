/*
 * A selectable logo tile. It keeps a reference to itself so that page code can name this field as
 * the argument of a toggle-change callback, and it lets callers attach further handlers to its
 * toggle.
 */
using UnityEngine;


public class CNameYourTeamLogoUI : CObjectBehaviour {
	
	public int m_logoId;
	public UISprite m_logoImage;
	public UIToggle m_ToggleButton;
	public CNameYourTeamLogoUI m_SelfInstance;
	// Use this for initialization
	
	public void Start () {
		m_SelfInstance = this;
	}

	protected override void OnStart(){
		base.OnStart();
		m_SelfInstance = this;
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		
		m_ToggleButton.onChange.Add(aEventDelegate);
	}
}
