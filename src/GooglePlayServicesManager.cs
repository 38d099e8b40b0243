/// <summary>
/// Google Play games sign-in, made once the App42 login is complete. This build ships no Google
/// Play plugin, so the sign-in is only recorded.
/// </summary>
public class GooglePlayServicesManager
{
	private static GooglePlayServicesManager m_Instance;

	private bool m_bLoginRequested;

	public static GooglePlayServicesManager Insatance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GooglePlayServicesManager();
			}
			return m_Instance;
		}
	}

	public void GoogleplayLogin()
	{
		m_bLoginRequested = true;
		DebugUtils.Log("GooglePlayServicesManager: login requested " + m_bLoginRequested);
	}
}
