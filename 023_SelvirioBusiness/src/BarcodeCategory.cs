// Written for the build from its callers (030 ScmBillForm, 001's handheld screens): the kinds of a scanned
// barcode that OperationResponse.Category carries, as flags. The first three are the values 030's
// BarcodeViewController tests (StandardBarcode 0x1, StockAndStockPlace 0x2, StandardPackage 0x4); a stock's
// label, read or picked (001's names Stock, Location, StockFromStockManager), is the one stock-and-place kind.
namespace Selvirio.Business
{
    public static class BarcodeCategory
    {
        public const int StandardBarcode = 0x1;
        public const int Entity = StandardBarcode;
        public const int Stock = 0x2;
        public const int Location = Stock;
        public const int PackageBarcode = 0x4;
        public const int Package = PackageBarcode;
        public const int StockFromStockManager = Stock;
        public const int StockPlace = 0x10;
    }

    /// <summary>
    /// What a BarcodeRequest asks of the ERP adapter (BarcodeRequest.Key).
    /// </summary>
    public enum BarcodeRequestKey
    {
        QueryBarcodeBasicInformation = 0
    }

    /// <summary>
    /// The request keys as 001's stock-transfer screen names them (BarcodeRequest.Key).
    /// </summary>
    public static class DeviceRequestKeys
    {
        public const int GetBillInfo = 1;
    }
}
