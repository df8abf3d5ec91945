/*
 * Service entry points: a user's functionals for a ClientType, a report's ReportSetting by Guid,
 * and initialization of an account's database by account number.
 */
using System;
using Furious.Common;
using Furious.Authentication;
using Selvirio.Business.ReportService;

namespace Selvirio.Business
{
    public interface ISelvirioService
    {
        FuncationalGroupInfo GetFunctionalsByUser(SelvirioAuthInfo authInfo, ClientType clientType);

        ReportSetting GetReportSetting(Guid reportId);

        void InitialiationAccountDataBase(string accountNumber);
    }
}
