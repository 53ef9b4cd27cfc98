// Stand-in for NiMessage, the maker's own message box library that no package registry serves.
// Only the members the program calls: line breaks in the platform's form and a box over its owner.
namespace NiMessage
{
    using System;
    using System.Windows.Forms;

    public class MessageTrace
    {
        /// <summary>
        /// The message with every line break ("\r\n", "\r" or "\n") written as Environment.NewLine.
        /// </summary>
        public string MessageNewLine(string message)
        {
            return message.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", Environment.NewLine);
        }
    }

    public static class CenterMessageBox
    {
        /// <summary>
        /// Shows the box over its owner and returns the button pressed.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
