/*
 * Extends IBarcodeDevice with TriggerBarcodeEvent, which takes a barcode string.
 */
namespace Selvirio.Device
{
    public interface IDebugBarcodeDevice : IBarcodeDevice
    {
        void TriggerBarcodeEvent(string barcode);
    }
}
