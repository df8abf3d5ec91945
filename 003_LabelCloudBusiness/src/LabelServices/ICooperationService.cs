/*
 * Declares the operations for sharing functionals between a domain and its suppliers. They
 * publish, update and recall a shared functional, grant and revoke supplier access, and sync print
 * templates. Other members mark query sources for automatic sharing, then share, recycle and mark
 * them read, and find auto-share mappings. Suppliers are named by a supplier number string.
 */
namespace LabelCloud.Business.LabelServices
{
    using Selvirio.Common;

    using System;
    using System.Collections.Generic;
    using System.Data;

    public interface ICooperationService
    {/// <summary>
        /// 发布共享功能
        /// </summary>        
        void PublishSerialFunctional(string domainNumber,
                                     string appInstanceKey,
                                     Guid channelGroupId,
                                     string functionalKey,
                                     IgnoreCaseHashtable functionalCaptions,
                                     IgnoreCaseHashtable funcInfoArgs,
                                     IList<IgnoreCaseHashtable> permissionSchema,
                                     DataTable defaultRolePermission,
                                     IList<IgnoreCaseHashtable> modules,
                                     IgnoreCaseHashtable supplierFuncInfoArgs,
                                     IList<IgnoreCaseHashtable> supplierPermissionSchema);

        /// <summary>
        /// Takes only captions and the supplier-side arguments, with no app instance, channel group
        /// or modules.
        /// </summary>
        void UpdateSupplierSerialTemplate(string domainNumber,
                                          string functionalKey,
                                          IgnoreCaseHashtable functionalCaptions,
                                          IgnoreCaseHashtable supplierFuncInfoArgs,
                                          IList<IgnoreCaseHashtable> supplierPermissionSchema);

        /// <summary>
        /// 停止共享功能
        /// </summary>        
        void RecallSerialFunctional(string domainNumber, string functionalKey);

        /// <summary>
        /// 获取所有已授权访问指定功能的供应商的域列表
        /// </summary>        
        IList<string> GetAllowAccessFunctionalDomainList(string domainNumber, string functionalKey);

        /// <summary>
        /// 授权指定供应商访问指定共享功能
        /// </summary>        
        void AllowAccessFunctional(string domainNumber, string functionalKey, string supplierNumber);

        /// <summary>
        /// 同步指定共享功能的标签模板
        /// </summary>        
        void SynchFunctionalPrintTemplate(string domainNumber, string functionalKey);

        /// <summary>
        /// 同步指定供应商访问指定共享功能的标签模板
        /// </summary>        
        void SynchFunctionalPrintTemplate(string domainNumber, string functionalKey, string supplierNumber);

        /// <summary>
        /// 撤销指定供应商权限
        /// </summary>        
        void DeniedAccessFunctional(string domainNumber, string functionalKey, string supplierNumber);

        /// <summary>
        /// 撤销指定供应商的全部权限
        /// </summary>        
        void DeniedAccessByDomain(string domainNumber, string supplierNumber);

        /// <summary>
        /// Sets a single flag per functional key.
        /// </summary>
        void SetQuerySourceAutoShare(string domainNumber, string functionalKey, bool isAutoShare);

        /// <summary>
        /// Takes a target supplier number and a DataTable, while RecycleQuerySource takes the table
        /// without a supplier.
        /// </summary>
        void ShareQuerySource(string domainNumber,
                              string functionalKey,
                              string supplierNumber,
                              DataTable querySource);

        void RecycleQuerySource(string domainNumber,
                                string functionalKey,
                                DataTable querySource);

        /// <summary>
        /// Records are named by an array of logic-key Guids, not by a table.
        /// </summary>
        void SetQuerySourceReaded(string domainNumber,
                                  string functionalKey,
                                  Guid[] recordLogicKeys);

        /// <summary>
        /// Returns a list of hashtables for one functional key.
        /// </summary>
        IList<IgnoreCaseHashtable> FindFunctionalAutoShareMappings(string domainNumber, string functionalKey);
    }
}
