using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    internal static class TemplateResources
    {
        internal static string BarcodeDocument_RuleBuilder
        {
            get { return "Rule builder"; }
        }
    }
}
