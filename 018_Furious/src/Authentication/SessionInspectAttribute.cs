/*
 * Attribute shortcut that registers SessionInspect as a method's safety inspection.
 */
namespace Furious.Authentication
{
    public class SessionInspectAttribute : SafetyInspectAttribute
    {
        public SessionInspectAttribute() : base(typeof(SessionInspect)) { }
    }
}
