/*
 * Creates, reads and deletes Windows shortcut (.lnk) files in the current user's Startup folder
 * through the Windows Script Host COM object. The one-argument Create splits a full executable
 * path into directory, file name and shortcut name. It then hands these to the four-argument
 * Create, which gets the .lnk path from CreateStartupShortcutFileFullPath, fills in the shortcut's
 * properties and saves it. Create and Delete return errors as Exception values instead of throwing
 * them, and null means success or nothing to do. GetShortcutFileInfo reads back an existing
 * shortcut's path and target.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace CreateStartupFile
{
    public class ShortcutFile
    {
        /// <summary>
        /// FilePath holds the shortcut's own .lnk path and LinkPath holds the path it points to;
        /// Clone copies both string references into a new instance.
        /// </summary>
        public class ShortcutFileInfo : ICloneable
        {
            public string FilePath;
            public string LinkPath;
            public object Clone()
            {
                ShortcutFileInfo instance = new ShortcutFileInfo();
                instance.FilePath = FilePath;
                instance.LinkPath = LinkPath;
                return instance;
            }
        }

        /// <summary>
        /// CreateShortcut on an existing .lnk path loads its stored properties, so FullName gives
        /// the shortcut's path and TargetPath its target.
        /// </summary>
        public ShortcutFileInfo GetShortcutFileInfo(string shortcutFilePath) 
        {
            var wsh = new WshShell();
            var shortcut = wsh.CreateShortcut(shortcutFilePath) as IWshShortcut;

            ShortcutFileInfo shortcutFileInfo = new ShortcutFileInfo();
            shortcutFileInfo.FilePath = shortcut.FullName;
            shortcutFileInfo.LinkPath = shortcut.TargetPath;
            return (ShortcutFileInfo)shortcutFileInfo.Clone();
        }

        /// <summary>
        /// Reduces the argument to a bare name and places it in the Startup folder, returning null
        /// for null or empty input.
        /// </summary>
        public string CreateStartupShortcutFileFullPath(string appFileName)
        {
            string shortcutFileFullName;

            if (string.IsNullOrEmpty(appFileName))
                return null;

            if (appFileName.Contains(Path.DirectorySeparatorChar.ToString()))
                appFileName = Path.GetFileName(appFileName);

            // Any name containing ".exe" is cut at its last dot, so "app.exe" becomes "app" and
            // "my.exe.old" becomes "my.exe".
            if (appFileName.Contains(".exe"))
                appFileName = appFileName.Substring(0, appFileName.LastIndexOf('.'));

            // The Startup path is rooted, so Path.Combine returns only its second argument and the
            // desktop path does not appear in the result, giving "<Startup>\app.lnk".
            shortcutFileFullName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.Startup) +
                Path.DirectorySeparatorChar +
                appFileName +
                ".lnk"
                );

            return shortcutFileFullName;
        }

        /// <summary>
        /// For "C:\Tools\app.exe" this passes directory "C:\Tools", file "app.exe" and shortcut
        /// name "app", with forceCreate set so an existing shortcut is overwritten.
        /// </summary>
        public Exception Create(string exeFileFullPath)
        {
            if (string.IsNullOrEmpty(exeFileFullPath))
                return new ArgumentNullException();

            string exeDir = Path.GetDirectoryName(exeFileFullPath);
            string exeFile = Path.GetFileName(exeFileFullPath);
            string shortcutFile = exeFile;

            if (shortcutFile.Contains(".exe"))
                shortcutFile = shortcutFile.Substring(0, shortcutFile.LastIndexOf(".exe"));

            return Create(exeDir, exeFile, shortcutFile, true);
        }

        public Exception Create(string executableDirectory,
                                string executableName, 
                                string shortcutFileName, 
                                bool forceCreate)
        {
            // check to see if the shortcut file exists or not
            string Startup = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            Exception error = null;

            // An existing shortcut without forceCreate counts as success and is left untouched.
            if (File.Exists(Startup + 
                            Path.DirectorySeparatorChar + 
                            shortcutFileName + 
                            ".lnk") && 
                !forceCreate)
            {
                // shortcut file already exists and overriding is not requested
                return null;
            }

            string lnkpath = null;

            try
            {
                lnkpath = CreateStartupShortcutFileFullPath(shortcutFileName);
            }
            catch (Exception ex)
            {
                error = ex;
                return error;
            }

            // start building the shortcut file
            if (!executableName.EndsWith(".exe"))
                executableName = executableName + ".exe";

            // By this point executableName ends in ".exe", so the target becomes, for example,
            // "C:\Tools\app.exe".
            var wsh = new WshShell();
            var shortcut = wsh.CreateShortcut(lnkpath) as IWshShortcut;

            shortcut.TargetPath = executableDirectory +
                                  Path.DirectorySeparatorChar +
                                  executableName;

            // the path should be the same directory as the executable file directory.
            shortcut.WorkingDirectory = executableDirectory;
            shortcut.WindowStyle = 1; // 1 - Normal window; 3 - maximized; 7 - minimized window
            // The ",0" suffix selects the first icon resource inside the executable.
            shortcut.IconLocation =
                executableDirectory +
                Path.DirectorySeparatorChar +
                executableName +
                ",0";

            // Any exception from Save or from releasing the COM object is returned to the caller
            // instead of propagating.
            try
            {
                // save the shortcut
                shortcut.Save();
                // Release the shortcut COM object.
                Marshal.ReleaseComObject(shortcut);
            }
            catch (Exception ex)
            {
                error = ex;
                return error;
            }

            return null;
        }

        /// <summary>
        /// An argument naming an existing file is deleted directly; any other argument is treated
        /// as a bare shortcut name inside the Startup folder, and File.Delete does not throw if
        /// that file is absent.
        /// </summary>
        public Exception Delete(string shortcutFileName)
        {
            try
            {
                if (File.Exists(shortcutFileName))
                {
                    File.Delete(shortcutFileName);
                }
                else
                {
                    File.Delete(
                        Environment.GetFolderPath(Environment.SpecialFolder.Startup) +
                        Path.DirectorySeparatorChar +
                        shortcutFileName +
                        ".lnk");
                }
            }
            catch(Exception ex)
            {
                return ex;
            }

            return null;
        }
    }
}
