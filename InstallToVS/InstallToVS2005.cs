/*
 * Drives Visual Studio 2005 and 2008 over COM automation to add and remove toolbox tabs that hold
 * .NET components from given DLLs. It also acts as the OLE message filter that makes those calls
 * retry while the IDE is busy. Each install or uninstall method starts its own DTE instance by
 * ProgID, finds the toolbox window, edits tabs and releases the DTE in a finally block. The
 * install methods first create and close a throwaway Windows Forms project in a temporary folder,
 * which is deleted afterwards. Register must be called before these methods so busy rejections are
 * retried, and Revoke afterwards.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.IO;
using System.Runtime.InteropServices;
using static InstallToVS.Install;
using System.Diagnostics;

namespace InstallToVS
{
    internal class InstallToVS2005 : IOleMessageFilter
    {
        /// <summary>
        /// Installs the given filter for the calling thread and returns the previous one; passing
        /// null restores the default COM behaviour.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

        //installs VS2005 controls
        public void InstallControl(string filePath, LibraryDll[] libraries)
        {
            // GetTypeFromProgID returns null when VS 2005 is not registered, so CreateInstance
            // throws and the caller's try logs it.
            var type = Type.GetTypeFromProgID("VisualStudio.DTE.8.0");
            var dte = (DTE)Activator.CreateInstance(type, true);
            
            // A random file name, which creates no file, gives a solution path unique to this run.
            string solutionName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            // GetTempPath ends with a backslash, so the two parts join directly into a folder
            // under the temp directory.
            string solutionPath = string.Format("{0}{1}", Path.GetTempPath(), solutionName);
            // If the solution is not a Solution2 this is null, and the template calls below throw
            // inside their try and are only logged.
            Solution2 solution2 = dte.Solution as Solution2;
            Project project = null;

            try
            {
                string projectCSTemplate = solution2.GetProjectTemplate("WindowsApplication.zip", "CSharp");
                project = solution2.AddFromTemplate(projectCSTemplate, solutionPath, "dummyproj", false);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "WindowsApplication.zip C#" + Environment.NewLine + error.Message);            
            }

            // The VB template is tried only when the C# project could not be created; the project
            // is not used after this check.
            if (project == null)
            {

                try
                {
                    //Trying to create VB dummy project instead
                    string projectVBTemplate = solution2.GetProjectTemplate("WindowsApplication.zip", "VisualBasic");
                    project = solution2.AddFromTemplate(projectVBTemplate, solutionPath, "dummyproj1", false);

                }
                catch (Exception error)
                {
                    EventLog.WriteEntry("Database Restyle", "WindowsApplication.zip VB" + Environment.NewLine + error.Message);
                }
            }

            // Closes without saving; files written to solutionPath are removed in the finally
            // block below.
            dte.Solution.Close(false);

            
            try
            {
                var windowGuidString = EnvDTE.Constants.vsWindowKindToolbox;
                var window = dte.Windows.Item(windowGuidString);
                var toolbox = (ToolBox)window.Object;

                // For each library a tab named after it is added and activated, then one component
                // item per DLL, e.g. "C:\App\bin\" joined with "GarteTo.DataModel.dll"; every item
                // is named with the library name.
                Array.ForEach(libraries, l =>
                {
                    var tab = toolbox.ToolBoxTabs.Add(l.Library);
                    tab.Activate();
                    Array.ForEach(l.Dlls, dll => tab.ToolBoxItems.Add(l.Library, Path.Combine(filePath, dll), vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent));

                });

                dte.Solution.Close(false);
            }
            finally
            {
                // Runs even if the toolbox steps throw, but an exception from CreateInstance
                // happens before the try and never reaches this cleanup.
                Marshal.ReleaseComObject(dte);
                if (Directory.Exists(solutionPath)) Directory.Delete(solutionPath, true);
            }
        }

        /// <summary>
        /// Differs from the VS 2005 path: the ProgID lookup throws itself when VS 2008 is missing,
        /// there is no VB fallback, and tab names get a trailing space.
        /// </summary>
        public void InstallControlToVS2008(string filePath, LibraryDll[] libraries)
        {
            GC.Collect();
            
            var type = Type.GetTypeFromProgID("VisualStudio.DTE.9.0", true);
            var dte = (DTE)Activator.CreateInstance(type, true);

            string solutionName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            string solutionPath = string.Format("{0}{1}", Path.GetTempPath(), solutionName);
            Solution2 solution2 = dte.Solution as Solution2;

            try
            {
                string projectCSTemplate = solution2.GetProjectTemplate("WindowsApplication.zip", "CSharp");
                // The created project is not kept; a failure here is only logged and the toolbox
                // step still runs.
                solution2.AddFromTemplate(projectCSTemplate, solutionPath, "dummyprojVS", false);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "WindowsApplication.zip C#" + Environment.NewLine + error.Message);
            }

            dte.Solution.Close(false);


            try
            {
                var windowGuidString = EnvDTE.Constants.vsWindowKindToolbox;
                var window = dte.Windows.Item(windowGuidString);
                var toolbox = (ToolBox)window.Object;

                lock(toolbox)
                {
                    Array.ForEach(libraries, l =>
                    {
                        // The trailing space is part of the VS 2008 tab name. UninstallControlToVS2008
                        // looks up the same string, so change both together.
                        var tab = toolbox.ToolBoxTabs.Add(l.Library + " ");
                        lock (tab) tab.Activate();

                        Array.ForEach(l.Dlls, dll => tab.ToolBoxItems.Add(l.Library, Path.Combine(filePath, dll), vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent));
                    });
                }
            }
            finally
            {
                Marshal.ReleaseComObject(dte);
                if (Directory.Exists(solutionPath)) Directory.Delete(solutionPath, true);
            }
        }

        
        //Removes controls from VS2005
        public void UninstallControl(LibraryDll[] libraries)
        {
            // Unlike the install path, no temporary project is created; the toolbox is opened
            // directly.
            var type = Type.GetTypeFromProgID("VisualStudio.DTE.8.0");
            var dte = (DTE)Activator.CreateInstance(type, true);
            try
            {
                var windowGuidString = EnvDTE.Constants.vsWindowKindToolbox;

                var window = dte.Windows.Item(windowGuidString);
                var toolbox = (ToolBox)window.Object;

                Array.ForEach(libraries, library =>
                {
                    try
                    {

                        // A missing tab is covered both by the null check and by the catch, which
                        // logs and moves on, so one failing library does not stop the rest.
                        ToolBoxTab tab = toolbox.ToolBoxTabs.Item(library.Library);
                        if (tab != null)
                        {
                            tab.Activate();
                            tab.Delete();
                        }
                    }
                    catch (Exception error)
                    {
                        EventLog.WriteEntry("Database Restyle", library.Library + Environment.NewLine + error.Message);
                    }
                });
            }
            finally
            {
                Marshal.ReleaseComObject(dte);
            }
        }

        /// <summary>
        /// Same steps as UninstallControl against DTE 9.0, looking up the name with the trailing
        /// space that InstallControlToVS2008 writes.
        /// </summary>
        public void UninstallControlToVS2008(LibraryDll[] libraries)
        {
            var type = Type.GetTypeFromProgID("VisualStudio.DTE.9.0");
            var dte = (DTE)Activator.CreateInstance(type, true);
            try
            {
                var windowGuidString = EnvDTE.Constants.vsWindowKindToolbox;

                var window = dte.Windows.Item(windowGuidString);
                var toolbox = (ToolBox)window.Object;

                Array.ForEach(libraries, library =>
                {
                    try
                    {
                        ToolBoxTab tab = toolbox.ToolBoxTabs.Item(library.Library + " ");
                        if (tab != null)
                        {
                            tab.Activate();
                            tab.Delete();
                        }
                    }
                    catch (Exception error)
                    {
                        EventLog.WriteEntry("Database Restyle", library.Library + Environment.NewLine + error.Message);
                    }
                });
            }
            finally
            {
                Marshal.ReleaseComObject(dte);
            }
        }


        //register message filter for retrying on error such as 'The message filter indicated that the application is busy'
        public void Register()
        {
            try
            {
                IOleMessageFilter oldMessageFilter;
                // The returned previous filter is discarded, so Revoke restores the default filter
                // rather than any earlier one.
                CoRegisterMessageFilter(this, out oldMessageFilter);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "Register()" + Environment.NewLine + error.Message);
            }
        }

        //revoking message filter
        public void Revoke()
        {
            try
            {
                IOleMessageFilter oldFilter;
                CoRegisterMessageFilter(null, out oldFilter);
            }
            catch (Exception error)
            {
                EventLog.WriteEntry("Database Restyle", "Revoke()" + Environment.NewLine + error.Message);
            }
        }
        //IOleMessageFilter Members
        public int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            // Returning 0 (SERVERCALL_ISHANDLED) accepts every incoming call.
            return 0;
        }

        //On Error we retry in every 200 miliseconds
        public int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            // Reject type 2 is SERVERCALL_RETRYLATER; returning 200 asks COM to retry after 200
            // ms, and since dwTickCount is ignored, retries go on without limit.
            if (dwRejectType == 2)
            {
                return 200;
            }
            // Returning -1 cancels the call, so other rejections such as SERVERCALL_REJECTED (1)
            // reach the caller as errors.
            return -1;
        }

        public int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            return 2; //Continue the Call
        }
    }

    /// <summary>
    /// The GUID is the standard IID of the COM IMessageFilter interface; PreserveSig keeps each int
    /// return as the raw result instead of turning it into an HRESULT exception.
    /// </summary>
    [ComImport, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IOleMessageFilter
    {
        [PreserveSig]
        int HandleInComingCall(
          int dwCallType,
          System.IntPtr hTaskCaller,
          int dwTickCount,
          System.IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(
          System.IntPtr hTaskCallee,
          int dwTickCount,
          int dwRejectType);

        [PreserveSig]
        int MessagePending(
          System.IntPtr hTaskCallee,
          int dwTickCount,
          int dwPendingType);
    }

}
