/*
 * Wraps one Java ad plugin object for Unity on Android. The static constructor fetches that object
 * once, and each call method forwards its arguments by Java method name to it. Off Android, the
 * constructor and every call method return early, so the Java object is never created or used
 * there. assignListeners attaches the callback methods to AdmofiAndroidManager events. Most
 * callbacks only log. The ready callback also posts a placement analytics action and forwards the
 * ID to CAdsManager.
 */
using System;
using UnityEngine;



public class AdmofiAndroid
{
    /// <summary>
    /// On Android, the static constructor sets this once; on other platforms it stays null. Each
    /// call method depends on its own platform check so it never calls through a null reference.
    /// </summary>
    private static AndroidJavaObject _plugin;

    /// <summary>
    /// The runtime runs this once, before the first use of any static member. Its platform test
    /// matches the one in each call method, so _plugin exists exactly where the calls go through.
    /// </summary>
    static AdmofiAndroid()
    {

        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: Constructor Called");

        // The using block disposes the Java class handle after the static instance call. The
        // returned object is kept in _plugin for every later call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin"))
        {
            _plugin = jc.CallStatic<AndroidJavaObject>("instance");
        }
    }

    /// <summary>
    /// This method has no platform check, and each += adds another delegate. Calling it twice
    /// therefore makes every handler run twice per event. Events raised before this runs do not
    /// reach these handlers.
    /// </summary>
    public static void assignListeners()
    {
        Debug.Log("AdmofiAndroid: assignListeners Called");
        AdmofiAndroidManager.updateOnLoad += onAdmAdLoadedEvent;

        AdmofiAndroidManager.updateOnReady += onAdmAdReadyEvent;

        AdmofiAndroidManager.updateOnCompl += onAdmCompletedEvent;

        AdmofiAndroidManager.updateOnClick += onAdmAdClickedEvent;

        AdmofiAndroidManager.updateOnNoAd += onAdmNoAdEvent;

        AdmofiAndroidManager.updateOnNoNetwork += onAdmErrorNoNetworkEvent;

        AdmofiAndroidManager.updateOnException += onAdmExceptionEvent;

        AdmofiAndroidManager.updateOnIllHttp += onAdmIllegalHttpStatusCodeEvent;

        AdmofiAndroidManager.updateOnAdmWalletTransactionSuccess += onAdmWalletTransactionSuccessEvent;

        AdmofiAndroidManager.updateOnAdmWalletGetStatus += onAdmWalletGetStatusEvent;

        AdmofiAndroidManager.updateOnAdmWalletException += onAdmWalletExceptionEvent;

        AdmofiAndroidManager.updateOnAdmWalletFailed += onAdmWalletFailedEvent;

    }
    /// <summary>
    /// The wallet callbacks only log. Amounts arrive as strings and are not parsed or stored here.
    /// </summary>
    public static void onAdmWalletTransactionSuccessEvent(string appID, string amount)
    {
        Debug.Log("AdmofiAndroid: OnAdmWalletTransactionSuccessEvent fired with appID::" + appID + " ::: " + amount);
    }
    public static void onAdmWalletGetStatusEvent(string appID, string amount)
    {
        Debug.Log("AdmofiAndroid: onAdmWalletGetStatusEvent fired with appID" + appID + " ::: " + amount);
    }
    public static void onAdmWalletExceptionEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmWalletExceptionEvent fired with appID" + appID);
    }
    public static void onAdmWalletFailedEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmWalletFailedEvent fired with appID" + appID);
    }

    public static void assignAppIDs(string mAppIDs)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: assignAppIDs Called");
        // A null is passed as the first Java argument, and the app IDs string goes second, so the
        // Java method must accept two arguments in that order.
        _plugin.Call("mInit", new object[] { null, mAppIDs });
    }

    public static void setpartnerid(string adPartnerID)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: setpartnerid called");
        _plugin.Call("setPartnerID", new object[] { adPartnerID });
    }

    public static void createBanner(string adUnitId, AdmofiAdPlacement position)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: createBanner called");
        // The placement enum is cast to int, so Java receives its numeric value rather than its
        // name. Changing the enum's numeric values changes what the plugin receives.
        _plugin.Call("showBannerAd", new object[] { adUnitId, (int)position });
    }

    public static void hideBanner(string adUnitId, bool shouldHide)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: hideBanner Called");
        _plugin.Call("hideBannerAd", new object[] { adUnitId, shouldHide });
    }

    public static void destroyBanner(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: destroyBanner Called");
        _plugin.Call("destroyBannerAd", new object[] { adUnitId });
    }


    public static void requestInterstitalAd(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("AdmofiAndroid: requestInterstitalAd Called");
        // This call and the show call below take the same ad unit ID string, which is how they
        // refer to one interstitial slot.
        _plugin.Call("requestInterstitalAd", new object[] { adUnitId });
    }

    public static void requestIncentiviseAd(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("AdmofiAndroid: requestIncentiviseAd Called");
        _plugin.Call("requestIncentiviseAd", new object[] { adUnitId });
    }

    public static void getWalletStatus(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("AdmofiAndroid: requestInterstitalAd Called");
        _plugin.Call("getWalletStatus", new object[] { adUnitId });
    }

    public static void addToWallet(string adUnitId, string currencyName, int amount)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("AdmofiAndroid: requestInterstitalAd Called");
        // The int amount is boxed into the argument array and reaches Java as an int. This side
        // makes no sign or range check, so zero or negative values pass through unchanged.
        _plugin.Call("addToWallet", new object[] { adUnitId, currencyName, amount });
    }

    public static void consumeFromWallet(string adUnitId, string currencyName, int amount)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("AdmofiAndroid: requestInterstitalAd Called");
        // Built the same way as addToWallet: ID, currency name, then amount. Any balance check is
        // left to the Java side.
        _plugin.Call("consumeFromWallet", new object[] { adUnitId, currencyName, amount });
    }

    public static void showInterstitalAd(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("Inside AdmofiAndroid Show Interstitial");
        // Pairs with requestInterstitalAd for the same ad unit ID. Nothing here checks that a
        // request or a ready callback came first.
        _plugin.Call("showInterstitalAd", new object[] { adUnitId });
    }

    public static void showIncentiviseAd(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("Inside AdmofiAndroid Show Incentivise");
        _plugin.Call("showIncentiviseAd", new object[] { adUnitId });
    }

    public static void onAdmAdLoadedEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmAdLoadedEvent fired with appID" + appID);
    }
    /// <summary>
    /// Beyond logging, this maps a known app ID to a placement label and posts a fill_received
    /// action for it. It then forwards the ID to CAdsManager whether or not the ID matched.
    /// </summary>
    public static void onAdmAdReadyEvent(string appID)
    {
        Debug.Log(" AdmofiAndroid inside unity: onAdmAdReadyEvent fired with appID" + appID);


        // Each test is an exact, case-sensitive string match, and the first match wins. An ID that
        // matches none posts no action but is still forwarded below. A null appID throws here
        // before the forward is reached.
        if (appID.Equals ("YOUR_ADMOFI_APP_ID_MAIN_MENU"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "Main Menu");
        }

        else if (appID.Equals ("YOUR_ADMOFI_APP_ID_GAME_EXIT"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "game exit");
        }

        else if (appID.Equals ("YOUR_ADMOFI_APP_ID_QUICK_MATCH_BATTING"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "Over Complete Quick Match batting");
        }

        else if (appID.Equals ("YOUR_ADMOFI_APP_ID_QUICK_MATCH_BOWLING"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "Over Complete Quick Match balling");
        }

        else if (appID.Equals ("YOUR_ADMOFI_APP_ID_WORLD_TOUR_BOWLING"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "Over Complete World Tour balling");
        }

        else if (appID.Equals ("YOUR_ADMOFI_APP_ID_WORLD_TOUR_BATTING"))
        {
            Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("fill_received", "Over Complete World Tour batting");
        }

        // Runs after the branch chain in every non-throwing case, so CAdsManager sees every ready
        // event that reaches this handler.
        CAdsManager.m_Instance.onAdmAdReadyEvent(appID);
    }
    /// <summary>
    /// The remaining callbacks only log. No retry, counter or state change follows no-network,
    /// HTTP-status, click, completion, no-ad or exception events.
    /// </summary>
    public static void onAdmErrorNoNetworkEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmErrorNoNetworkEvent fired with appID" + appID);
    }
    public static void onAdmIllegalHttpStatusCodeEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmIllegalHttpStatusCodeEvent fired with appID" + appID);
    }
    public static void onAdmAdClickedEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmAdClickedEvent fired with appID" + appID);
    }
    public static void onAdmCompletedEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmCompletedEvent fired with appID" + appID + "*******************");
    }
    public static void onAdmNoAdEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmNoAdEvent fired with appID" + appID);
    }
    public static void onAdmExceptionEvent(string appID)
    {
        Debug.Log("AdmofiAndroid: onAdmExceptionEvent fired with appID" + appID);
    }
}
