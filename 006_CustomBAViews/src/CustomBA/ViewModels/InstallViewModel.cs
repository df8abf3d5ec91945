// Written from its callers (CustomBootstrapperApplication, TextConverter and the V2 pages): the wizard's view
// model. Detection sets State; the uninstall page runs UninstallCommand (plan, then apply, then the page's
// FinishClose); closing the window or InvokeShutdown ends the dispatcher, after which Run quits the engine.
using System;
using System.Windows.Input;
using CustomBA.Models;
using CustomBA.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace CustomBA.ViewModels
{
    /// <summary>
    /// The constructor subscribes to the engine's events. UninstallCommand only plans; PlanComplete
    /// then starts the apply, and ApplyComplete records the status and closes the page that issued
    /// the command.
    /// </summary>
    public class InstallViewModel
    {
        public enum InstallState
        {
            NotPresent,
            Present
        }

        private readonly BootstrapperApplicationModel model;
        /// <summary>
        /// Set by UninstallCommand from its parameter. If the parameter is not a PageV2Uninstall it
        /// is null, and no page is closed after the apply.
        /// </summary>
        private PageV2Uninstall uninstallPage;

        public InstallViewModel(BootstrapperApplicationModel model)
        {
            this.model = model;
            // Stays NotPresent until detection reports the package present.
            State = InstallState.NotPresent;
            model.BootstrapperApplication.DetectPackageComplete += DetectPackageComplete;
            model.BootstrapperApplication.PlanComplete += PlanComplete;
            model.BootstrapperApplication.ApplyComplete += ApplyComplete;

            UninstallCommand = new Command(parameter =>
                                               {
                                                   // The page is stored before planning because the
                                                   // plan and apply results arrive later, as engine
                                                   // events.
                                                   uninstallPage = parameter as PageV2Uninstall;
                                                   model.PlanAction(LaunchAction.Uninstall);
                                               });
            // Cancel and InvokeShutdown do the same thing: they end the dispatcher, after which
            // Run quits the engine.
            CancelCommand = new Command(parameter => CustomBootstrapperApplication.Dispatcher.InvokeShutdown());
            InvokeShutdown = new Command(parameter => CustomBootstrapperApplication.Dispatcher.InvokeShutdown());
        }

        public InstallState State { get; set; }

        /// <summary>Set once the user has accepted the licence.</summary>
        public bool IsAgreeCheck { get; set; }

        public ICommand UninstallCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand InvokeShutdown { get; private set; }

        private void DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            // Any state other than Present maps to NotPresent. If several packages are detected,
            // the last report decides.
            State = e.State == PackageState.Present ? InstallState.Present : InstallState.NotPresent;
        }

        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // A negative status means the plan failed. Then no apply starts and FinalResult is not
            // set here.
            if (e.Status >= 0)
            {
                model.ApplyAction();
            }
        }

        private void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Engine events arrive off the UI thread, so the page is closed through the
            // dispatcher. The local copy keeps the null check and the call on the same reference.
            model.FinalResult = e.Status;
            var page = uninstallPage;
            if (page != null)
            {
                CustomBootstrapperApplication.Dispatcher.Invoke(new Action(page.FinishClose));
            }
        }

        private class Command : ICommand
        {
            private readonly Action<object> execute;

            public Command(Action<object> execute)
            {
                this.execute = execute;
            }

            /// <summary>
            /// The accessors are empty because CanExecute is always true, so there is never a
            /// change to announce.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                execute(parameter);
            }
        }
    }
}
