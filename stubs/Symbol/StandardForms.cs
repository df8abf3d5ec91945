// Stand-in for the Symbol EMDK's Symbol.StandardForms device picker: with one scanner there is nothing to
// pick, so Select gives the only (first) device, or null when there is none.
namespace Symbol.StandardForms
{
    public static class SelectDevice
    {
        public static Symbol.Barcode.Device Select(string title, Symbol.Barcode.Device[] availableDevices)
        {
            return availableDevices == null || availableDevices.Length == 0 ? null : availableDevices[0];
        }
    }
}
