using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Common;
using Unity;

namespace LabelCloud.Business.Tests
{
    /// <summary>A fresh global container and a signed-in passport, as the client host leaves them after login.</summary>
    static class TestEnv
    {
        public static IUnityContainer NewContainer(string domainNumber)
        {
            new TestHost().Start();
            var passport = new Passport();
            passport.Properties["DomainNumber"] = domainNumber;
            passport.Properties["Language"] = "zh-CN";
            Global.Instance["Passport"] = passport;
            return Global.Instance.Container;
        }

        /// <summary>The host base the client and container programs start from; the tests register their own services.</summary>
        class TestHost : AppHostBase
        {
            protected override void InitializeComponent()
            {
            }

            protected override void InitializeComponentProxy()
            {
            }
        }
    }
}
