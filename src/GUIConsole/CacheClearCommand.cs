/*
 * Adds a console command labelled CacheClear when the component wakes. Running it empties Unity's
 * asset cache through Caching.CleanCache and then logs a confirmation line through ConsoleContext.
 */
using System.Text;
using UnityEngine;

namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/CacheClear")]
    public class CacheClearCommand : MonoBehaviour
    {


        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "CacheClear",
                Method = () =>
                {
                    DoCacheInfo();
                } });
        }


        void DoCacheInfo()
        {
            // The bool returned by CleanCache is ignored, so the confirmation is logged whether or
            // not clearing succeeded.
            Caching.CleanCache();
            var builder = new StringBuilder();
            builder.AppendFormat("Cache Cleared \n");            
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }  

    }
}
