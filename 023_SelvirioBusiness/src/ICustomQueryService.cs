using Selvirio.Business.Metadata;
using Furious.Authentication;
using System;

namespace Selvirio.Business
{
    /// <summary>
    /// 业务查询服务
    /// </summary>
    [SessionContextFactory]
    public interface ICustomQueryService
    {
        /// <summary>
        /// 获取业务查询设置
        /// </summary>
        /// <param name="functionalId">功能ID</param>
        /// <param name="accountNumber">帐套编号</param>
        /// <returns>业务查询设置</returns>
        CustomQuerySetting GetCustomQuerySetting(Guid functionalId, string accountNumber);
    }
}
