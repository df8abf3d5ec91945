namespace Selvirio.UI.Functionals
{
    using System.ComponentModel;

    /// <summary>
    /// The designer component the test forms (SelvirioControlsForm, XtraForm1) drop beside their
    /// SmartSource: it keeps the connection string set at design time. Written from its callers,
    /// which only set ConnectionString.
    /// </summary>
    public class SmartSourceManager : Component
    {
        public string ConnectionString { get; set; }
    }
}
