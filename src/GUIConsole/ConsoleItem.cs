namespace GUIConsole
{
    using UnityEngine;

    /// <summary>
    /// Represents an item in the Console. 
    /// </summary>
    public struct ConsoleItem
    {
        /// <summary>
        /// The Text.
        /// </summary>
        private readonly string _text;

        /// <summary>
        /// The Formatted Text.
        /// </summary>
        private readonly string _formatted;

        /// <summary>
        /// The Message type.
        /// </summary>
        private readonly MessageType _type;

        /// <summary>
        /// The Color.
        /// </summary>
        private readonly Color _color;

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIConsole.ConsoleItem"/> struct.
        /// </summary>
        /// <param name="type">Message type.</param>
        /// <param name="text">The message text.</param>
        public ConsoleItem(MessageType type, string text)
        {
            // Colours are copied from ConsoleContext.Instance here, so later colour changes don't
            // recolour existing items; the context must exist first.
            this._text = text;
            this._type = type;

            // Input is shown as ">> text", the four outgoing types as "<< text"; e.g. typing help
            // logs ">> help".
            switch (this._type)
            {
                case MessageType.Warning:
                    
                    this._formatted = string.Format("<< {0}", text);
                    this._color = ConsoleContext.Instance.WarningColor;
                    break;

                case MessageType.Error:
                    
                    this._formatted = string.Format("<< {0}", text);
                    this._color = ConsoleContext.Instance.ErrorColor;
                    break;

                case MessageType.Success:
                     
                    this._formatted = string.Format("<< {0}", text);
                    this._color = ConsoleContext.Instance.SuccessColor;
                    break;

                case MessageType.Output:
                    
                    // default output
                    this._formatted = string.Format("<< {0}", text);
                    this._color = ConsoleContext.Instance.OutputColor;
                    break;

                case MessageType.Input:
                    
                    // record command input
                    this._formatted = string.Format(">> {0}", text);
                    this._color = ConsoleContext.Instance.InputColor;
                    break;

                // Any other MessageType keeps the raw text and uses TextColor.
                default:
                    this._formatted = text;
                    this._color = ConsoleContext.Instance.TextColor;
                    break;
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                // A default-constructed item skips the constructor: Text and Formatted are null
                // and Color is all zeros.
                return _text;
            }
        }

        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        public string Formatted
        {
            get
            {
                return _formatted;
            }
        }

        /// <summary>
        /// Gets the message type.
        /// </summary>
        public MessageType Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Gets the color of the text.
        /// </summary>
        public Color Color
        {
            get
            {
                return _color;
            }
        }
    }
}
