/*
 * Adds two console commands when the component wakes. EnableConsole stores 1 under
 * ConsolePrefStore.Key in PlayerPrefs, so the flag persists between sessions. Disable Console
 * finds the object tagged console and calls Disable on its ConsoleGUI.
 */
using System.Text;
using UnityEngine;


namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/EnableConsoleCommand")]
    public class EnableConsoleCommand : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "EnableConsole",
                Method = () =>
                {
                    Do();
                } });
						ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "Disable Console",
								Method = () =>
								{
										DoDisable();
								} });
        }

        void Do()
        {
            // The flag is stored as an int; what reads it lies outside these files.
            PlayerPrefs.SetInt(ConsolePrefStore.Key,1);
            var builder = new StringBuilder();
            builder.AppendFormat("Console stored in prefs");
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }

				void DoDisable()
				{
						GameObject findConsole = GameObject.FindGameObjectWithTag("console");	
						ConsoleGUI myConsole = findConsole.GetComponent<ConsoleGUI>();
						
						// Disable is skipped when the tagged object has no ConsoleGUI component.
						if(myConsole != null)
						myConsole.Disable();
				}
    }
}
