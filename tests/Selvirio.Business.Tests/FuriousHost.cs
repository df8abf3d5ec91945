using Furious;
using Furious.Common;
using Unity;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// The container the app server (033) publishes through Furious' Global: one per test run,
    /// because UnityContainerAdapter keeps every container it was built with.
    /// </summary>
    internal static class FuriousHost
    {
        private static readonly object Lock = new object();
        private static IUnityContainer container;

        public static IUnityContainer Container
        {
            get
            {
                lock (Lock)
                {
                    if (container == null)
                    {
                        container = new UnityContainer();
                        Global.Instance.ContainerAdapter = new UnityContainerAdapter(container);
                        Global.Instance.UnityContainer = container;
                        container.RegisterInstance<IHelper>(new Helper());
                    }
                    return container;
                }
            }
        }
    }
}
