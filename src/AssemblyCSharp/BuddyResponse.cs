/*
 * Receives App42 buddy call results and stores a string form for getResult to return. Both
 * callbacks overwrite the same field, so it holds the text from whichever callback ran last.
 */
using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.buddy;
using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
    public class BuddyResponse: App42CallBack
    {
        //Called on successfull API request
        private String result = string.Empty;
           
        public void OnSuccess (object buddy)
        {
            // Set before the cast so the raw response text is already stored.
            result = buddy.ToString();
             try
             {
             if (buddy is Buddy)
             {
                Buddy BuddyObj = (Buddy)buddy;

                    result = BuddyObj.ToString();
                 

                   
             }else
             {
                 // Any response that is not a Buddy is treated as a list, and only the first
                 // buddy's text is kept.
                 IList<Buddy> BuddyObj = (IList<Buddy>)buddy;
                 result = BuddyObj[0].ToString();
             }
             }catch(App42Exception e)
             {
                 result = e.ToString();
                 DebugUtils.Log("App42Exception : " + e);
             }
   
        }

        //Called on App42 Exception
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
