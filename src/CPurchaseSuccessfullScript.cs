/*
 * Shows a purchase confirmation by appending the given text, empty by default, to a fixed success
 * sentence.
 */
using UnityEngine;

public class CPurchaseSuccessfullScript : MonoBehaviour {

	public	UILabel	m_OkButtonLabel;
	public	UILabel	m_PurchaseSuccessfulMsg;

	public void ShowPurchaseSuccessfulPopup ( string MsgToAppand = "" )
	{
		string message = "You Have Successfully Purchased ";
		m_PurchaseSuccessfulMsg.text = message + MsgToAppand;
	}
}
