using Selvirio.Business.CodeRule;
using Selvirio.Business.Metadata;
using Furious.Authentication;
using Furious.Common;
using System.Collections.Generic;
using System;

namespace Selvirio.Business
{
    /// <summary>
    /// 编码规则服务
    /// </summary>
    [SessionContextFactory]
    public interface IBarcodeService
    {
        /// <summary>
        /// 获取业务编码对象
        /// </summary>
        /// <param name="functionalId">功能ID</param>
        /// <param name="accountNumber">帐套编号</param>
        /// <returns></returns>
        BarcodeSetting GetBarcodeSetting(Guid functionalId, string accountNumber);

        /// <summary>
        /// 保存编码设置
        /// </summary>
        /// <param name="functionalId"></param>
        /// <param name="setting"></param>
        void SaveBarcodeSetting(Guid functionalId, BarcodeSetting setting);

        /// <summary>
        /// 获取动态属性结构
        /// </summary>
        /// <param name="functionalId"></param>
        /// <param name="accountNumber"></param>
        /// <returns></returns>
        DynamicSetting GetDynamicSetting(Guid functionalId, string accountNumber);

        /// <summary>
        /// 获取动态编码流水的结构
        /// </summary>
        /// <param name="functionalId"></param>
        /// <param name="accountNumber"></param>
        /// <returns></returns>
        DynamicSerialSetting GetDynamicSerialSetting(Guid functionalId, string accountNumber);

        /// <summary>
        /// 获取动态查询的结构
        /// </summary>
        /// <param name="functionalId"></param>
        /// <param name="accountNumber"></param>
        /// <returns></returns>
        DynamicReportSetting GetDynamicReportSetting(Guid functionalId, string accountNumber);


        /// <summary>
        /// 获取业务编码逻辑设置
        /// </summary>
        /// <param name="logicalId">逻辑ID</param>
        /// <returns></returns>
        LogicalSetting GetLogicalSetting(Guid logicalId);


        /// <summary>
        /// 根据编码实例获取匹配的Mapping列表
        /// </summary>
        /// <param name="codeInstanceId">编码实例ID</param>
        /// <returns>匹配的Mapping列表</returns>
        IgnoreCaseDictionary<IList<Mapping>> GetMappings(Guid codeInstanceId);

        /// <summary>
        /// 根据逻辑ID和业务数据生成新编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="trans"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        IgnoreCaseHashtable CreateCodeByRule(string accountNumber, string userName, string tableName, System.Data.Common.DbTransaction trans, IgnoreCaseHashtable record, 
            string[] primaryKeys);

        /// <summary>
        /// Batch form of the transactional create above. Every record in records gets the same
        /// account, user, table and primaryKeys under the caller's trans, and a list comes back in
        /// place of a single record.
        /// </summary>
        List<IgnoreCaseHashtable> CreateCodeByRule(string accountNumber, string userName, string tableName, System.Data.Common.DbTransaction trans, 
            List<IgnoreCaseHashtable> records, string[] primaryKeys);

        /// <summary>
        /// 根据逻辑ID和业务数据移动编码到新编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="trans"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        IgnoreCaseHashtable UpdateCodeByRule(string accountNumber, string userName, string tableName, System.Data.Common.DbTransaction trans, IgnoreCaseHashtable record, 
            string[] primaryKeys);

        /// <summary>
        /// Batch form of the transactional update above. It takes the caller's trans just as the
        /// single-record form does, and the same primaryKeys apply to every record.
        /// </summary>
        List<IgnoreCaseHashtable> UpdateCodeByRule(string accountNumber, string userName, string tableName, System.Data.Common.DbTransaction trans,
            List<IgnoreCaseHashtable> records, string[] primaryKeys);


        /// <summary>
        /// 根据逻辑ID和业务数据生成新编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        IgnoreCaseHashtable CreateCodeByRule(string accountNumber, string userName, string tableName, IgnoreCaseHashtable record, 
            string[] primaryKeys);

        /// <summary>
        /// Batch form of the create without a transaction argument. It shares its name with the
        /// transactional batch overload, where trans sits between tableName and records, so keep
        /// the argument order when switching between them.
        /// </summary>
        List<IgnoreCaseHashtable> CreateCodeByRule(string accountNumber, string userName, string tableName, 
            List<IgnoreCaseHashtable> records, string[] primaryKeys);


        /// <summary>
        /// 根据逻辑ID和业务数据移动编码到新编码（没有事务的方式）
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        IgnoreCaseHashtable UpdateCodeByRule(string accountNumber, string userName, string tableName, IgnoreCaseHashtable record, string[] primaryKeys);

        /// <summary>
        /// Batch form of the update without a transaction argument. It is paired with the
        /// single-record form above and returns a list in place of one record.
        /// </summary>
        List<IgnoreCaseHashtable> UpdateCodeByRule(string accountNumber, string userName, string tableName, List<IgnoreCaseHashtable> records, string[] primaryKeys);
    }
}
