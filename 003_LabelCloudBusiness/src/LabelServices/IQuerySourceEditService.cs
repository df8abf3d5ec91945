using System.Collections.Generic;
using Selvirio.Common;

namespace LabelCloud.Business.LabelServices
{
    /// <summary>
    /// 导入配置查询源维护服务
    /// </summary>
    public interface IQuerySourceEditService
    {
        /// <summary>
        /// 获取可维护的字段列表
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="functionalKey"></param>
        /// <returns></returns>
        IList<IgnoreCaseHashtable> GetExpendFields(string domainNumber, string functionalKey);

        /// <summary>
        /// 更新维护字段
        /// </summary>
        void UpdateExpendFields(string domainNumber, string functionalKey, IList<IgnoreCaseHashtable> fields);

        /// <summary>
        /// 开启查询源编辑
        /// </summary>
        void EnableQuerySourceEdit(string domainNumber, string functionalKey);

        /// <summary>
        /// 关闭查询源编辑
        /// </summary>
        void DisableQuerySourceEdit(string domainNumber, string functionalKey);
    }
}
