/*
 * Holds one selectable team tile. Awake stores the tile in m_Instance so an EventDelegate
 * parameter can hand the tile itself to a handler by field name.
 */
using UnityEngine;

public class CWorldCupTeamDetails : CObjectBehaviour 
{
	public int m_TeamID;
	public UISprite m_TeamFlag;
	public UILabel m_TeamName;
	public UILabel m_TeamRank;
	public UIToggle m_ToggleButton;
	public CWorldCupTeamDetails m_Instance;

	public void Awake()
	{
		m_Instance = this;
	}

	protected override void OnStart ()
	{
		base.OnStart ();
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		m_ToggleButton.onChange.Add (aEventDelegate);
	}
}
