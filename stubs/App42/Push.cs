// Stand-in for the App42 SDK push service and its Unity push plugin: messages are recorded by the in-process backend and reach this device's listener when it is the target.
using System;

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
	public enum DeviceType
	{
		ANDROID
	}

	public class PushNotificationService
	{
		public void StoreDeviceToken(string a_userName, string a_deviceToken, DeviceType a_deviceType, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.StoreDeviceToken(a_userName, a_deviceToken));
		}

		public void SendPushMessageToUser(string a_userName, string a_message, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SendPush("user", a_userName, a_message, DateTime.UtcNow));
		}

		public void SendPushMessageToAll(string a_message, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SendPush("all", null, a_message, DateTime.UtcNow));
		}

		public void SendPushMessageToAppGroup(string a_groupName, string a_message, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SendPush("group", a_groupName, a_message, DateTime.UtcNow));
		}

		public void ScheduleMessageToUser(string a_userName, string a_message, DateTime a_time, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SendPush("user", a_userName, a_message, a_time.ToUniversalTime()));
		}
	}
}

public interface App42NativePushListener
{
	void onDeviceToken(string a_deviceToken);
	void onMessage(string a_message);
	void onError(string a_error);
	void onGeoTransition(string a_geoProps);
}

public static class App42Push
{
	public static void setApp42PushListener(App42NativePushListener a_listener) { App42Backend.PushListener = a_listener; }

	// Registration gives this device its token, handed to the listener on a later frame as the plugin does.
	public static void registerForPush(string a_projectNo)
	{
		App42Backend.Enqueue(() => App42Backend.PushListener?.onDeviceToken(App42Backend.DeviceToken));
	}

	public static string getLastPushMessage() { return App42Backend.LastPushMessage; }
	public static bool isNotificationClicked() { return false; }
	public static void removeGeoFence(string a_requestId) { App42Backend.Record("removeGeoFence", a_requestId); }
}
