using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace AssemblyCSharp
{
	/// <summary>
	/// App42 callback that keeps a text form of the latest result or error; getResult returns it,
	/// and it is empty until a callback runs.
	/// </summary>
	public class UserResponse : App42CallBack
	{
		private string result = string.Empty;
		
		public UserResponse () 
		{
		}
		
		//The OnSuccess method will be automatically called after successful execution of the service
		public void OnSuccess (Object user)
		{
		try {
			
			if(user is User)
			{
				User userObj = (User) user;
				result = userObj.ToString();
				
			}
			else
			{
				// Any result that is not a single User is cast to a user list, and only the first
				// user is kept.
				IList<User> userlist = (IList<User>) user;
				result = userlist[0].ToString();	
			}

		} catch (App42Exception ex) {
			
			result = ex.ToString();
			DebugUtils.Log ("App42Exception : " + ex);
		}
	}

	//The OnException method will be automatically called after occurrence on Exception
	public void OnException (Exception e)
	{
		result = e.ToString();
		DebugUtils.Log ("Exception : " + e);
	}
		
		public String getResult()
	{
		return result;
	}
}
}
