// Stand-in for the Unity engine's UnityEngine.UI.InputField: a text the user edits (no keyboard here).
// Setting text (null as "", cut to characterLimit when that is above 0) runs onValueChanged when the
// text changes; onEndEdit runs when the user ends an edit, which a caller raises with Invoke.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        /// <summary>
        /// Checks each character typed: given the text, the index and the character, it returns the
        /// character to insert.
        /// </summary>
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        private string m_Text = "";

        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();

        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        /// <summary>
        /// The most characters the text may hold; 0 for no limit.
        /// </summary>
        public int characterLimit { get; set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                string text = value ?? "";
                if (characterLimit > 0 && text.Length > characterLimit)
                {
                    text = text.Substring(0, characterLimit);
                }
                if (m_Text == text)
                {
                    return;
                }
                m_Text = text;
                onValueChanged.Invoke(text);
            }
        }
    }
}
