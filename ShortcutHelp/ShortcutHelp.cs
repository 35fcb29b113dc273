/*
 * Creates or deletes a Start-menu shortcut named Documentation.lnk that opens the dexplore.exe
 * help viewer on one help collection. IsCurrentUser picks the location: the per-user Programs
 * folder if the product subfolder already exists there, otherwise the all-users one.
 * CreateShortcut and RemoveShortcut make that choice the same way, so removal looks where creation
 * wrote. The viewer path comes from the registry, trying the 9.0 key before the 8.0 one.
 * CreateShortcut reports any failure in a message box, while RemoveShortcut only catches errors
 * from the delete itself.
 */
using System;
using System.IO;
using Microsoft.Win32;
using File = System.IO.File;

namespace ShortcutHelp
{
    internal class ShortcutHelp
    {

        private enum User
        {
            AllUser,
            CurentUser

        }

        /// <summary>
        /// Reads the Programs folder path from the Shell Folders registry key, in the local machine
        /// hive for all users and in the current-user hive otherwise.
        /// </summary>
        private string DirectoryPath(User user)
        {
            const string reg = @"SOFTWARE\Microsoft\Windows\CurrentVersion\explorer\Shell Folders";
           
            switch (user)
            {
                case User.AllUser:
                    using (var key = Registry.LocalMachine.OpenSubKey(reg))
                    {
                        return ((string)key.GetValue("Common Programs"));
                    }


                case User.CurentUser:
                    using (var key = Registry.CurrentUser.OpenSubKey(reg))
                    {
                        return ((string)key.GetValue("Programs"));
                    }
                default:
                    throw new Exception("Default");

            }
        }

        /// <summary>
        /// True when the product folder already exists under the current user's Programs folder;
        /// both create and remove use this test to pick a location.
        /// </summary>
        private bool IsCurrentUser()
        {
            string pathShortcutCurrent = DirectoryPath(User.CurentUser);
            string pathProductCurrent = pathShortcutCurrent + @"\Perpetuum Software\Database Restyle";
            return Directory.Exists(pathProductCurrent);
        }

        /// <summary>
        /// Returns the 9.0 InstallDir with dexplore.exe appended, falling back to GetDExplorer8
        /// when the key is missing or its value is null or empty. The value is concatenated
        /// directly, so it must already end with a path separator.
        /// </summary>
        private string GetDExplorerPath()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MSDN\9.0", true))
            {

                if (key != null)
                {
                    var result = (string)(key.GetValue("InstallDir"));
                    if (string.IsNullOrEmpty(result))
                    {
                        return GetDExplorer8();
                    }
                    return result  + "dexplore.exe";
                }
                return GetDExplorer8();
            }
        }

        /// <summary>
        /// Does the same lookup for the 8.0 key and returns an empty string if the key is absent,
        /// which File.Exists in CreateShortcut then reports as not found.
        /// </summary>
        private static string GetDExplorer8()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MSDN\8.0", true))
            {

                return key != null ? (string)key.GetValue("InstallDir") + "dexplore.exe" : string.Empty;
            }
        }

        /// <summary>
        /// pathIcons is the base folder that holds Images\Help.Ico. The folder name built here
        /// matches the one IsCurrentUser probes, so the per-user branch writes into a folder
        /// already known to exist.
        /// </summary>
        internal void CreateShortcut(string pathIcons)
        {
            try
            {
                string pathCreateShortcutDir;
                if (IsCurrentUser())
                {
                    pathCreateShortcutDir = DirectoryPath(User.CurentUser) + @"\Perpetuum Software\Database Restyle";
                }
                else
                {
                    pathCreateShortcutDir = DirectoryPath(User.AllUser) + @"\Perpetuum Software\Database Restyle";
                }

                string pathDExplorer = GetDExplorerPath();
                // A shortcut is written only when the viewer executable exists; otherwise the user
                // is told to read the documentation online.
                if (File.Exists(pathDExplorer))
                {
                    var shell = new IWshRuntimeLibrary.WshShellClass();
                    string linkName = pathCreateShortcutDir + @"\Documentation.lnk";

                    var iws = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(linkName);

                    iws.TargetPath = pathDExplorer;

                    // These arguments tell the viewer which help collection to open, by its
                    // ms-help namespace.
                    iws.Arguments = " /helpcol ms-help://GarteToware.DatabaseRestyle.Help";
                    iws.Description = "Run help Database Restyle";
                    iws.WorkingDirectory = pathCreateShortcutDir;
                    iws.IconLocation = Path.Combine(pathIcons, @"Images\Help.Ico");
                    iws.Save();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(
                        "SDK is not installed on your computer, that is why product documentation won't be installed on your computer.\r\n                          Please,view product documentation online: http://www.productdocs.example/Product.aspx?lang=en&pid=22&tid=documentation.",
                        "Error");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Deletes only the shortcut and leaves the product folders in place; if the shortcut is
        /// missing, nothing happens and no message is shown.
        /// </summary>
        internal void RemoveShortcut()
        {
            string createShortcutDir;
            if (IsCurrentUser())
            {
                createShortcutDir = DirectoryPath(User.CurentUser) + @"\Perpetuum Software";
            }
            else
            {
                createShortcutDir = DirectoryPath(User.AllUser) + @"\Perpetuum Software";
            }

            if (System.IO.File.Exists(createShortcutDir + @"\Database Restyle\Documentation.lnk"))
            {
                try
                {
                    System.IO.File.Delete(createShortcutDir + @"\Database Restyle\Documentation.lnk");
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message, "Error");
                }
            }
        }
    }
}
