/*
 * Declares the query-source store for a function key in a domain: it adds and removes data
 * triggers, counts records, and pushes, pulls and removes records selected by a filter.
 */
namespace LabelCloud.Business.DataServices
{
    using Selvirio.Common;

    using System.Data;

    public interface IQuerySourceStoreCenter
    {
        /// <summary>
        /// AddDataTrigger and RemoveDataTrigger take the same four arguments, so a trigger is named
        /// by domain, function key, cache name and trigger service name.
        /// </summary>
        void AddDataTrigger(string domainNumber,
                            string funcKey,
                            string cacheName,
                            string triggerServiceName);

        void RemoveDataTrigger(string domainNumber,
                               string funcKey,
                               string cacheName,
                               string triggerServiceName);

        long GetQuerySourceRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable filter);

        /// <summary>
        /// PushQuerySource returns a DataTable, while PushQuerySourceAsyn returns nothing, so only
        /// the first gives a result back.
        /// </summary>
        DataTable PushQuerySource(string domainNumber,
                                  string funcKey,
                                  DataTable storeData);

        void PushQuerySourceAsyn(string domainNumber,
                                 string funcKey,
                                 DataTable storeData);

        /// <summary>
        /// The four PullQuerySource overloads combine an optional dataSchema table and an optional
        /// limitRecordCount with the filter.
        /// </summary>
        DataTable PullQuerySource(string domainNumber,
                                  string funcKey,
                                  IgnoreCaseHashtable filter);

        DataTable PullQuerySource(string domainNumber,
                                  string funcKey,
                                  IgnoreCaseHashtable filter,
                                  int limitRecordCount);

        DataTable PullQuerySource(string domainNumber,
                                  string funcKey,
                                  DataTable dataSchema,
                                  IgnoreCaseHashtable filter);

        DataTable PullQuerySource(string domainNumber,
                                  string funcKey,
                                  DataTable dataSchema,
                                  IgnoreCaseHashtable filter,
                                  int limitRecordCount);

        void RemoveQuerySource(string domainNumber,
                               string funcKey,
                               IgnoreCaseHashtable filter);
    }
}
