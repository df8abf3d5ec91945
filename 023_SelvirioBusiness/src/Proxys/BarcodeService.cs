/*
 * Exposes rule-based code generation for records by forwarding each call to the IBarcodeBisService
 * that ServicesHelper.Get returns. Two overloads create records and two update them. Each pair has
 * a single-record form taking an IgnoreCaseHashtable and a batch form taking a List of them. The
 * class holds no fields and does not transform anything: arguments go through unchanged and in the
 * same order, and the service's result is returned as is.
 */
using Furious.Common;
using Selvirio.Business.Proxys.Aspect;
using Selvirio.Common.Service.IServices;
using Selvirio.Common.Service.Services;
using PostSharp.Laos;

namespace Selvirio.Business.Proxys
{
    /// <summary>
    /// The Log aspect attribute is placed once on the class rather than on each member; what it
    /// records is defined by that aspect, not here.
    /// </summary>
    [Log]
    public class BarcodeService : IBarcodeService
    {
        #region IBarcodeService 成员
        /// <summary>
        /// 新增记录，自动根据编码规则生成编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable CreateCodeByRule(string accountNumber, string userName,
                                                    string tableName, IgnoreCaseHashtable record,
                                                    string[] primaryKeys)
        {
            // The service is resolved through ServicesHelper.Get on every call, and this method
            // adds no null checks or exception handling of its own, so whatever the business
            // service returns or throws reaches the caller unchanged.
            return ServicesHelper.Get<IBarcodeBisService>().CreateCodeByRule(accountNumber, userName, tableName, record,
                                                                             primaryKeys);
        }

        /// <summary>
        /// 批量新增记录，自动根据编码规则生成编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="records"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<IgnoreCaseHashtable> CreateCodeByRule(string accountNumber, string userName, string tableName,
                                                                                      System.Collections.Generic.List<IgnoreCaseHashtable>
                                                                                          records,
                                                                                      string[] primaryKeys)
        {
            // The batch list is handed over whole rather than looped here, so per-record order and
            // partial-failure behaviour depend entirely on the business service's List overload.
            return ServicesHelper.Get<IBarcodeBisService>().CreateCodeByRule(accountNumber, userName, tableName, records,
                                                                             primaryKeys);
        }

        /// <summary>
        /// 修改记录，自动根据编码规则生成编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="record"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable UpdateCodeByRule(string accountNumber, string userName, string tableName,
                                                    IgnoreCaseHashtable record,
                                                    string[] primaryKeys)
        {
            // Overload resolution picks this single-record form because record is an
            // IgnoreCaseHashtable rather than a List.
            return ServicesHelper.Get<IBarcodeBisService>().UpdateCodeByRule(accountNumber, userName, tableName, record,
                                                                             primaryKeys);
        }

        /// <summary>
        /// 批量修改记录，自动根据编码规则生成编码
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="userName"></param>
        /// <param name="tableName"></param>
        /// <param name="records"></param>
        /// <param name="primaryKeys"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<IgnoreCaseHashtable> UpdateCodeByRule(string accountNumber, string userName, string tableName,
                                                                                      System.Collections.Generic.List<IgnoreCaseHashtable>
                                                                                          records,
                                                                                      string[] primaryKeys)
        {
            // The returned List is the business service's result, whether or not it is the same
            // instance as records.
            return ServicesHelper.Get<IBarcodeBisService>().UpdateCodeByRule(accountNumber, userName, tableName, records,
                                                                             primaryKeys);
        }
        #endregion
    }
}
