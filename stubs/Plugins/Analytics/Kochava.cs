// Stand-in for the Kochava SDK: standard events are recorded in Kochava.Events, nothing is sent.
using System.Collections.Generic;

public enum FireEventType { LevelComplete, Purchase }

public class FireEventParameters
{
	public FireEventParameters(FireEventType a_type) { eventType = a_type; }

	public FireEventType eventType;
	public string userId;
	public string contentId;
	public string contentType;
	public string currency;
	public float price;
	public string quantity;
	public string level;
}

public class Kochava
{
	public static readonly List<FireEventParameters> Events = new List<FireEventParameters>();

	public static void FireEventStandard(FireEventParameters a_parameters) { Events.Add(a_parameters); }
}
