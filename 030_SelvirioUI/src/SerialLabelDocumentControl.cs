namespace Selvirio.UI
{
    /// <summary>
    /// The serial-label function's screen (the type string Constants.Key_SerialLabelFunctionClass names):
    /// a label document over the controller its "controller" argument names ("SerialLabelController").
    /// Written from the type strings that name it; LabelDocumentBase does the work.
    /// </summary>
    public class SerialLabelDocumentControl : LabelDocumentBase
    {
    }
}
