/*
 * Declares server-wide environment queries: the current time, client version info as a table, and
 * address strings. GetWebPartAddress and GetModuleBillAddress take a site or module key; the rest
 * take no arguments.
 */
using System;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 全局环境服务
    /// </summary>
    public interface IGlobalEnvironment
    {
        DateTime GetCurrentTime();

        string GetImportDomainAddress();

        IgnoreCaseHashtable GetAppClientVersion();

        string GetWebRegDomainAddress();

        string GetForgetPasswordAddress();

        string GetOnlineHelpAddress();

        string GetDepositAddress();

        string GetWebPartAddress(string webSite);

        string GetAppStoreAddress();

        string GetAppPlugManagerAddress();

        string GetModuleBillAddress(string moduleKey);
    }
}
