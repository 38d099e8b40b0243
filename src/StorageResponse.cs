using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Callback for storage writes whose answer nothing waits for; it only logs the outcome.
/// </summary>
class StorageResponse : App42CallBack
{
	public StorageResponse()
	{
	}

	public void OnSuccess(object response)
	{
		DebugUtils.Log("StorageResponse.OnSuccess " + response, 3, DebugCategory.ALL);
	}

	public void OnException(System.Exception ex)
	{
		DebugUtils.Log("StorageResponse.OnException " + ex.Message, 3, DebugCategory.ALL);
	}
}
