/*
 * Sends analytics events through the App42 event service from a singleton. OnInstanceCreated
 * initializes the SDK with the key pair and builds the event service that both tracking methods
 * need. Each tracking call sends one property and value under an event name, with this object as
 * the callback. The response or exception is only written to the App42 console log.
 */
using UnityEngine;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.app42Event;
using com.shephertz.app42.paas.sdk.csharp.util;

using System.Collections.Generic;

public class ShephzMACalls : Singleton<ShephzMACalls>, ISingleton, App42CallBack {

	#region Variables

	//shephertz keys
	public const string m_strShepHertzAPIKey = "YOUR_APP42_API_KEY";
	public const string m_strShepHertzSecretKey = "YOUR_APP42_SECRET_KEY";

	private EventService eventService;

	#endregion Variables

	#region Constructor
	//! Constructor
	/*!
	Made singleton doesn't need a parameter
	*/ 
	private ShephzMACalls() {}
	#endregion Constructor

	#region Event_Methods
	public void OnInstanceCreated() {
		EnableShepzMAEventService();
	}

	//! Send IAP Event
	public void IAPEventCall(string PropertyName, string value){
		string EventName = "IAP_Purchase";

		Dictionary<string, object> DicData = new Dictionary<string, object>();
		DicData.Add(PropertyName, value);
		// eventService is null until EnableShepzMAEventService has run, so tracking calls must
		// follow OnInstanceCreated.
		eventService.TrackEvent(EventName, DicData, this);
	}

	//! Send Event
	public void EventTrack(string EventName, string PropertyName, string value){

		Dictionary<string, object> DicData = new Dictionary<string, object>();
		DicData.Add(PropertyName, value);
		eventService.TrackEvent(EventName, DicData, this);
	}

	//! Enable 42app Event Service
	public void EnableShepzMAEventService(){
		App42API.Initialize(m_strShepHertzAPIKey, m_strShepHertzSecretKey);
		eventService = App42API.BuildEventService();
		// Concatenating with string.Empty turns a null loggedInUser into an empty string.
		App42API.SetLoggedInUser (string.Empty + App42API.loggedInUser);
		App42API.EnableEventService(true);
		App42API.EnableAppStateEventTracking(true);
	}

	//! Event App42 Response From the post
	public void OnSuccess(object response)
	{
		App42Response eventResponse = (App42Response)response;
		App42Log.Console("App42Response Is : " + eventResponse);
	}
	public void OnException(System.Exception e) 
	{
		App42Log.Console ("Exception : " + e);
	}
	#endregion Event_Methods
}
