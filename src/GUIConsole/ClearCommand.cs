/*
 * Registers a Clear command at Awake that empties the console's item list, removing every logged
 * line.
 */
namespace GUIConsole
{
    using UnityEngine;
    
    [AddComponentMenu("GUIConsole/Clear")]
    public class ClearCommand : MonoBehaviour
    {
        /// <summary>
        /// Unity Awake.
        /// </summary>
        private void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand
            {
                Label = "Clear",
                Method = () => { ConsoleContext.Instance.Items.Clear(); },
            });
        }
    }
}
