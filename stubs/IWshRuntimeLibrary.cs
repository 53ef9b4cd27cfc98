// Stand-in for IWshRuntimeLibrary, the Windows Script Host, a part of Windows that no package
// registry serves and Mono can't run. Only the members StartupRegister calls: a shortcut is kept
// as "Name=value" lines in its file instead of the Windows .lnk format.
namespace IWshRuntimeLibrary
{
    using System.IO;

    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// A shortcut for that path, read back from the file when it exists.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            Shortcut shortcut = new Shortcut { FullName = pathLink };
            if (File.Exists(pathLink))
            {
                foreach (string line in File.ReadAllLines(pathLink))
                {
                    int split = line.IndexOf('=');
                    string value = split < 0 ? "" : line.Substring(split + 1);
                    switch (split < 0 ? line : line.Substring(0, split))
                    {
                        case "TargetPath": shortcut.TargetPath = value; break;
                        case "WorkingDirectory": shortcut.WorkingDirectory = value; break;
                        case "WindowStyle": shortcut.WindowStyle = int.Parse(value); break;
                        case "IconLocation": shortcut.IconLocation = value; break;
                    }
                }
            }
            return shortcut;
        }

        private class Shortcut : IWshShortcut
        {
            public string FullName { get; set; }
            public string TargetPath { get; set; } = "";
            public string WorkingDirectory { get; set; } = "";
            public int WindowStyle { get; set; } = 1;
            public string IconLocation { get; set; } = "";

            public void Save()
            {
                File.WriteAllLines(FullName, new[]
                {
                    "TargetPath=" + TargetPath,
                    "WorkingDirectory=" + WorkingDirectory,
                    "WindowStyle=" + WindowStyle,
                    "IconLocation=" + IconLocation
                });
            }
        }
    }
}
