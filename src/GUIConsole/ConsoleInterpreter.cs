namespace GUIConsole
{
    using System;

    /// <summary>
    /// Console Interpreter.
    /// </summary>
    public class ConsoleInterpreter
    {
        /// <summary>
        /// The method to invoke when triggered.
        /// </summary>
        public Action<string[]> Method;

        /// <summary>
        /// The Command Label.
        /// </summary>
        public string Label = string.Empty;

        /// <summary>
        /// Help Info.
        /// </summary>
        public string Help = string.Empty;
    }
}
