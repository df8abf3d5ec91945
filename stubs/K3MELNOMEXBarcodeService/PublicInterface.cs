// Stand-in for the ERP-side barcode service COM object (ProgId "K3MELNOMEXBarcodeService.PublicInterface"),
// reached by late binding. The ERP is not here: Version gives the ERP edition the program's appSettings name,
//   <add key="K3MELNOMEXBarcodeService.Version" value="..." />
// or an empty string when none is set.
using System.Configuration;
using System.Runtime.InteropServices;

namespace K3MELNOMEXBarcodeService
{
    [ComVisible(true)]
    [ProgId("K3MELNOMEXBarcodeService.PublicInterface")]
    public class PublicInterface
    {
        /// <summary>The ERP edition of the account that <paramref name="accountArguments"/> describe.</summary>
        public string Version(string accountArguments)
        {
            ConfigurationManager.RefreshSection("appSettings");
            return ConfigurationManager.AppSettings["K3MELNOMEXBarcodeService.Version"] ?? string.Empty;
        }
    }
}
