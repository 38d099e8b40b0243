/*
 * Lazily created singleton that schedules and cancels local notifications through LocalNotifier,
 * using a fixed title and launcher icon name.
 */
using UnityEngine;

public class CLocalNotificationManager
{
	static CLocalNotificationManager m_Instance;
	private const string iconName = "ic_launcher";
	
	public static CLocalNotificationManager  p_GetInstance
	{
		get
		{
			if (m_Instance == null) 
				m_Instance = new CLocalNotificationManager ();
			return m_Instance;
		}
	}

	public void ClearAllTheNotifications()
	{
	}
	
	/// <summary>
	/// Cancels only the single id given, 0 by default.
	/// </summary>
	public void CancelAllNotifications(double a_id = 0)
	{
		LocalNotifier.CancelNotification((int) a_id);
	}
	
	public void NotifyPlayerTrainingCompleted(string a_PlayerName, int level, double a_DelayTime, double a_id =0)
	{
		// Bumps a counter kept in PlayerPrefs, but the notification itself is scheduled with a_id;
		// the delay is truncated to a whole long.
		PlayerPrefs.SetInt("NotificationID",PlayerPrefs.GetInt("NotificationID")+1);
		LocalNotifier.Notify((int) a_id, iconName, "ICC Pro Cricket 2015", a_PlayerName + " trained to level " + level + ".", (long) a_DelayTime);
		
	}
	
	public void NotifyUpgradedToTier(string a_PlayerName, int a_Tier, double a_DelayTime, double a_id =0)
	{
		PlayerPrefs.SetInt("NotificationID",PlayerPrefs.GetInt("NotificationID")+1);
		LocalNotifier.Notify((int) a_id, iconName, "ICC Pro Cricket 2015", a_PlayerName + " has Successfully Upgraded to " + a_Tier, (long) a_DelayTime);
		
	}
	
	public void NotifyInactiveForNumberOfDays(int a_AlertAfterDays = 10)
	{
		// Always uses id 0; the delay is days times 86400, the seconds in a day, so the default of
		// 10 gives 864000.
		LocalNotifier.Notify(0, iconName, "ICC Pro Cricket 2015", "Your players are waiting. Lead them to victory.", (long) (a_AlertAfterDays * 86400));
	}
}
