/*
 * Attribute shortcut selecting SessionContextFactory as the context-info factory.
 */
namespace Furious.Authentication
{
    public class SessionContextFactoryAttribute : ContextInfoFactoryAttribute
    {
        public SessionContextFactoryAttribute() : base(typeof(SessionContextFactory)) { }
    }
}
