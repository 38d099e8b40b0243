/*
 * Shows or hides this popup by switching its own GameObject's active state.
 */
using UnityEngine;

public class CPromoPurchaseUnSuccessPopup : CObjectBehaviour
{
	public void ActivatePopup()
    {
        gameObject.SetActive( true );
    }

    public void DeactivatePopup()
    {
        gameObject.SetActive( false );
    }
}
