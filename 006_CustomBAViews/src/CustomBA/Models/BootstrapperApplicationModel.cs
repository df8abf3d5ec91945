// Written from its callers (CustomBootstrapperApplication.Run, InstallViewModel): the bootstrapper
// application's model, which holds the engine, the window handle Apply needs and the result handed to
// Engine.Quit.
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace CustomBA.Models
{
    public class BootstrapperApplicationModel
    {
        private IntPtr hwnd;

        public BootstrapperApplicationModel(BootstrapperApplication bootstrapperApplication)
        {
            BootstrapperApplication = bootstrapperApplication;
            hwnd = IntPtr.Zero;
        }

        public BootstrapperApplication BootstrapperApplication { get; private set; }

        /// <summary>The exit code Run hands to Engine.Quit: the status of the last apply.</summary>
        public int FinalResult { get; set; }

        public void SetWindowHandle(Window view)
        {
            hwnd = new WindowInteropHelper(view).Handle;
        }

        public void PlanAction(LaunchAction action)
        {
            BootstrapperApplication.Engine.Plan(action);
        }

        public void ApplyAction()
        {
            BootstrapperApplication.Engine.Apply(hwnd);
        }
    }
}
