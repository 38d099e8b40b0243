/*
 * A component whose Awake is empty, so it registers no console command.
 */
namespace GUIConsole
{
    using UnityEngine;
    
    [AddComponentMenu("GUIConsole/FullScreen")]
    public class FullScreenCommand : MonoBehaviour
    {
        /// <summary>
        /// Unity Awake.
        /// </summary>
        private void Awake()
        {
        }
    }
}
