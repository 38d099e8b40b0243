/*
 * Adds a console command labelled Logout when the component wakes. Running it logs the user out
 * through the UserManager singleton and then prints a confirmation to the console.
 */
using System.Text;
using UnityEngine;



namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/LogoutCommand")]
    public class LogoutCommand : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "Logout",
                Method = () =>
                {
                    Logout();
                } });
        }

        void Logout()
        {
            // The actual logout is handed to UserManager; this class only reports it.
            Singleton<UserManager>.Instance.Logout();
            var builder = new StringBuilder();
            builder.AppendFormat("Player Logged Out");            
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }
    }
}
