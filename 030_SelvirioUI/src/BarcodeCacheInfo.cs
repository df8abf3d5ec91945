// Written for the build from its caller (BarcodeViewController): a scanned barcode's response kept in the
// controller's cache, and whether it may still be used.
using Selvirio.Business;

namespace Selvirio.UI
{
    public class BarcodeCacheInfo
    {
        public OperationResponse BarcodeContext { get; set; }

        public bool CanUse { get; set; }
    }
}
