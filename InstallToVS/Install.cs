/*
 * Command-line entry point that removes the listed libraries' toolbox tabs from VS 2005 and VS
 * 2008, then adds them back unless told to only remove. It does all of this through one
 * InstallToVS2005 object. The COM message filter is registered before any automation call and
 * revoked at the end. Each per-version step logs its failure to the event log instead of stopping
 * the run.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.IO.Compression;
using System.Diagnostics;

namespace InstallToVS
{
    static class Install
    {
        /// <summary>
        /// Pairs a toolbox tab name with the DLL file names whose components go into that tab; the
        /// DLL names are joined to the install directory when items are added.
        /// </summary>
        public class LibraryDll
        {
            public readonly string Library;
            public readonly string[] Dlls;

            public LibraryDll(string library, string[] dlls)
            {
                this.Library = library;
                this.Dlls = dlls;
            }
        }

        /// <summary>
        /// Each entry becomes one toolbox tab per VS version, and its Library string is also the
        /// key used to find and delete that tab on removal.
        /// </summary>
        static LibraryDll[] libraries = new LibraryDll[] {
            new LibraryDll("Database Restyle", new string[]{"GarteTo.DataModel.dll", "GarteTo.DataModel.LinqToSql.dll"}),
        };

        
        [STAThread]
        static void Main(string[] arg)
        {
            // Needs at least two arguments, and arg[1] must end with a separator because it is
            // concatenated: "C:\App\" gives "C:\App\bin\".
            var fileDirectory = arg[1] + "bin\\";
       
            //removing is always done
            var needRemoveOnly = arg[0] == "r";
            var installer = new InstallToVS2005();
            installer.Register();
            // Removing first clears tabs left by an earlier install before new ones are added.
            RemoveControls(installer);

            //unless arg[0] is "r" controls will be installed
            if (!needRemoveOnly) AddControls(installer, fileDirectory);

            // Passes null to the filter registration, so VS busy rejections are no longer retried
            // after this point.
            installer.Revoke();
        }

        static void AddControls(InstallToVS2005 installer, string targetDirectory)
        {
            // Each version has its own try, so a machine without VS 2005 still gets the VS 2008
            // step.
            try
            {
               installer.InstallControl(targetDirectory, libraries);
            }
           catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "installer.InstallControl(targetDirerctory, libraries);" + Environment.NewLine + error.Message);            
            }
            try
            {
               installer.InstallControlToVS2008(targetDirectory, libraries);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "installer.InstallControlToVS2008(targetDirerctory, libraries);" + Environment.NewLine + error.Message);
            }
        }

        /// <summary>
        /// Mirrors AddControls: each version's removal has its own try, so a failure in one is
        /// logged and the other still runs.
        /// </summary>
        static void RemoveControls(InstallToVS2005 installer)
        {
            try
            {
                installer.UninstallControl(libraries);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "installer.UninstallControl(libraries);" + Environment.NewLine + error.Message);            
            }
            try
            {
                installer.UninstallControlToVS2008(libraries);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "installer.UninstallControlToVS2009(libraries);" + Environment.NewLine + error.Message);
            }
        }
    }
}
