using UnityEngine;

/// <summary>
/// This script was added to TeamStrengthImage Object.
/// This class displays the Team Strength Container and hide it.
/// </summary>
public class CDisplayTeamStrength : MonoBehaviour {

	public UIPanel teamStrengthContainer; //  TeamStrengthContainer.
	BoxCollider boxCollider;

	/// <summary>
	/// The collider starts off so it blocks background clicks only while the panel is shown.
	/// </summary>
	void Awake(){
		if(teamStrengthContainer) {
			boxCollider = teamStrengthContainer.gameObject.GetComponent<BoxCollider>();
		}
		if(boxCollider != null && boxCollider.enabled) {
			boxCollider.enabled = false;
		}
	}

	/// <summary>
	/// This method displays the Team Strength Container
	/// </summary>
	public void DisplayTeamStrength ()
	{
		// Toggles the panel, and the click-blocking collider follows its state.
		if(!teamStrengthContainer.gameObject.activeInHierarchy) {
			teamStrengthContainer.gameObject.SetActive(true);
			BackgroundInteractionOff(true);
		} 
		else if (teamStrengthContainer.gameObject.activeInHierarchy) {
			teamStrengthContainer.gameObject.SetActive(false);
			BackgroundInteractionOff(false);
		}
	}

	void BackgroundInteractionOff(bool turnOff) {
		if(boxCollider != null) {
			boxCollider.enabled = turnOff;
		}
	}

	/// <summary>
	/// This method is for back button.
	/// </summary>
	public void OnBackButtonClicked(){

		// The collider is left as it is here, so it may stay on after going back.
		teamStrengthContainer.gameObject.SetActive (false);
	}
}
