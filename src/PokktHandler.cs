using UnityEngine;


/// <summary>
/// Receives single-string messages per ad event, logs them, and credits coins on coin responses.
/// </summary>
public class PokktHandler : MBSingleton<PokktHandler>, ISingleton
{
	private bool isPokktVideoAvailable;
	private bool isPokktOfferWallAvailable;
	


	/*
	 * App Start. 
	 */
	public void OnInstanceCreated()
	{
		DebugUtils.Log("=====PokktHandler instance created", 11, DebugCategory.ALL);
		isPokktVideoAvailable = false;
		isPokktOfferWallAvailable = false;
	}

	//Testing
	public bool IsOfferWallAvailable()
	{
		// Returns false whatever the availability flags hold.
		return false;
	}
	
	public bool IsVideoAvalable()
	{
		return false;
	}

	/*
	 * Call this method only before launching the Offerwall,
	 * as we need to track only installs resulting from the Offerwall,
	 * We need the response in CampaignAvailabilityEvent method.
	 * If there is an install available, mark "isPokktOfferWallAvailable = true".
	 */
	public void CheckOfferwallCampaign() 
	{
		DebugUtils.Log("****CheckOfferwallCampaign not available", 12, DebugCategory.ALL);	
	}

	/*
	 * Call this method on game launch and after showing the OfferWall,
	 * Response at CoinResponseWithTransIdEvent.
	 */
	public void GetPendingCoins()
	{
		DebugUtils.Log("****GetPendingCoins not available", 12, DebugCategory.ALL);
	}

	// Get Ad Engagements Offer Wall. To be used if no fixed asset values are provided or only some asset(and not all) have fixed value.
	public void GetOfferWall()
	{
		DebugUtils.Log("****GetOfferWall not available", 12, DebugCategory.ALL);
   	}
	
	// Get Offer Wall with your fixed asset values. Use when all assets values will be same, like 20 gold coins and 10 dCash for ALL offers.
	public void GetOfferWallWithFixedValue(string _assetValue)
	{
		DebugUtils.Log("****GetOfferWallWithFixedValue not available", 12, DebugCategory.ALL);
	}

	
	// Get Videos
	public void GetVideo()
	{
		DebugUtils.Log("****GetVideo not available", 12, DebugCategory.ALL);
	}	

	// Get Non-Incentivised Videos
	public void GetVideoNonIncentivised()
	{
		DebugUtils.Log("****GetVideoNonIncentivised not available", 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	// SEND EVENTS TO UNITY FROM POKKT SDK /////////
	//-----------------------------------------------

	#region Video Events

	//-----------------------------------------------
	//VideoClosed Handler
	//a_msg Non-Incentivised / Incentivised

	public void VideoClosedEvent(string a_msg) {
		DebugUtils.Log("****VideoClosedEvent = " + a_msg, 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	//VideoDisplayed Handler
	//a_msg Non-Incentivised / Incentivised

	public void VideoDisplayedEvent(string a_msg) {
		DebugUtils.Log("****VideoDisplayedEvent = " + a_msg, 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	//VideoSkipped Handler
	//a_msg Non-Incentivised / Incentivised

	public void VideoSkippedEvent(string a_msg) {
		DebugUtils.Log("****VideoSkippedEvent = " + a_msg, 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	//VideoCompleted Handler
	//a_msg Non-Incentivised / Incentivised

	public void VideoCompletedEvent(string a_msg) {
		DebugUtils.Log("****VideoCompletedEvent = " + a_msg, 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	//VideoGratified 
	//a_msg Non-Incentivised / Incentivised

	public void VideoGratifiedEvent(string a_msg) {
		DebugUtils.Log("****VideoGratifiedEvent = " + a_msg, 12, DebugCategory.ALL);
	}

	//-----------------------------------------------
	//ShowIntent Handler
	//a_msg actionUrl

	public void ShowIntentEvent(string a_msg) {		
		DebugUtils.Log("****ShowIntentEvent = " + a_msg, 12, DebugCategory.ALL);	
	}

	//-----------------------------------------------
	//DownloadCompleted
	//a_msg Non-Incentivised / Incentivised

	public void DownloadCompletedEvent(string a_msg) {
		DebugUtils.Log("****DownloadCompletedEvent = " + a_msg, 12, DebugCategory.ALL);	
		// Marks a video ready once a download finishes; DownloadFailedEvent clears it.
		isPokktVideoAvailable = true;
	}

	//-----------------------------------------------
	//DownloadFailed
	//a_msg error message

	public void DownloadFailedEvent(string a_msg) {
		isPokktVideoAvailable = false;
		DebugUtils.Log("****DownloadFailedEvent = " + a_msg, 12, DebugCategory.ALL);	
	}

	#endregion

	//-----------------------------------------------
	//Coin Response Event
	//Incentivisation
	//a_msg = Coins generated for corresponding offer amt

	public void CoinResponseEvent(string a_msg) {
		DebugUtils.Log("****CoinResponseEvent = " + a_msg, 12, DebugCategory.ALL);	
		// int.Parse throws on non-numeric or out-of-range text, so nothing is credited or synced
		// then.
		int coins = int.Parse(a_msg);
		CGameFSM.Instance.AddGoldAndDust(coins, 0);
		// Runs after crediting so the profile update includes the new coins.
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile); 
	}


	//-----------------------------------------------
	//Coin Response with transaction Id
	//Pending offers will be responded with this call, along with transactionId. Parse transactionId and corresponding coins.
	//a_msg = OfferAmt + ", " + TransactionId 
	public void CoinResponseWithTransIdEvent(string a_msg) {
		// Splitting on both comma and space with empty entries removed turns "20, abc" into ["20",
		// "abc"].
		string[] vals = a_msg.Split(new char[]{',',' '}, System.StringSplitOptions.RemoveEmptyEntries);
		string coinReward = vals[0];
		// Needs at least two tokens; a message without a transaction id throws here before any
		// coins are added.
		string transactionId = vals[1];
		int coins = int.Parse(coinReward);
		CGameFSM.Instance.AddGoldAndDust(coins, 0);
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile); 
		// Logged only after crediting, so a failed parse leaves no log of the message.
		DebugUtils.Log("****CoinResponseWithTransIdEvent = " + a_msg, 12, DebugCategory.ALL);	
	}

	//-----------------------------------------------
	//Coin Response failed
	//Sometimes BE will send failure response to notify SDK that there are no coins for currency that user interacted with
	//a_msg = error message

	public void CoinResponseFailedEvent(string a_msg) {
		DebugUtils.Log("****CoinResponseFailedEvent = " + a_msg, 12, DebugCategory.ALL);		
	}

	//-----------------------------------------------
	//campaignAvailableHandler 
	//campaigns available
	//a_msg = Yes/No  

	public void CampaignAvailabilityEvent(string a_msg) {
		DebugUtils.Log("****CampaignAvailabilityEvent = " + a_msg, 12, DebugCategory.ALL);				
		// Set true whatever a_msg says, including "No".
		isPokktOfferWallAvailable = true;
	}


	//-----------------------------------------------
	//-----------------------------------------------
	//offerwallClosedHandler 
	//offerwall closed by the user.

	public void OfferwallClosedEvent(string a_msg) {
		DebugUtils.Log("****OfferwallClosedEvent = " + a_msg, 12, DebugCategory.ALL);	
	}
}
