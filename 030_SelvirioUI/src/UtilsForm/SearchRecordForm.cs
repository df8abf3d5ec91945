/*
 * Declares a callback taking search keys and criteria, returning IgnoreCaseHashtable records.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Furious.Common;

namespace Selvirio.UI.UtilsForm
{
    public delegate IList<IgnoreCaseHashtable> SearchRecordsHandler(string[] searchKeys, string criteria);
}
