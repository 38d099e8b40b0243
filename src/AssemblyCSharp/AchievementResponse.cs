  /*
   * Receives App42 achievement call results through the App42CallBack interface and keeps text for
   * the caller to read. Success handling tells a single Achievement from a list by type, and only
   * OnException writes the stored text.
   */
  using System;
    using System.Collections.Generic;
    using com.shephertz.app42.paas.sdk.csharp.achievement;
    using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
    public class AchievementResponse : App42CallBack
    {
        private String result = string.Empty;

        public void OnSuccess(object response)
        {
            if (response is Achievement)
            {
                Achievement achievement = (Achievement)response;               

            }
            else
            {
                // Get List of Achievement objects
                IList<Achievement> achievementList = (IList<Achievement>)response; 

            }

        }

        public void OnException(Exception e)
        {

            // GetResult returns this text, which stays empty until an exception arrives.
            result = e.ToString();
            DebugUtils.Log("Exception : " + e);
        }


        public string GetResult()
        {
            return result;
        }

    }
}
