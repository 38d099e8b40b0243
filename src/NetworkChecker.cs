using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Checks in the background, one check at a time, whether the backend host answers, and tells
/// NetworkManager through EventManager: NetworkConnectionGained or NetworkConnectionLost when the
/// status changed, NetworkConnectionCheckComplete when it did not.
/// </summary>
public class NetworkChecker : MBSingleton<NetworkChecker>
{
	/// <summary>
	/// Seconds between two checks.
	/// </summary>
	private const float CHECK_INTERVAL = 10f;

	private static readonly HttpClient s_HttpClient = new HttpClient { Timeout = System.TimeSpan.FromSeconds(15) };

	private bool m_bConnectionStatus;
	private bool m_bIsChecking;
	private bool m_bHasCheckedOnce;

	public bool ConnectionStatus
	{
		get { return m_bConnectionStatus; }
	}

	public override void Initialize()
	{
		m_bConnectionStatus = Application.internetReachability != NetworkReachability.NotReachable;
		m_bHasCheckedOnce = false;
	}

	public void StartNetworkCheck()
	{
		if (m_bIsChecking)
		{
			return;
		}
		m_bIsChecking = true;
		StartCoroutine(CheckNetwork());
	}

	private IEnumerator CheckNetwork()
	{
		if (m_bHasCheckedOnce)
		{
			yield return new WaitForSeconds(CHECK_INTERVAL);
		}
		m_bHasCheckedOnce = true;

		Task<bool> check = IsBackendReachable();
		while (!check.IsCompleted)
		{
			yield return null;
		}

		bool wasConnected = m_bConnectionStatus;
		m_bConnectionStatus = check.Result;
		m_bIsChecking = false;

		if (m_bConnectionStatus == wasConnected)
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.NetworkConnectionCheckComplete);
		}
		else if (m_bConnectionStatus)
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.NetworkConnectionGained);
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.NetworkConnectionLost);
		}
	}

	/// <summary>
	/// Reachable means the device has a network and a HEAD request to the backend host answers 200.
	/// </summary>
	private static async Task<bool> IsBackendReachable()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		try
		{
			using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, CDebugSettings.Instance.m_strBackendHostURL))
			using (HttpResponseMessage response = await s_HttpClient.SendAsync(request))
			{
				return response.StatusCode == System.Net.HttpStatusCode.OK;
			}
		}
		catch (System.Exception)
		{
			return false;
		}
	}
}
