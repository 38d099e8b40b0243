/*
 * Builds analytics events as string-keyed dictionaries and sends them through
 * DMOAnalytics.SharedAnalytics under event names such as "game_action", "payment_action" or
 * "timing". Each sending method resolves a player id from UserManager, then fills fields whose
 * keys come from the private enum member names. Most of them also write the JSON to the debug log
 * before sending, and several read the player level or balances from CUserInventory. Most methods
 * return early on PC builds, as reported by CDebugSettings; the ad placement post does not check.
 */
using UnityEngine;
using Disney.DMOAnalytics;
using System;
using System.Collections.Generic;
using MiniJSON;




public class IXVANIAEventPost : Singleton<IXVANIAEventPost>,ISingleton
{

	
	#region UserInfo_Event_Values
	/// <summary>
	/// Member names are turned into dictionary keys with ToString(), so renaming a member changes
	/// the key that is sent.
	/// </summary>
	private enum eFields_User_Info {
		user_info,
		user_id,
		user_id_domain,
		device_id,
	}
	#endregion

	
	#region PlayerInfo_Event_Values
	private enum eFields_Player_Info {
		player_id,
		player_name,
		user_id,
		user_id_domain,
		level,
		gold,
		silver,
		soft_currency,
		hard_currency,
		score,
		slots_total,
		slots_free,
		cards_owned,
		inventory,
		message
	}
	#endregion

	
	#region PageView_Event_Values
	private enum eFields_Page_View {
		player_id,
		device_id,
		location,
		page_url,
		message,
	}
	#endregion

	
	#region AdAction_Event_Values
	private enum eFields_Ad_Action {
		method,
		device_id,
		player_id,
		action,
		context,
		type,
	}
	#endregion

	
	#region NavigationAction_Event_Values
	private enum eFields_Navigation_Action {
		player_id,
		device_id,
		button_pressed,
		from_location,
		to_location,
		page_url,
		target_url
	}
	#endregion

	
	#region InAppCurrency_Event_Values
	/// <summary>
	/// Shared by the payment and in-app currency events; item_id and item_count are nested in their
	/// own dictionary under the item key.
	/// </summary>
	private enum eFields_Payment_Action 
	{
		context,
		level,
		
		player_id,
		device_id,		
		item_id,		
		currency,		
		amount,		
		total_item_count,	
		item_count,	
		amount_paid,	
		type,		
		subtype,
		item,		
		balance,		
		objective_id,	
		objective_description,
		achievement_id,
		achievement_description,
		message
	}
	#endregion

	
	#region Game_Action_Event_Values
	private enum eFields_Game_Action 
	{
		context,
		level,
		
		action,
		type,
		player_id,
		device_id,
		elapsed_time,
		player_count
	}
	#endregion

	
	#region Timings_Action_Event_Values
	private enum eFields_Timings_Action
	{
		player_id,
		location,
		path_name,
		context,
		elapsed_time,

	}
	#endregion
	
	#region Test_Impressions_Values
	private enum eFields_Test_Impression
	{
		player_id,
		test,		
		variant,		
		control
	}
	#endregion
	
	private IXVANIAEventPost()
	{
	}
	
	public void OnInstanceCreated ()
	{

	}
	
	#region UserInfo_Event
	public void PostUserInfo ()
	{
	}
	
	#endregion

	#region PlayerInfo_Event
	public void PostPlayerInfo ()
	{
	}
	#endregion

	#region Post AdInfo Event
	public void PostAdAction  (string a_placement, string a_offer, 
	                           string a_type,string a_GrossRevenue , string a_Currency, string a_PageURL, 
	                           string a_URL, string a_Message)
	{
		
	}
	#endregion
	
	#region Post AdInfo Event
	/// <summary>
	/// Has no PC-build check, and the type value is a_type with a fixed prefix.
	/// </summary>
	public void PostAdPlacementAction  (string a_action,string a_type)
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
		
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Ad_Action.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Ad_Action.device_id.ToString(),SystemInfo.deviceUniqueIdentifier);
		dictionary.Add(eFields_Ad_Action.method.ToString(),"game_action");
		dictionary.Add(eFields_Ad_Action.context.ToString(),"ad");
		dictionary.Add(eFields_Ad_Action.action.ToString(),a_action);
		dictionary.Add(eFields_Ad_Action.type.ToString(),"admofi _"+a_type);

		
		// Logged under "game_action" rather than an ad-specific event name, with method and
		// context fixed to "game_action" and "ad".
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("game_action", dictionary);
	}
	
	
	#endregion
	
	#region PageView
	public void PostPageView  (string a_PageUrl, string a_location)
	{
		
	}
	#endregion
	
	#region PaymentAction
	
	public void PostPaymentInfo(string a_itemId,string a_ItemCount, string a_price, string a_currency, string a_type)
	{
		// Returns before any work on PC builds, so no event is built or sent there.
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		string l_Id = string.Empty;
		// A null user name falls back to "Unregistered_User", while an empty one is sent as is;
		// the same fallback appears in every post that sends a player id.
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		Dictionary<string,System.Object> l_ItemVals = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Payment_Action.player_id.ToString(),l_Id);
		// The level is added as the profile's numeric PlayerLevel, not as text.
		dictionary.Add(eFields_Payment_Action.level.ToString(),Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel);
		dictionary.Add(eFields_Payment_Action.currency.ToString(),a_currency);
		dictionary.Add(eFields_Payment_Action.context.ToString(),"in_app");
		// Each key is added only once here, since Dictionary.Add throws on a repeated key.
		dictionary.Add(eFields_Payment_Action.amount_paid.ToString(),ParsePrice(a_price));
		l_ItemVals.Add(eFields_Payment_Action.item_id.ToString(),a_itemId);
		l_ItemVals.Add(eFields_Payment_Action.item_count.ToString(),a_ItemCount);
		
		dictionary.Add(eFields_Payment_Action.item.ToString(),l_ItemVals);
		
		dictionary.Add(eFields_Payment_Action.type.ToString(),a_type);
		
		// The whole dictionary is serialized with MiniJSON only for the debug log; the event
		// itself is sent as the dictionary.
		DebugUtils.Log("########PostPaymentInfo = "+Json.Serialize(dictionary),(int)DebugFlag.INFO,DebugCategory.USER4);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("payment_action", dictionary);
	}
	
	/// <summary>
	/// Tries float.Parse with the invariant culture on each suffix of the string, from the whole
	/// string down, and stops at the first that parses: "$4.99" fails at index 0 and gives 4.99 at
	/// index 1. The result is returned negated, so "$4.99" yields -4.99. Text ending in non-numeric
	/// characters, such as "4.99 USD", never parses and yields 0, as does an empty string.
	/// </summary>
	public float ParsePrice(string a_Price)
	{
		float l_price = 0;
		
		bool l_bSuccessInConversting = false;
		for(int i = 0 ; i< a_Price.Length;i++)
		{
			string toConvert = a_Price.Substring(i);
			DebugUtils.Log("Substring starting from i = "+i + " substring = "+toConvert,(int)DebugFlag.ALL,DebugCategory.ALL);
			l_bSuccessInConversting = false;
			
			
			try 
			{
				l_price = float.Parse(toConvert, System.Globalization.CultureInfo.InvariantCulture);
				l_bSuccessInConversting = true;
				break;
			}
			catch(Exception)
			{
				l_bSuccessInConversting = false;
				l_price = 0;
			}
		}
		
		
		if(l_bSuccessInConversting)
		{
			
			return l_price*-1;
		}	
		return 0;
		
	}
	#endregion
	
	#region In_App_Currency_Events
	/// <summary>
	/// The sign and presence of amount depend on a_Switch, while item, subtype, level, context,
	/// balance and message are always added.
	/// </summary>
	public void PostInAppCurrencyInfo (string a_currency, string a_amount, string a_type,string a_Durable, string a_context,
	                                   string a_bal,string a_lvl , int a_Switch,string a_itemid,string a_itemCount,string a_message="")
	{
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		
		
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		Dictionary<string,System.Object> l_Item = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Payment_Action.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Payment_Action.currency.ToString(),a_currency);
		dictionary.Add(eFields_Payment_Action.type.ToString(),a_type);
		
		// Switch values 0 to 2 send the amount negated, 3 to 5 send it as parsed, and 6 sends the
		// original string only if it parses. Any other value, or a failed parse for 6, sends no
		// amount and an empty item dictionary. Branches 0 to 5 use float.Parse with the current
		// culture, which throws on non-numeric text.
		if(a_Switch == 0)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount)*-1);
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
			
			
		}
		else  if(a_Switch == 1)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount)*-1);
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
			
		}
		else  if(a_Switch == 2)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount)*-1);
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
		}
		else  if(a_Switch == 3)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount));
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
		}
		else  if(a_Switch == 4)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount));
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
		}
		else  if(a_Switch == 5)
		{
			dictionary.Add(eFields_Payment_Action.amount.ToString(),float.Parse(a_amount));
			l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
			l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
		}
		else if(a_Switch == 6)
		{
			float abc = 0;
			if(float.TryParse(a_amount,out abc))
			{
				dictionary.Add(eFields_Payment_Action.amount.ToString(),a_amount);
				l_Item.Add(eFields_Payment_Action.item_id.ToString(),a_itemid);
				l_Item.Add(eFields_Payment_Action.item_count.ToString(),a_itemCount);
			}
		}
		
		dictionary.Add(eFields_Payment_Action.item.ToString(),l_Item);
		
		dictionary.Add(eFields_Payment_Action.subtype.ToString(),a_Durable);
		dictionary.Add(eFields_Payment_Action.level.ToString(),Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel);
		dictionary.Add(eFields_Payment_Action.context.ToString(),a_context);
		// The balance is also parsed with float.Parse and throws if a_bal is not numeric.
		dictionary.Add(eFields_Payment_Action.balance.ToString(),float.Parse(a_bal));
		dictionary.Add(eFields_Payment_Action.message.ToString(),a_message);
		
		
		
		DebugUtils.Log("########PostInAppCurrencyInfo = "+Json.Serialize(dictionary),(int)DebugFlag.INFO,DebugCategory.USER4);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("in_app_currency_action", dictionary);
		
	}

	#endregion
	
	#region Game_Action_Event
	public void PostGameActions(string a_Context, string a_Action,string a_Type, string a_Message,
	                            string a_Level, string a_Number)
	{
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		dictionary.Add(eFields_Game_Action.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Game_Action.context.ToString(),a_Context);
		dictionary.Add(eFields_Game_Action.action.ToString(),a_Action);
		dictionary.Add("type",a_Type);
		dictionary.Add("message",a_Message);
		// The level text is parsed as a float and truncated, so "3.7" becomes 3.
		dictionary.Add(eFields_Game_Action.level.ToString(),(int)float.Parse(a_Level));
		
		DebugUtils.Log("########PostGameAction = "+Json.Serialize(dictionary),(int)DebugFlag.INFO,DebugCategory.USER4);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("game_action", dictionary);
		
	}
	#endregion
	
	#region Navigation_Action_Events
	/// <summary>
	/// No debug JSON log is written for navigation events.
	/// </summary>
	public void PostNavigationAction(string a_ButtonPressed, string a_FrmLocation, string a_ToLocation, string a_TargetUrl)
	{
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Navigation_Action.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Navigation_Action.button_pressed.ToString(),a_ButtonPressed);
		dictionary.Add(eFields_Navigation_Action.from_location.ToString(),a_FrmLocation);
		dictionary.Add(eFields_Navigation_Action.to_location.ToString(),a_ToLocation);
		dictionary.Add(eFields_Navigation_Action.page_url.ToString(),a_TargetUrl);
		// page_url and target_url both receive a_TargetUrl.
		dictionary.Add(eFields_Navigation_Action.target_url.ToString(),a_TargetUrl);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("navigation_action", dictionary);
	}


	#endregion
	
	#region Test_Impression
	
	/// <summary>
	/// a_control is added as an integer value, the other fields as strings.
	/// </summary>
	public void PostTestImpression(string a_test, string a_variant, int a_control)
	{
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Test_Impression.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Test_Impression.test.ToString(),a_test);
		dictionary.Add(eFields_Test_Impression.variant.ToString(),a_variant);
		dictionary.Add(eFields_Test_Impression.control.ToString(),a_control);
		
		DebugUtils.Log("########PostTestImpression = "+Json.Serialize(dictionary),(int)DebugFlag.INFO,DebugCategory.USER4);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("test_impression", dictionary);
	}
	#endregion
	
	#region Timings
	/// <summary>
	/// The elapsed time is added as the float given, with no conversion; context and card id
	/// default to empty strings.
	/// </summary>
	public void PostTimings (string a_location, float a_Time_In_Milisecond, string a_context ="", string a_cardId="")
	{
		
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			return;
		}
		string l_Id = string.Empty;
		if(Singleton<UserManager>.Instance.UserName == null)
		{
			l_Id ="Unregistered_User";
		}
		else 
		{
			l_Id=Singleton<UserManager>.Instance.UserName;
		}
		Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();
		dictionary.Add(eFields_Timings_Action.player_id.ToString(),l_Id);
		dictionary.Add(eFields_Timings_Action.location.ToString(),a_location);
		// The path_name field carries a_cardId.
		dictionary.Add(eFields_Timings_Action.path_name.ToString(),a_cardId);
		
		dictionary.Add(eFields_Timings_Action.context.ToString(),a_context);
		dictionary.Add(eFields_Timings_Action.elapsed_time.ToString(),a_Time_In_Milisecond);
		
		DebugUtils.Log("########PostTimings = "+Json.Serialize(dictionary),(int)DebugFlag.INFO,DebugCategory.USER4);
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext ("timing", dictionary);
	}
	#endregion
	
	/// <summary>
	/// Reports a currency change as a durable event with switch 5, so the amount keeps its sign.
	/// The balance is the profile's Dust for "silver", Gold for "gold", and "1" for any other
	/// currency; the item id is a match id from CEventsManager, and the count is "1".
	/// </summary>
	public void WdsInAppCurrency(string a_currency, string a_amount, string a_type,string a_context,string message ="")
	{
		string l_balance = string.Empty;
		if( a_currency == "silver")
		{
			l_balance  		=string.Empty+ Singleton<CUserInventory>.Instance.UserProfile.Dust;
		}
		else if(a_currency == "gold")
		{
			l_balance  		=string.Empty+ Singleton<CUserInventory>.Instance.UserProfile.Gold;
		}
		else 
		{
			l_balance = "1";
		}
		string l_ItemId = MBSingleton<CEventsManager>.Instance.GetUniqueMatchId();
		PostInAppCurrencyInfo(a_currency,a_amount,a_type,"durable",a_context,l_balance,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,5,l_ItemId,"1",message);
	}
}
