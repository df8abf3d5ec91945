/*
 * Supplies the fixed English captions for the terminal settings form: page titles, section
 * captions and the labels of the layout, relation-table and buffer-column commands. Every property
 * returns a constant string literal and holds no state. None of the texts carries a {n}
 * placeholder, so callers format no values into them.
 */
using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    internal static class TerminalResources
    {
        internal static string ErpTerminalSettingForm_BufferViewTitle
        {
            get { return "Buffer view title"; }
        }

        internal static string Page_DocHeader
        {
            get { return "Doc header"; }
        }

        internal static string Page_ScanEditor
        {
            get { return "Scan editor"; }
        }

        /// <summary>
        /// The Append/Remove pairs below return distinct literals, so the add and remove commands
        /// for a layout editor or a relation table always show different captions.
        /// </summary>
        internal static string Txt_AppendGeneralColumn
        {
            get { return "Append general column"; }
        }

        internal static string Txt_AppendLayoutEditor
        {
            get { return "Append layout editor"; }
        }

        internal static string Txt_AppendRelationTable
        {
            get { return "Append relation table"; }
        }

        internal static string Txt_BarcodeQuery
        {
            get { return "Barcode query"; }
        }

        internal static string Txt_BufferColumnDelete
        {
            get { return "Buffer column delete"; }
        }

        internal static string Txt_DetailBufferColumnsCaption
        {
            get { return "Detail buffer columns caption"; }
        }

        internal static string Txt_DetailHeaderColumnsCaption
        {
            get { return "Detail header columns caption"; }
        }

        internal static string Txt_Layout
        {
            get { return "Layout"; }
        }

        internal static string Txt_RemoveLayoutEditor
        {
            get { return "Remove layout editor"; }
        }

        internal static string Txt_RemoveRelationTable
        {
            get { return "Remove relation table"; }
        }
    }
}
