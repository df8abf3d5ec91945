using System.Data;
using Selvirio.Business;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// The lookup window of the label documents on the older IPrintLabelController: the form
    /// MakingLabelLookupForm (its designer's name), over that controller's query lookup.
    /// </summary>
    public class LabelDocumentLookupForm : MakingLabelLookupForm
    {
        public LabelDocumentLookupForm(string opDomain, string funcKey, IPrintLabelController printLabelController,
            IgnoreCaseHashtable funcSetting, IgnoreCaseHashtable editorItem, DataRowView currRecords)
            : base(opDomain, funcKey, printLabelController.GetQueryLookup, funcSetting, editorItem, currRecords)
        {
        }
    }
}
