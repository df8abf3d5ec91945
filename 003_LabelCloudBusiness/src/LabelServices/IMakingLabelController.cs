using System.Collections.Generic;
using System.Data;
using Selvirio.Common;

namespace LabelCloud.Business.LabelServices
{
    /// <summary>
    /// 制签控制器接口
    /// </summary>
    public interface IMakingLabelController
    {
        /// <summary>
        /// 获取功能配置
        /// </summary>
        IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcKey);

        /// <summary>
        /// 获取制签规则数据
        /// </summary>
        IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey);

        /// <summary>
        /// 获得查询对象数据表
        /// </summary>
        DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount);

        /// <summary>
        /// 校正记录数据集
        /// </summary>
        IgnoreCaseHashtable RectifyLabelRecord(string domainNumber, string funcKey, string raiseColumnName, IgnoreCaseHashtable record);

        /// <summary>
        /// 模糊匹配查询
        /// </summary>
        DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount);

        /// <summary>
        /// 获取索引类型求签记录
        /// </summary>
        long GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);

        /// <summary>
        /// 获得索引类型求签记录
        /// </summary>
        DataTable GetLabelTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitCount);

        /// <summary>
        /// 保存求签记录
        /// </summary>
        DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records);

        /// <summary>
        /// 报告打印状态
        /// </summary>
        void ReportPrintState(string domainNumber, string funcKey, string printDomainNumber, string printDomainName, string printUser, string printLoginMail, IList<System.Guid> recordKeys);

        /// <summary>
        /// 条码作废
        /// </summary>
        void BlankOutLabels(string domainNumber, string funcKey, string[] labelBarcodes);

        /// <summary>
        /// 创建求签夹
        /// </summary>
        string CreateLabelFolder(string domainNumber, string funcKey, IgnoreCaseHashtable folderPropery);

        /// <summary>
        /// 修改求签夹
        /// </summary>
        void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber, IgnoreCaseHashtable folderPropery);

        /// <summary>
        /// 条码添加到求签夹
        /// </summary>
        void AddLabelToFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes);

        /// <summary>
        /// 从求签夹移除条码
        /// </summary>
        void RemoveLabelForFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes);

        /// <summary>
        /// 查询求签夹
        /// </summary>
        DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);

        /// <summary>
        /// 查询求签夹明细
        /// </summary>
        DataTable GetLabelFolderDetails(string domainNumber, string funcKey, string labelFolderNumber);

        /// <summary>
        /// 求签夹送审
        /// </summary>
        void AuditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);

        /// <summary>
        /// 反审求签夹
        /// </summary>
        void UnauditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);

        /// <summary>
        /// 作废求签夹
        /// </summary>
        void InvalidLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);
    }
}
