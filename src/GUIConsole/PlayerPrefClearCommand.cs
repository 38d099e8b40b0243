/*
 * Adds a console command labelled PlayerPrefs Clear when the component wakes. Running it wipes
 * every PlayerPrefs entry and logs a confirmation.
 */
using System.Text;
using UnityEngine;

namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/PlayerPrefClearCommand")]
    public class PlayerPrefClearCommand : MonoBehaviour
    {


        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "PlayerPrefs Clear",
                Method = () =>
                {
                    DoClear();
                } });
        }


        void DoClear()
        {
            // DeleteAll removes every key, including the console flag set by EnableConsole and the
            // issueOnLastLogin value.
            PlayerPrefs.DeleteAll();
            var builder = new StringBuilder();
            builder.AppendFormat("PlayerPrefs Cleared");            
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }  

    }
}
