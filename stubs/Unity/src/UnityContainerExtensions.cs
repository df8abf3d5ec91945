// Stand-in for Microsoft.Practices.Unity 2.x: UnityContainerExtensions called by its full name
// (`Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<T>(container, ...)`). Plain static
// methods, not extensions, so `container.Resolve<T>()` keeps finding Unity 5's extension alone.
using Unity;

namespace Microsoft.Practices.Unity
{
    public static class UnityContainerExtensions
    {
        public static T Resolve<T>(IUnityContainer container, params global::Unity.Resolution.ResolverOverride[] overrides)
        {
            return global::Unity.UnityContainerExtensions.Resolve<T>(container, overrides);
        }

        public static T Resolve<T>(IUnityContainer container, string name, params global::Unity.Resolution.ResolverOverride[] overrides)
        {
            return global::Unity.UnityContainerExtensions.Resolve<T>(container, name, overrides);
        }
    }
}
