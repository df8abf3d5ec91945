/*
 * Describes a control for one field of a scanned bill, with an id key and value, focus captions,
 * editable text and attaching or detaching an OperationResponse.
 */
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Business.Terminals;

namespace Selvirio.UI
{
    /// <summary>
    /// 单据扫描过程所需的界面元素接口
    /// </summary>
    public interface IBarcodeViewControl
    {
        string IdKey { get; }

        object IdValue { get; set; }

        string FocusCaption { get; }

        string LostFocusCaption { get; }

        OperationResponse BarcodeResponse { get; }

        void Attach(OperationResponse barcodeResponse);

        void Detach();

        string Text { get; set; }

        bool ReadOnly { get; set; }
    }
}
