/*
 * Builds the context table for a remote call from the current language code. When a Passport is
 * stored globally, it also adds that passport's session id and its DomainNumber property.
 */
using System.Reflection;
using Selvirio.Authentication;

namespace Selvirio.Common
{
    /// <summary>
    /// 以当前登录凭证生成请求上下文：SessionId、DomainNumber、LangCode
    /// </summary>
    public class ContextFactory : IContextFactory
    {
        public IgnoreCaseHashtable CreateContextRecord(MethodBase method)
        {
            var context = new IgnoreCaseHashtable { { "LangCode", Global.CurrentLangCode } };
            var passport = Global.Instance["Passport"] as Passport;
            // Without a Passport, the context carries only LangCode.
            if (passport != null)
            {
                context["SessionId"] = passport.Session.SessionId;
                context["DomainNumber"] = passport.Properties["DomainNumber"];
            }
            return context;
        }
    }
}
