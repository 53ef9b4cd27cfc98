/*
 * Shows a message box through CenterMessageBox when an owner is given and visible is true, and
 * falls back to a plain unowned MessageBox when either is missing or that call throws. The shorter
 * overloads pass visible as true and, in the five-argument form, Button1 as the default button.
 */
namespace ApplicationPriorityChanger
{
    using NiMessage;
    using NiSysCore;
    using System;
    using System.Windows.Forms;

    public static class Message
    {
        public static DialogResult Show(IWin32Window owner, bool visible, string message, string title, MessageBoxButtons button, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            if (string.IsNullOrEmpty(message))
                message = "";
            try
            {
                // Any exception from MessageNewLine is ignored, so the text is then shown as
                // passed in, or as empty.
                message = new MessageTrace().MessageNewLine(message);
            }
            catch { }
            if ((owner != null) & visible)
            {
                try
                {
                    return CenterMessageBox.Show(owner, message, title, button, icon, defaultButton);
                }
                catch (Exception exc)
                {
                    // The exception goes to the console and control falls through to the plain box
                    // below, so the caller still gets a DialogResult.
                    Console.WriteLine(exc);
                }
            }
            return MessageBox.Show(message, title, button, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons button, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, true, message, title, button, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            return Show(owner, true, message, title, button, icon, MessageBoxDefaultButton.Button1);
        }
    }
}
