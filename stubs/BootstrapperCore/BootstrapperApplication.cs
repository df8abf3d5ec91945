// Stand-in for WiX BootstrapperCore's BootstrapperApplication, Engine and their event arguments. The Burn engine
// (the native host that loads a bootstrapper application, detects, plans and applies a bundle's packages) is
// not here: this Engine has no bundle and no packages, so Detect, Plan and Apply complete at once with
// success, Apply installs nothing, and Quit keeps the exit code. String variables are kept in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public enum LaunchAction
    {
        Unknown,
        Help,
        Layout,
        Uninstall,
        Install,
        Modify,
        Repair
    }

    public enum PackageState
    {
        Unknown,
        Absent,
        Cached,
        Present
    }

    public abstract class BootstrapperApplication
    {
        protected BootstrapperApplication()
        {
            Engine = new Engine(this);
        }

        public Engine Engine { get; private set; }

        public event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete;
        public event EventHandler<DetectCompleteEventArgs> DetectComplete;
        public event EventHandler<PlanCompleteEventArgs> PlanComplete;
        public event EventHandler<ProgressEventArgs> Progress;
        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete;
        public event EventHandler<ErrorEventArgs> Error;

        /// <summary>The application's main loop; the host calls it once.</summary>
        protected abstract void Run();

        protected virtual void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            Raise(DetectPackageComplete, args);
        }

        protected virtual void OnDetectComplete(DetectCompleteEventArgs args)
        {
            Raise(DetectComplete, args);
        }

        protected virtual void OnPlanComplete(PlanCompleteEventArgs args)
        {
            Raise(PlanComplete, args);
        }

        protected virtual void OnProgress(ProgressEventArgs args)
        {
            Raise(Progress, args);
        }

        protected virtual void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            Raise(ApplyComplete, args);
        }

        protected virtual void OnError(ErrorEventArgs args)
        {
            Raise(Error, args);
        }

        internal void Detected()
        {
            OnDetectComplete(new DetectCompleteEventArgs(0));
        }

        internal void Planned()
        {
            OnPlanComplete(new PlanCompleteEventArgs(0));
        }

        internal void Applied()
        {
            OnProgress(new ProgressEventArgs(100, 100));
            OnApplyComplete(new ApplyCompleteEventArgs(0));
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
                handler(this, args);
        }
    }

    public sealed class Engine
    {
        private readonly BootstrapperApplication application;

        internal Engine(BootstrapperApplication application)
        {
            this.application = application;
            StringVariables = new Dictionary<string, string>(StringComparer.Ordinal);
        }

        public IDictionary<string, string> StringVariables { get; private set; }

        /// <summary>The exit code handed to Quit, or null while running.</summary>
        public int? ExitCode { get; private set; }

        /// <summary>
        /// This raises DetectComplete before it returns, and it raises no DetectBegin or
        /// DetectPackageComplete. Burn's Detect returns at once and reports detection later on the
        /// engine's thread.
        /// </summary>
        public void Detect()
        {
            application.Detected();
        }

        /// <summary>
        /// The action is ignored here. Burn plans each package for the given action and raises
        /// planning events for each package before PlanComplete.
        /// </summary>
        public void Plan(LaunchAction action)
        {
            application.Planned();
        }

        /// <summary>
        /// hwndParent is ignored here, and one Progress at 100 is the only event before
        /// ApplyComplete. Burn raises ApplyBegin and then caching, execution and progress events
        /// for each package.
        /// </summary>
        public void Apply(IntPtr hwndParent)
        {
            application.Applied();
        }

        public void Quit(int exitCode)
        {
            ExitCode = exitCode;
        }
    }

    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(int status)
        {
            Status = status;
        }

        /// <summary>The HRESULT of the operation (0: success).</summary>
        public int Status { get; private set; }
    }

    public class DetectPackageCompleteEventArgs : StatusEventArgs
    {
        public DetectPackageCompleteEventArgs(string packageId, int status, PackageState state) : base(status)
        {
            PackageId = packageId;
            State = state;
        }

        public string PackageId { get; private set; }

        public PackageState State { get; private set; }
    }

    public class DetectCompleteEventArgs : StatusEventArgs
    {
        public DetectCompleteEventArgs(int status) : base(status)
        {
        }
    }

    public class PlanCompleteEventArgs : StatusEventArgs
    {
        public PlanCompleteEventArgs(int status) : base(status)
        {
        }
    }

    public class ApplyCompleteEventArgs : StatusEventArgs
    {
        public ApplyCompleteEventArgs(int status) : base(status)
        {
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progressPercentage, int overallPercentage)
        {
            ProgressPercentage = progressPercentage;
            OverallPercentage = overallPercentage;
        }

        public int ProgressPercentage { get; private set; }

        public int OverallPercentage { get; private set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string packageId, int errorCode, string errorMessage)
        {
            PackageId = packageId;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public string PackageId { get; private set; }

        public int ErrorCode { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
