// Written for the build from its callers (001 StockTransferStandard, StockTransferStandardEx): the base of the
// bill screens whose editors are laid out from the function's bill setting. Everything they call is
// ScmBillForm's.
namespace Selvirio.UI
{
    public class DynamicScmBillForm : ScmBillForm
    {
    }
}
