/*
 * Remote printing contract. Settings are created by a map Guid, or by a print source with or
 * without primary keys, and the printing calls follow the same split. Creating settings and
 * listing printers take no authentication, while printing and export take an AuthenticationInfo, a
 * printer Guid, a template Guid and an argument hashtable.
 */
using System.Collections.Generic;
using Furious.Authentication;
using Furious.Common;
using System;

namespace Selvirio.Business.PrintService
{
    public interface IRemotePrintService
    {
        IList<string> GetPrinterNames();

        RemotePrintSetting CreateSettingByMapSettingId(Guid mapId);

        /// <summary>
        /// The primaryKeys overloads, here and in PrintReport, add a string array to the same print
        /// source.
        /// </summary>
        RemotePrintSetting CreateSetting(Guid printSourceId, string[] primaryKeys);

        RemotePrintSetting CreateSetting(Guid printSourceId);

        /// <summary>
        /// Print calls take AuthenticationInfo, not the SelvirioAuthInfo used by the ERP contracts.
        /// </summary>
        void PrintReportByMapSetting(AuthenticationInfo authInfo, Guid mapId,
            Guid printerId, Guid templateId, IgnoreCaseHashtable arguments);

        void PrintReport(AuthenticationInfo authInfo, Guid printSourceId,
            Guid printerId, Guid templateId, IgnoreCaseHashtable arguments, string[] primaryKeys);

        void PrintReport(AuthenticationInfo authInfo, Guid printSourceId,
            Guid printerId, Guid templateId, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Export is addressed by a functional Guid rather than a print source or map, but still
        /// takes a printer Guid.
        /// </summary>
        void ExportReport(AuthenticationInfo authInfo, Guid functionalId,
            Guid printerId, Guid templateId, IgnoreCaseHashtable arguments);
    }
}
