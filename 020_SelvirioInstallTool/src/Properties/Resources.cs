// Stands in for the tool's missing resources (Resources.resx): the SQL text Program runs.
namespace Selvirio.InstallTool.Properties
{
    internal static class Resources
    {
        /// <summary>Gives the barcode table's name when the account database holds it, else no row.</summary>
        internal static string Sql_GetBarcodeTable
        {
            get { return "SELECT name FROM sys.sysobjects WHERE name = 't_melnomex_barcode' AND xtype = 'U'"; }
        }
    }
}
