// Stand-in for the App42 SDK: the user service (accounts, passwords, sessions, profile), served by the in-process backend.
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	/// <summary>
	/// Only MALE is defined in this stub, unlike App42's UserGender, which also has FEMALE.
	/// </summary>
	public enum UserGender
	{
		MALE
	}

	public class User : App42Response
	{
		public class Profile
		{
			internal Dictionary<string, string> m_values = new Dictionary<string, string>();

			public Profile(User a_user)
			{
				if (a_user != null) a_user.m_profile = this;
			}

			public void SetFirstName(string a_value) { m_values["firstName"] = a_value; }
			public void SetLastName(string a_value) { m_values["lastName"] = a_value; }
			public void SetSex(UserGender a_value) { m_values["sex"] = a_value.ToString(); }
			public void SetMobile(string a_value) { m_values["mobile"] = a_value; }
			public void SetHomeLandLine(string a_value) { m_values["homeLandLine"] = a_value; }
			public void SetOfficeLandLine(string a_value) { m_values["officeLandLine"] = a_value; }
			public void SetCity(string a_value) { m_values["city"] = a_value; }
			public void SetState(string a_value) { m_values["state"] = a_value; }
			public void SetCountry(string a_value) { m_values["country"] = a_value; }
		}

		internal string m_userName, m_email, m_sessionId;
		internal bool m_forceClearCache, m_forceClearData;
		internal Profile m_profile;

		public string GetUserName() { return m_userName; }
		public string GetEmail() { return m_email; }
		public string GetSessionId() { return m_sessionId; }
		public bool GetForceClearCache() { return m_forceClearCache; }
		public bool GetForceClearData() { return m_forceClearData; }
		public override string ToString() { return "User " + m_userName + " <" + m_email + ">"; }
	}

	public class UserService
	{
		static void Require(params string[] a_values)
		{
			// The SDK checks its arguments before sending, and throws at once.
			if (a_values.Any(string.IsNullOrEmpty)) throw new App42Exception("Parameter can not be null or blank.", 400, 1400);
		}

		public void CreateUser(string a_userName, string a_password, string a_email, App42CallBack a_callBack)
		{
			Require(a_userName, a_password, a_email);
			App42Backend.Call(a_callBack, () => App42Backend.CreateUser(a_userName, a_password, a_email));
		}

		public void Authenticate(string a_userName, string a_password, App42CallBack a_callBack)
		{
			Require(a_userName, a_password);
			App42Backend.Call(a_callBack, () => App42Backend.Authenticate(a_userName, a_password));
		}

		public void AuthenticateWithAdditionalData(string a_userName, string a_password, App42CallBack a_callBack)
		{
			Authenticate(a_userName, a_password, a_callBack);
		}

		public void ChangeUserPassword(string a_userName, string a_oldPassword, string a_newPassword, App42CallBack a_callBack)
		{
			Require(a_userName, a_oldPassword, a_newPassword);
			App42Backend.Call(a_callBack, () => App42Backend.ChangePassword(a_userName, a_oldPassword, a_newPassword));
		}

		public void ResetUserPassword(string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.ResetPassword(a_userName));
		}

		public void Logout(string a_sessionId, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Logout(a_sessionId));
		}

		public void GetUser(string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateUser(a_userName, null));
		}

		public void GetAllUsers(App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.AllUsers());
		}

		public void LockUser(string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateUser(a_userName, u => u.Locked = true));
		}

		public void UnlockUser(string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateUser(a_userName, u => u.Locked = false));
		}

		public void UpdateEmail(string a_userName, string a_email, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateEmail(a_userName, a_email));
		}

		public void DeleteUser(string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.DeleteUser(a_userName));
		}

		public void CreateOrUpdateProfile(User a_user, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => a_user == null
				? throw new App42Exception("Parameter 'user' can not be null.", 400, 1400)
				: App42Backend.UpdateUser(a_user.m_userName, u => u.Profile = a_user.m_profile == null ? u.Profile : new Dictionary<string, string>(a_user.m_profile.m_values)));
		}

		public void UpdateForceClearCache(string a_userName, bool a_value, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateUser(a_userName, u => u.ForceClearCache = a_value));
		}

		public void UpdateForceClearData(string a_userName, bool a_value, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UpdateUser(a_userName, u => u.ForceClearData = a_value));
		}
	}
}
