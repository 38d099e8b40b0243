/*
 * Adds a console command labelled Avoid Login when the component wakes. Running it writes the
 * string "1" under the PlayerPrefs key issueOnLastLogin and echoes that to the console.
 */
using System.Text;
using UnityEngine;

namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/PlayerPrefAvoidForceLogin")]
    public class PlayerPrefAvoidForceLogin : MonoBehaviour
    {


        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "Avoid Login",
                Method = () =>
                {
                    DoClear();
                } });
        }


        void DoClear()
        {
            // Stored with SetString, not SetInt, so any reader must fetch it as a string.
            PlayerPrefs.SetString("issueOnLastLogin","1");
            var builder = new StringBuilder();
            builder.AppendFormat("PlayerPrefs IssueOnLastLogin 1");            
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }  

    }
}
