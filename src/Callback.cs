/*
 * Stores the text of the last App42 success result or exception in one static string that every
 * instance shares.
 */
using com.shephertz.app42.paas.sdk.csharp;
using System;

public class Callback : App42CallBack
{
	public static string response = string.Empty;

	public Callback(){}

	public void OnSuccess(System.Object obj)
	{
		response = obj.ToString();
	}

	public void OnException(Exception ex)
	{
		DebugUtils.Log("EDITEOR---" + ex.ToString ());
		response = ex.ToString();
	}
}
