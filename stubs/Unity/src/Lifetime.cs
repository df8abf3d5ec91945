// Stand-in for Microsoft.Practices.Unity 2.x: the lifetime manager names of the 2.x namespace.
// Unity 5 takes lifetimes as ITypeLifetimeManager / IInstanceLifetimeManager, while 2.x callers hold
// them in a variable of type LifetimeManager; here LifetimeManager is every one of those kinds.
using Unity.Lifetime;

namespace Microsoft.Practices.Unity
{
    /// <summary>A lifetime manager usable for RegisterType, RegisterInstance and factories alike.</summary>
    public interface LifetimeManager : ITypeLifetimeManager, IInstanceLifetimeManager, IFactoryLifetimeManager
    {
    }

    /// <summary>One instance per container, disposed with it (Unity 5's manager).</summary>
    public class ContainerControlledLifetimeManager : global::Unity.Lifetime.ContainerControlledLifetimeManager, LifetimeManager
    {
    }
}
