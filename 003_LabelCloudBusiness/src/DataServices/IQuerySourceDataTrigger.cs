/*
 * Declares a trigger with two init methods, one taking domain, cache and functional names and one
 * taking a result schema table, plus MergeData, which takes one raw row with cache and commit
 * hashtables, and a list of field names.
 */
namespace LabelCloud.Business.DataServices
{
    using Selvirio.Common;

    using System.Collections.Generic;
    using System.Data;

    public interface IQuerySourceDataTrigger
    {
        void InitTrigger(string domainNumber,
                         string cacheName,
                         string triggerFunctional,
                         string registerFunctional);

        void InitResultSchema(DataTable resultSchema);

        void MergeData(DataRow rawRow,
                       IgnoreCaseHashtable cacheData,
                       IgnoreCaseHashtable commitData);

        IList<string> GetIgnoreSignatureFields();
    }
}
