// Stand-in for the local-notification plugin: scheduled notifications are kept in LocalNotifier.Scheduled, none is shown.
using System.Collections.Generic;

public class LocalNotifier
{
	public class Notification
	{
		public int id;
		public string icon;
		public string title;
		public string message;
		public long delaySeconds;
	}

	public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();

	public static void Notify(int a_id, string a_icon, string a_title, string a_message, long a_delaySeconds)
	{
		Scheduled[a_id] = new Notification { id = a_id, icon = a_icon, title = a_title, message = a_message, delaySeconds = a_delaySeconds };
	}

	public static void CancelNotification(int a_id) { Scheduled.Remove(a_id); }
}
