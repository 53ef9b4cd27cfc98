// Stand-in for NiMessage, the maker's own message box library that no package registry serves.
// Only the members the program calls: line breaks in the platform's form and a box over its owner.
namespace NiMessage
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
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
        /// Shows the box centred over its owner and returns the button pressed; the box is moved
        /// once it is open, from a timer that its modal loop runs.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Control parent = owner as Control;
            List<Form> openBefore = new List<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 1 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (box.Visible && !openBefore.Contains(box))
                        {
                            timer.Stop();
                            Rectangle area = parent.RectangleToScreen(parent.ClientRectangle);
                            box.Location = new Point(area.Left + (area.Width - box.Width) / 2, area.Top + (area.Height - box.Height) / 2);
                            return;
                        }
                    }
                };
                if (parent != null && parent.Visible)
                    timer.Start();
                return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
            }
        }
    }
}
