using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 短代码服务接口。
    /// </summary>
    public interface IShortCode
    {
        /// <summary>
        /// 请求一个动作代码
        /// </summary>
        /// <param name="expSeconds">代码将过期的秒数(0：永不过期)</param>
        string RequestActionCode(string domainNumber, string appInstanceKey, long expSeconds, IgnoreCaseHashtable actionArgs);

        /// <summary>
        /// 释放动作代码
        /// </summary>
        void ReleaseActionCode(string domainNumber, string appInstanceKey, string actionCode);

        /// <summary>
        /// 获取动作信息
        /// </summary>
        IgnoreCaseHashtable GetActionInfo(string actionCode);
    }
}
