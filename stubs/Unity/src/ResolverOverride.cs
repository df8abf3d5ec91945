// Stand-in for Microsoft.Practices.Unity 2.x: the ResolverOverride name of the 2.x namespace
// (callers pass `new Microsoft.Practices.Unity.ResolverOverride[0]`), a kind of Unity 5's override.
namespace Microsoft.Practices.Unity
{
    public abstract class ResolverOverride : global::Unity.Resolution.ResolverOverride
    {
        protected ResolverOverride(string name)
            : base(name)
        {
        }
    }
}
