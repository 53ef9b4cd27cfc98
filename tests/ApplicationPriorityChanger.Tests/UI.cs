using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ApplicationPriorityChanger.Tests
{
    /// <summary>
    /// Drives the forms as a person would: pumps the message loop, answers modal boxes from a
    /// timer on the UI thread, and keeps each test's settings in a folder of its own.
    /// </summary>
    internal static class UI
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Points the program's settings folder at a new empty folder and forgets loaded settings;
        /// returns the folder the config files go into.
        /// </summary>
        public static string FreshSettings()
        {
            string home = Path.Combine(Path.GetTempPath(), "apc-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            setting.Instance = null;
            return Path.Combine(home, "Solneno", "Application Priority Changer");
        }

        public static string WriteConfig(string folder, string fileName, string body)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<setting xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\n" + body + "\n</setting>\n");
            return path;
        }

        public const string WatchEvery200Milliseconds = "<processWatchTimerSecondInterval>false</processWatchTimerSecondInterval>"
            + "<processWatchTimerInterval>200</processWatchTimerInterval>";

        public static string Rule(string name, string priority, string cores = "", int wait = 0, bool enable = true)
        {
            return "<checkProcessList><CheckProcessInfo><Enable>" + enable.ToString().ToLower() + "</Enable><Name>" + name + "</Name><Priority>" + priority
                + "</Priority><ProcessorAffinity>" + cores + "</ProcessorAffinity><WaitTime>" + wait + "</WaitTime></CheckProcessInfo></checkProcessList>";
        }

        /// <summary>
        /// Opens the main window as Program.Main does and waits until it has booted.
        /// </summary>
        public static Main StartMain()
        {
            Main main = new Main();
            main.Show();
            Assert.True(WaitFor(() => Log(main).Contains(Properties.Resources.Main_Main_Load_Booted)));
            return main;
        }

        public static void Close(Form form)
        {
            if (!form.IsDisposed)
                form.Close();
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs the action once on the first shown form that matches, from a timer on the UI
        /// thread, so that a modal dialog opened afterwards can be driven and closed.
        /// </summary>
        public static void OnForm(Func<Form, bool> match, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && match(form))
                    {
                        timer.Stop();
                        timer.Dispose();
                        action(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void OnForm<T>(Action<T> action) where T : Form
        {
            OnForm(f => f is T, f => action((T)f));
        }

        /// <summary>
        /// Answers the next message box with the named button; its title is added to titles, and then
        /// runs first, so that it can wait for the box that follows.
        /// </summary>
        public static void Answer(string button, System.Collections.Generic.List<string> titles = null, Action then = null)
        {
            OnForm(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                if (titles != null)
                    titles.Add(f.Text);
                if (then != null)
                    then();
                Click(f, button);
            });
        }

        /// <summary>
        /// Clicks the button with that text, wherever it sits in the control tree.
        /// </summary>
        public static void Click(Control parent, string text)
        {
            Button button = Find(parent, text);
            Assert.True(button != null, "no button " + text);
            button.PerformClick();
        }

        /// <summary>
        /// Clicks a column header: the list raises ColumnClick as it does for a mouse click.
        /// </summary>
        public static void ClickColumn(ListView list, int column)
        {
            typeof(ListView).GetMethod("OnColumnClick", Any).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
        }

        private static Button Find(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text.Replace("&", "") == text)
                    return (Button)control;
                Button inner = Find(control, text);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        public static T Get<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, Any).GetValue(owner is Type ? null : owner);
        }

        public static string Log(Main main)
        {
            return Get<TextBox>(main, "LogTextBox").Text;
        }

        public static string[] Row(ListViewItem item)
        {
            string[] texts = new string[item.SubItems.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = item.SubItems[i].Text;
            return texts;
        }

        /// <summary>
        /// Starts a copy of /bin/sleep under a short name of its own, so no other program on the
        /// machine matches the rule.
        /// </summary>
        public static Process StartOwnProcess(out string name)
        {
            name = "apct" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string path = Path.Combine(Path.GetTempPath(), name);
            File.Copy("/bin/sleep", path);
            Process.Start("chmod", "+x " + path).WaitForExit();
            return Process.Start(new ProcessStartInfo(path, "120") { UseShellExecute = false });
        }
    }
}
