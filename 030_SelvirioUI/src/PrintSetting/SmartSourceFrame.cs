// Written for the build from its caller (PrintSettingForm, the data source node of a remote print item whose
// source type is 1): as MetaSourceFrame, over the smart sources of the item's owners and their columns.
using System;
using System.Data;
using Furious.Common;

namespace Selvirio.UI.PrintSetting
{
    public class SmartSourceFrame : MetaSourceFrame
    {
        protected override DataTable GetSources(string ownerFilter)
        {
            return DbSelvirio.ExecuteTable("SELECT FRowID, FChsName, FChtName, FEnName FROM T_SmartSource WHERE FParentSourceID Is Null And (" + ownerFilter + ") ORDER BY FOrder");
        }

        protected override DataTable GetColumns(Guid sourceId)
        {
            return DbSelvirio.ExecuteTable(@"SELECT t1.FRowID, t2.FColumnName, t1.FChsName, t1.FChtName, t1.FEnName FROM T_SmartSource_Column t1
                LEFT JOIN V_MetadataColumn t2 ON t2.FRowID = t1.FLinkColumnID WHERE t1.FSourceID = @FSourceID ORDER BY t1.FDisplayOrder",
                new IgnoreCaseHashtable { { "@FSourceID", sourceId } });
        }
    }
}
