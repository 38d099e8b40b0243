/*
 * Adds a console command that toggles a configured GameObject's active state. Awake registers it,
 * or disables the component when no object is assigned, and Start applies m_InitialState.
 */
namespace GUIConsole
{
    using UnityEngine;
    
    [AddComponentMenu("GUIConsole/GameObjectActive")]
    public class GameObjectActiveCommand : MonoBehaviour
    {
        /// <summary>
        /// The Gameobject.
        /// </summary>
        [SerializeField]
        private GameObject m_Gameobject;
        
        [SerializeField]
        private bool m_InitialState;
        
        private bool m_CurrentState;

        /// <summary>
        /// Unity Awake.
        /// </summary>
        private void Awake()
        {
            if (this.m_Gameobject == null)
            {
                // A disabled component gets no Start, which would otherwise use the missing
                // object.
                this.enabled = false;
                return;
            }
            
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand
                {
                    Label = "Toggle " + this.m_Gameobject.name,
                    Method = () => 
                    { 
                        // Applies the stored state, then inverts it. With m_InitialState true,
                        // Start activates the object, the first toggle sets it active again, and
                        // the second deactivates it.
                        this.m_Gameobject.SetActive(this.m_CurrentState);
                        this.m_CurrentState = !this.m_CurrentState;
                    },
                });
        }

        /// <summary>
        /// Unity Start.
        /// </summary>
        private void Start()
        {
            this.m_CurrentState = this.m_InitialState;
            this.m_Gameobject.SetActive(this.m_CurrentState);
        }
    }
}
