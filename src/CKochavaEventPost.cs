/*
 * Sends purchase and level-complete events to the Kochava SDK from a lazily created singleton,
 * tagging each with the current user name, or "Unregistered_User" when none is set.
 */
using UnityEngine;
using System;

public class CKochavaEventPost : Singleton<CKochavaEventPost>,ISingleton
{

	private CKochavaEventPost()
	{
	}
	
	public void OnInstanceCreated ()
	{

	}

	public void PostPaymentInfo(string a_itemId,string a_ItemCount, float a_price, string a_currency, string a_type)
	{
		// Any exception while building or firing the purchase event is logged and swallowed, so a
		// failed post never reaches the caller.
		try{
			string l_Id = string.Empty;
			if(Singleton<UserManager>.Instance.UserName == null)
			{
				l_Id ="Unregistered_User";
			}
			else 
			{
				l_Id=Singleton<UserManager>.Instance.UserName;
			}
			Kochava.FireEventStandard(new FireEventParameters(FireEventType.Purchase) {
				userId = l_Id,
				contentId = a_itemId,
				contentType = a_type,
				currency = a_currency,
				price = a_price,
				quantity = a_ItemCount
			}
			);
		}catch(Exception e)
		{
			Debug.Log("CKochavaEventPost : "+e.Message);
		}
	}
	
	public void PostLevel ()
	{
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		// Unlike the purchase post, this call has no try/catch; the player level is sent as a
		// string.
		Kochava.FireEventStandard(new FireEventParameters(FireEventType.LevelComplete) {
			userId = l_Id,
			level  =Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString()
		}
		);
	}

}
