/*
 * Stores the text of an App42 email call result, or of its exception, for getResult. A success
 * response that is not an Email leaves the previous text unchanged.
 */
using System;
using com.shephertz.app42.paas.sdk.csharp.email;
using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
    public class EmailResponse: App42CallBack
    {
		private String result = string.Empty;
		
        public void OnSuccess (object email)
        {
			
			if (email is Email)
			{
				Email emailObj = (Email)email;
				
				result = emailObj.ToString();
				
			}
			
			
		}
		
		public void OnException(Exception e)
        {
			
			result = e.ToString();
            DebugUtils.Log("Exception : " + e);
		}
		
		
		
        public String getResult()
        {
	         return result;
        }
    }
}
