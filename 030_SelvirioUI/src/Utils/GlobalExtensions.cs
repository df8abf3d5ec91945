using System;
using System.Data;
using System.Text;
using Selvirio;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI.Utils
{
    public static class GlobalExtensions
    {
        /// <summary>
        /// 获取登录通行证
        /// </summary>
        public static Passport GetPassport(this Global target){
            // Throws InvalidCastException if the "Passport" entry holds some other type; a missing
            // entry comes back as null.
            return (Passport)target.Properties["Passport"];
        }

        /// <summary>
        /// 获取登录时的工厂编号
        /// </summary>
        public static string GetDomainNumber(this Global target)
        {
            return target.GetPassport().Properties.GetString("DomainNumber");
        }

        /// <summary>
        /// 获取系统当前时间
        /// </summary>
        public static DateTime GetCurrentTime(this Global target) 
        {
            // The time comes from the object registered under the name "ServerObj", not from the
            // local clock.
            var globalEnv = target.Container.Resolve<IGlobalEnvironment>("ServerObj");
            return globalEnv.GetCurrentTime();
        }

        /// <summary>
        /// The service registered under the given name (e.g. "ServerObj") in the global container.
        /// </summary>
        public static T GetService<T>(this Global target, string name)
        {
            return target.Container.Resolve<T>(name);
        }

       
    }
}
