/*
 * Declares label storage for a function key in a domain. It reads the label rule, queries, counts,
 * saves and updates label rows, reports print state, and blanks labels by barcode. It also manages
 * label folders, each addressed by a folder number string.
 */
namespace LabelCloud.Business.DataServices
{
    using Selvirio.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public interface IStoreDataProvider
    {
        IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey);

        DataTable GetLabelTable(string domainNumber,
                                string funcKey,
                                DataTable dataSchema,
                                IgnoreCaseHashtable queryParams,
                                int limitCount);

        /// <summary>
        /// Pages with pageIndex and pageSize in place of the first overload's single limitCount,
        /// taking the same schema and query parameters.
        /// </summary>
        DataTable GetLabelTable(string domainNumber,
                                string funcKey,
                                DataTable dataSchema,
                                IgnoreCaseHashtable queryParams,
                                int pageIndex,
                                int pageSize);

        long GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);

        DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records);

        void UpdateLabelProperties(string domainNumber, string funcKey, DataTable records);

        /// <summary>
        /// Takes the printing domain and user details plus the Guid keys of the affected records.
        /// </summary>
        void ReportPrintState(string domainNumber,
                              string funcKey,
                              string printDomainNumber,
                              string printDomainName,
                              string printUser,
                              string printLoginMail,
                              IList<Guid> recordKeys);

        void BlankOutLabels(string domainNumber, string funcKey, DataTable dataSchema, string[] labelBarcodes);
        
        /// <summary>
        /// Returns a string; the other folder methods take a folder number string, and
        /// ModiflyLabelFolder takes the same property hashtable type.
        /// </summary>
        string CreateLabelFolder(string domainNumber, string funcKey, IgnoreCaseHashtable folderPropery);

        void ModiflyLabelFolder(string domainNumber,
                                string funcKey,
                                string folderNumber,
                                IgnoreCaseHashtable folderPropery);

        /// <summary>
        /// AddLabelToFolder and RemoveLabelForFolder take identical arguments: a folder number and
        /// a list of label barcodes.
        /// </summary>
        void AddLabelToFolder(string domainNumber,
                              string funcKey,
                              string labelFolderNumber,
                              IList<string> labelBarcodes);

        void RemoveLabelForFolder(string domainNumber,
                                  string funcKey,
                                  string labelFolderNumber,
                                  IList<string> labelBarcodes);

        DataTable GetLabelFolderDetails(string domainNumber,
                                        string funcKey,
                                        string labelFolderNumber);
        
        /// <summary>
        /// The audit, unaudit and invalid calls each take only the domain, function key and folder
        /// number.
        /// </summary>
        void AuditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);

        void UnauditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);

        void InvalidLabelFolder(string domainNumber, string funcKey, string labelFolderNumber);

        DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams);
    }
}
