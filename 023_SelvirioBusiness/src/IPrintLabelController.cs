/*
 * Declares the operations a label controller offers. Every call is scoped by a domain number and a
 * function key. The operations cover a function's settings and label rule, query and lookup
 * tables, and correcting a record after one column changes. They also cover stored labels, which
 * are counted, loaded, saved and voided by barcode. Folder calls take a folder number, such as the
 * string CreateLabelFolder returns, to add, remove, list, audit or invalidate labels in that
 * folder. GetLabelRecordCount takes the same query parameters as GetLabelTable, so a count can be
 * checked against the limit passed for loading.
 */
using Selvirio.Common;
using System.Collections.Generic;
using System.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 商标管理器
    /// </summary>
    public interface IPrintLabelController
    {
        /// <summary>
        /// 获取功能配置
        /// </summary>
        /// <param name="funcKey">功能配置代码</param>
        /// <returns>配置项</returns>
        IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcKey);

        /// <summary>
        /// 获得标签规则
        /// </summary>
        IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey);

        /// <summary>
        /// 获取列表数据
        /// </summary>
        DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount);

        /// <summary>
        /// 修正关键数据改变的record为参照型数据
        /// </summary>
        IgnoreCaseHashtable RectifyLabelRecord(string domainNumber, string funcKey, string raiseColumnName, IgnoreCaseHashtable record);

        /// <summary>
        /// 获取自定义查询
        /// </summary>
        DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount);

        /// <summary>
        /// 获取存储的标签数量
        /// </summary>
        long GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);

        /// <summary>
        /// 获取标签表
        /// </summary>
        /// <param name="limitCount">限制返回条数</param>
        DataTable GetLabelTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitCount);

        /// <summary>
        /// 存储标签
        /// </summary>
        DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records);

        /// <summary>
        /// 作废标签
        /// </summary>
        void BlankOutLabels(string domainNumber, string funcKey, string[] labelBarcodes);

        /// <summary>
        /// 创建标签文件夹
        /// </summary>
        string CreateLabelFolder(string domainNumber, string funcKey, IgnoreCaseHashtable folderPropery);

        /// <summary>
        /// 修改标签文件夹
        /// </summary>
        void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber, IgnoreCaseHashtable folderPropery);

        /// <summary>
        /// 标签加入文件夹
        /// </summary>
        void AddLabelToFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes);

        /// <summary>
        /// 标签从文件夹中去除
        /// </summary>
        void RemoveLabelForFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes);

        /// <summary>
        /// 获得文件夹表
        /// </summary>
        DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);

        /// <summary>
        /// 获得文件夹内标签
        /// </summary>
        DataTable GetLabelFolderDetails(string domainNumber, string funcKey, string labelFolderNumber);

        /// <summary>
        /// Audits one folder, named by its folder number within the domain and function key; like
        /// the other folder-changing calls it returns nothing.
        /// </summary>
        void AuditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);
        /// <summary>
        /// Invalidates a whole folder by its number, unlike BlankOutLabels, which voids individual
        /// labels by barcode.
        /// </summary>
        void InvalidLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);
    }
}
