using Selvirio.Common;
using System.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 自定义服务接口
    /// </summary>
    public interface IMelnomexService
    {
        /// <summary>
        /// 获取普通源数据表，针对一般的业务不存在“表头-表体”主从关系。
        /// </summary>
        /// <param name="passportArgs">通行证参数</param>
        /// <param name="config">自定义功能名称</param>
        /// <param name="filterArgs">过滤器，如果为空则获取所有数据</param>
        /// <returns>源数据表，如果查无符合要求的数据则返回一个空表。</returns>
        DataTable QuerySourceData(IgnoreCaseHashtable passportArgs, string config, IgnoreCaseHashtable filterArgs);

        /// <summary>
        /// 查询查找数据
        /// </summary>
        /// <param name="passportArgs">通行证参数</param>
        /// <param name="lookupName">查找的名称</param>
        /// <param name="keyword">匹配的关键词，如果是编码类型可能会同时输入一系列的编码，并以分号分割，如果是查询某个用户的类型可能也存在多个关键词的可能。</param>
        /// <param name="record">用户已经输入的记录</param>
        DataTable QueryLookupData(IgnoreCaseHashtable passportArgs, string config, string lookupName, string keyword, IgnoreCaseHashtable record);

        /// <summary>
        /// 获取主从关系的表头数据源，用于自定义明细调用，其它自定义程序请调用QuerySourceData.
        /// </summary>
        DataTable QuerySourceHead(IgnoreCaseHashtable passportArgs, string config, IgnoreCaseHashtable filterArgs);

        /// <summary>
        /// 获取主从关系中的表体数据源，在用户交互界面中用于表体数据快速编辑与修改。
        /// </summary>
        /// <param name="passportArgs">通行证参数</param>
        /// <param name="config">自定义配置</param>
        /// <param name="filterArgs">过滤器</param>
        /// <returns>数据表</returns>
        DataTable QuerySourceDetail(IgnoreCaseHashtable passportArgs, string config, IgnoreCaseHashtable filterArgs);
        

        /// <summary>
        /// 事务提交数据，该方法会根据提交数据确定记录的更新方式，如果主键为新值则执行insert 操作，如果主键为已存在值则执行update操作。
        /// </summary>
        /// <param name="passportArgs">通行证参数</param>
        IgnoreCaseHashtable CommitData(IgnoreCaseHashtable passportArgs, string config, DataTable headTable, DataTable detailTable, IgnoreCaseHashtable commitArgs);


    }
}
