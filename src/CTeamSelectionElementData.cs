using UnityEngine;

public class CTeamSelectionElementData : MonoBehaviour {

    public bool m_IsTeamSelectable = false;
    public int m_TeamID;
    public UILabel m_lblTeamName;
	public GameObject LockPanel;
	public UILabel m_SilverLockAmount;
	public int m_SilverAmount;
	AnimatedButton m_thisButton;
	AnimatedButton m_PurchaseButton;
	Color m_pressed;
	Color m_normal;
	Color m_hover;
	Color m_disabled;
	// Use this for initialization
	void  Awake () 
    {
		m_thisButton = this.GetComponent<AnimatedButton> ();
		// LockPanel must carry an AnimatedButton, or the purchase hook has no button to add to.
		m_PurchaseButton = LockPanel.GetComponent<AnimatedButton>();
		//Setting pressed, normal and hover colors

		m_pressed = m_thisButton.pressed;
		m_normal = m_thisButton.defaultColor;
		m_hover = m_thisButton.hover;
		m_disabled = m_thisButton.disabledColor;
		//Setting pressed, normal and hover colors

        m_IsTeamSelectable = true;
    }


	/// <summary>
	/// Delegates are appended, so adding the same one twice makes it fire twice per click.
	/// </summary>
	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		m_thisButton.onClick.Add (aEventDelegate);
	}


	public void AddEventDelegateToPurchase(EventDelegate aEventDelegate)
	{
		m_PurchaseButton.onClick.Add (aEventDelegate);
	}

	//Making a team non selectable if already slected by user before
	public void SetTeamToNotSelectable(){
		// Acts only when the team was already marked not selectable; it then shows the normal
		// colour without hover and turns the button off.
		if (m_IsTeamSelectable == false) 
		{
			m_thisButton.SetDefaultColorImmediately = m_normal;
			m_thisButton.hover = m_normal;
			m_thisButton.enabled = false;
		}
	}

	//Setting the teams color to selected when user hold the click on the team to select it
	internal void SetTeamSelectedColorToSelected()
	{
		// Every colour method below does nothing once m_IsTeamSelectable is false, so a locked
		// team keeps its state.
		if (m_IsTeamSelectable == true) 
		{
			m_thisButton.SetDefaultColorImmediately = m_pressed;
			m_thisButton.hover = m_pressed;
		}
	}
	//Setting the teams color to selected when user hold the click on the team to select it
	
	//Resetting the teams color to normal state when user selects another team
	internal void ResetTeamSelectedColorToNormal()
	{
		if (m_IsTeamSelectable == true) 
		{
			m_thisButton.SetDefaultColorImmediately = m_normal;
			m_thisButton.hover = m_hover;
		}
	}
	//Resetting the teams color to normal state when user selects another team

	//Setting the opponent teams color to disabled color state until it is selected
	internal void SetOpponentTeamColorToDisabled()
	{
		// Turns the button off as well as greying it; ResetOpponentTeamColorToNormal is the only
		// method here that turns it back on.
		if (m_IsTeamSelectable == true) 
		{
			m_thisButton.SetDefaultColorImmediately = m_disabled;
			m_thisButton.hover = m_disabled;
			m_thisButton.enabled = false;
		}
	}
	//Setting the opponent teams color to disabled color state until it is selected

	//If the opponent team gets deselected then setting its color to normal state by reversing above function above
	internal void ResetOpponentTeamColorToNormal()
	{
		if (m_IsTeamSelectable == true) 
		{
			m_thisButton.SetDefaultColorImmediately = m_normal;
			m_thisButton.hover = m_hover;
			m_thisButton.enabled = true;
		}
	}
	//If the opponent team gets deselected then setting its color to normal state by reversing above function above
}
