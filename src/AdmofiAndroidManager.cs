/*
 * Receives ad and wallet callbacks as string arguments on a persistent GameObject and relays each
 * one to a static C# event of the same kind, so any script can subscribe without holding a
 * reference to this component. Awake renames the GameObject to the class name and keeps it across
 * scene loads, so a sender that addresses the object by name can find it. Every callback logs its
 * payload first, and logs a second line instead of raising when no handler is subscribed. The two
 * wallet callbacks receive one string packing an app ID and an amount, and split it before raising
 * their two-argument events.
 */
using System;
using UnityEngine;

public class AdmofiAndroidManager : MonoBehaviour
{
	/// <summary>
	/// A static constructor runs once, before the type is first used, so this line is logged once
	/// per process however many components exist.
	/// </summary>
	static AdmofiAndroidManager()
	{
		Debug.Log("AdmofiAndroidManager: Constructor Called");
	}

	public delegate void onRewardedVideoClosedEvent(string appID);

	public delegate void onAdmAdLoadedEvent(string appID);

	public delegate void onAdmErrorNoNetworkEvent(string appID);

	public delegate void onAdmExceptionEvent(string appID);

	public delegate void onAdmIllegalHttpStatusCodeEvent(string appID);

	public delegate void onAdmAdReadyEvent(string appID);

	public delegate void onAdmAdClickedEvent(string appID);

	public delegate void onAdmCompletedEvent(string appID);

	public delegate void onAdmNoAdEvent(string appID);

	public delegate void onAdmWalletTransactionSuccessEvent(string appID, string amount);

	public delegate void onAdmWalletGetStatusEvent(string appID, string amount);

	public delegate void onAdmWalletExceptionEvent(string appID);

	public delegate void onAdmWalletFailedEvent(string appID);

	/// <summary>
	/// These events are static, so every instance raises the same handler lists, and a handler
	/// stays attached across scene loads until its owner removes it.
	/// </summary>
	public static event AdmofiAndroidManager.onAdmAdLoadedEvent updateOnLoad;

	public static event AdmofiAndroidManager.onAdmAdReadyEvent updateOnReady;

	public static event AdmofiAndroidManager.onAdmErrorNoNetworkEvent updateOnNoNetwork;

	public static event AdmofiAndroidManager.onAdmExceptionEvent updateOnException;

	public static event AdmofiAndroidManager.onAdmIllegalHttpStatusCodeEvent updateOnIllHttp;

	public static event AdmofiAndroidManager.onAdmAdClickedEvent updateOnClick;

	public static event AdmofiAndroidManager.onAdmCompletedEvent updateOnCompl;

	public static event AdmofiAndroidManager.onAdmNoAdEvent updateOnNoAd;

	public static event AdmofiAndroidManager.onAdmWalletTransactionSuccessEvent updateOnAdmWalletTransactionSuccess;

	public static event AdmofiAndroidManager.onAdmWalletGetStatusEvent updateOnAdmWalletGetStatus;

	public static event AdmofiAndroidManager.onAdmWalletExceptionEvent updateOnAdmWalletException;

	public static event AdmofiAndroidManager.onAdmWalletFailedEvent updateOnAdmWalletFailed;

	public static event AdmofiAndroidManager.onRewardedVideoClosedEvent rewardedVideoClosedEvent;

	private void Awake()
	{
		// GetType().ToString() yields "AdmofiAndroidManager" for this class in the global
		// namespace; a subclass would rename the object to its own type name instead.
		base.gameObject.name = base.GetType().ToString();
		// Keeps the GameObject alive across scene changes, so callbacks arriving after a scene
		// load still find a receiver.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public void onAdmAdLoaded(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmAdLoaded Fired --" + appId);
		// A null event means no handler is subscribed; the callback is then only logged and not
		// stored, so a callback that arrives before anyone subscribes is lost. The other single-ID
		// callbacks below follow the same pattern.
		if (AdmofiAndroidManager.updateOnLoad != null)
		{
			AdmofiAndroidManager.updateOnLoad(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnLoad is empty--" + appId);
		}
	}

	public void onAdmAdReady(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmAdReadyEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnReady != null)
		{
			AdmofiAndroidManager.updateOnReady(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnReady is empty--" + appId);
		}
	}

	public void onAdmErrorNoNetwork(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmErrorNoNetworkEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnNoNetwork != null)
		{
			AdmofiAndroidManager.updateOnNoNetwork(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnNoNetwork is empty--" + appId);
		}
	}

	public void onAdmException(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmException Fired " + appId);
		if (AdmofiAndroidManager.updateOnException != null)
		{
			AdmofiAndroidManager.updateOnException(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnException is empty " + appId);
		}
	}

	public void onAdmIllegalHttpStatusCode(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmIllegalHttpStatusCodeEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnIllHttp != null)
		{
			AdmofiAndroidManager.updateOnIllHttp(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnIllHttp is empty--" + appId);
		}
	}

	public void onAdmAdClicked(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmAdClickedEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnClick != null)
		{
			AdmofiAndroidManager.updateOnClick(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnClick is empty--" + appId);
		}
	}

	public void onAdmCompleted(string appId)
	{
		Debug.Log("*************AdmofiAndroidManager: onAdmCompletedEvent Fired--" + appId + "*******************");
		if (AdmofiAndroidManager.updateOnCompl != null)
		{
			AdmofiAndroidManager.updateOnCompl(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnCompl is empty--" + appId);
		}
	}

	public void onAdmNoAd(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmNoAdEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnNoAd != null)
		{
			AdmofiAndroidManager.updateOnNoAd(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnNoAd is empty--" + appId);
		}
	}

	public void onAdmWalletTransactionSuccess(string data)
	{
		Debug.Log("AdmofiAndroidManager: onAdmWalletTransactionSuccessEvent Fired--" + data);
		// The payload is split only when someone is subscribed; otherwise it is only logged.
		if (AdmofiAndroidManager.updateOnAdmWalletTransactionSuccess != null)
		{
			string appID = string.Empty;
			string amount = string.Empty;
			string[] separator = new string[]
			{
				"_admw_"
			};
			// With StringSplitOptions.None, empty pieces are kept: "abc_admw_50" gives ["abc",
			// "50"], and "_admw_50" gives ["", "50"], so appID is empty and amount is "50".
			string[] array = data.Split(separator, StringSplitOptions.None);
			// With no separator (one piece) or with more than one separator (three or more
			// pieces), both values stay empty strings, and the handlers are still raised with
			// them.
			if (array != null && array.Length == 2)
			{
				appID = array[0];
				amount = array[1];
			}
			AdmofiAndroidManager.updateOnAdmWalletTransactionSuccess(appID, amount);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletTransactionSuccess is empty--" + data);
		}
	}

	public void onAdmWalletGetStatus(string data)
	{
		Debug.Log("AdmofiAndroidManager: onAdmWalletGetStatusEvent Fired--" + data);
		// Unlike the transaction callback, this one also checks data for null; a null payload goes
		// to the log branch and the event is not raised.
		if (AdmofiAndroidManager.updateOnAdmWalletGetStatus != null && data != null)
		{
			string appID = string.Empty;
			string amount = string.Empty;
			string[] separator = new string[]
			{
				"_admw_"
			};
			string[] array = data.Split(separator, StringSplitOptions.None);
			if (array != null && array.Length == 2)
			{
				appID = array[0];
				amount = array[1];
			}
			AdmofiAndroidManager.updateOnAdmWalletGetStatus(appID, amount);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletGetStatus is empty--" + data);
		}
	}

	public void onAdmWalletException(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmWalletExceptionEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnAdmWalletException != null)
		{
			AdmofiAndroidManager.updateOnAdmWalletException(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletException is empty--" + appId);
		}
	}

	public void onAdmWalletFailed(string appId)
	{
		Debug.Log("AdmofiAndroidManager: onAdmWalletFailedEvent Fired--" + appId);
		if (AdmofiAndroidManager.updateOnAdmWalletFailed != null)
		{
			AdmofiAndroidManager.updateOnAdmWalletFailed(appId);
		}
		else
		{
			Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletFailed is empty--" + appId);
		}
	}
}
