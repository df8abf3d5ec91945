namespace Selvirio.UI
{
    /// <summary>
    /// The anti-fake label function's screen (Constants.Key_AntiFakeLabelFunctionClass, 012's
    /// AntifakeAppExpend): a label document over the controller its "controller" argument names
    /// ("AntiFakeLabelController"). Written from the type strings that name it.
    /// </summary>
    public class AntiFakeDocumentControl : LabelDocumentBase
    {
    }
}
