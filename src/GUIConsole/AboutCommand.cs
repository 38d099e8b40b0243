/*
 * Registers an About command with the shared console at Awake. Triggering it writes the Text field
 * to the console output.
 */
namespace GUIConsole
{
    using UnityEngine;

    [AddComponentMenu("GUIConsole/About")]
    public class AboutCommand : MonoBehaviour
    {
        [Multiline]
        public string Text =
@"
GUIConsole by Sample Author 2013 
A free console application template for Unity3d. 
www.console.example 
";

        /// <summary>
        /// Unity Awake.
        /// </summary>
        private void Awake()
        {
            // Text is read each time the command runs, so edits made after Awake still show.
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand
                {
                    Label = "About",
                    Method = () => { ConsoleContext.Instance.LogOutput(this.Text); },
                });
        }
    }
}
