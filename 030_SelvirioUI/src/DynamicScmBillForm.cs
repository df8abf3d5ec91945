// Written for the build from its callers (001 StockTransferStandard, StockTransferStandardEx): the base of the
// bill screens whose editors are laid out from the function's bill setting. Everything else they call is
// ScmBillForm's.
namespace Selvirio.UI
{
    public class DynamicScmBillForm : ScmBillForm
    {
        /// <summary>
        /// The bill setting of the function's bill link, as the ERP adapter gives it (StockTransferStandardEx reads
        /// CurrentSetting after this base; ScmBillForm lays its lists and editors out from it next).
        /// </summary>
        protected override void OnInitializationTerminalRecords()
        {
            base.OnInitializationTerminalRecords();
            CurrentSetting = ErpAdapter.GetScmBillSetting(AuthInfo, BillLink);
        }
    }
}
