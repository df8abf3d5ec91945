using Selvirio.Common;
using Selvirio.Data;
using Selvirio.Business;
using Microsoft.Practices.Unity;
using System.Data;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    /// <summary>
    /// 金蝶WebAPI服务接口
    /// </summary>
    public interface IK3CloudService
    {
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="passportArgs">登录参数</param>
        /// <param name="formId">领域对象ID</param>
        /// <param name="fields">字段列表</param>
        /// <param name="where">查询条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        DataTable QueryData(IgnoreCaseHashtable passportArgs , string formId , string[] fields , string where , string orderBy);
        /// <summary>
        /// 查询仓位数据
        /// </summary>
        /// <param name="passportArgs">登录参数</param>
        /// <param name="stockNumber">仓库编码</param>
        /// <param name="keyWord">关键字</param>
        /// <returns></returns>
        DataTable QueryStockLocs(IgnoreCaseHashtable passportArgs , string stockNumber  , string keyWord);
    }
}
