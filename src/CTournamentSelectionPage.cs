/*
 * Page with empty handlers for tournament selection and the back button.
 */
using UnityEngine;

public class CTournamentSelectionPage : CUIPage 
{
	public void OnTournamentSelection() {}
	public void OnBackButtonClick() {}
}
