/*
 * Maps the options --domain, --content, --runtime, --userId and --userPwd onto properties with
 * private setters, passing each value through RequiredValue or RequiredInt.
 */
using Selvirio.Common;
using log4net;

namespace LabelCloud.DomainContainer {
    class CommandLineOptions : OptionSet {
        protected override ILog Logger {
            get { return LogManager.GetLogger(GetType()); }
        }
        public int Runtime { get; private set; }
        public string DomainNumber { get; private set; }
        public string LoginContent { get; private set; }

        public string UserId { get; private set; }

        public string UserPwd { get; private set; }

        /// <summary>
        /// Options are configured before parsing, and null args leaves every property at its
        /// default. Runtime is clamped to 0–3, so --runtime=7 becomes 0, the interactive console
        /// mode in Program.
        /// </summary>
        public CommandLineOptions(params string[] args) {
            ConfigureOptions();
            if (args != null)
                Parse(args);
            if (Runtime < 0 || Runtime > 3)
                Runtime = 0;
        }

        private void ConfigureOptions() {
            Add("domain=", "Containers Host Owner Domain", v => DomainNumber = RequiredValue(v, "--domain"));
            Add("content=", v => LoginContent = RequiredValue(v, "--content"));
            Add("runtime=", v => Runtime = RequiredInt(v, "--runtime"));
            Add("userId=", v => UserId = RequiredValue(v, "--userId"));
            Add("userPwd=", v => UserPwd = RequiredValue(v, "--userPwd"));
        }
    }
}
