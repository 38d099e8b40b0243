namespace GUIConsole
{
    using System;
    using UnityEngine;

    /// <summary>
    /// The on-screen console. It shows only when the stored choice turns it on. Its input line runs
    /// an interpreter (the first word is the label, every word goes to the method) and its buttons
    /// run the commands by label.
    /// </summary>
    [AddComponentMenu("GUIConsole/ConsoleGUI")]
    public class ConsoleGUI : MonoBehaviour
    {
        private void Start()
        {
            enabled = PlayerPrefs.GetInt(ConsolePrefStore.Key, 0) == 1;
        }

        public void Disable()
        {
            PlayerPrefs.SetInt(ConsolePrefStore.Key, 0);
            enabled = false;
        }

        public void Submit(string a_strInput)
        {
            ConsoleContext context = ConsoleContext.Instance;
            context.Items.Add(new ConsoleItem(MessageType.Input, a_strInput));

            string[] words = a_strInput.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            foreach (ConsoleInterpreter interpreter in context.Interpreters)
            {
                if (interpreter.Label == words[0])
                {
                    interpreter.Method(words);
                    return;
                }
            }
            context.Items.Add(new ConsoleItem(MessageType.Error, "Unknown command: " + words[0]));
        }

        public void Press(string a_strLabel)
        {
            foreach (ConsoleCommand command in ConsoleContext.Instance.Commands)
            {
                if (command.Label == a_strLabel)
                {
                    command.Method();
                    return;
                }
            }
        }
    }
}
