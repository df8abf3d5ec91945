using System.Collections.Generic;
using System.Data;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// Callbacks ExcelImportForm takes from its callers: whether a read row may be imported, which of
    /// a batch of rows to import (existing records carry an _id), and the save of the rows to commit.
    /// </summary>
    public delegate bool CheckRecordInvailCallback(IgnoreCaseHashtable importRecord);

    public delegate IList<IgnoreCaseHashtable> LoadExitesRecordCallback(IList<IgnoreCaseHashtable> importRows);

    public delegate void SaveImportDataCallback(DataTable importData);

    /// <summary>
    /// Receives the number of rows selected in a grid view (0 when none).
    /// </summary>
    public delegate void UpdateGridViewSelectionTextCallback(int rowCount);
}
