using System.Drawing;

namespace Selvirio.UI.Properties
{
    /// <summary>
    /// Written by hand: the .resx behind this resource class is not in the repository. Strings are
    /// the plainest value each name implies ({n} marks the values callers format in); images are
    /// blank placeholders.
    /// </summary>
    internal static class CodeRuleResources
    {
        internal static string Txt_AppendRule
        {
            get { return "Append rule"; }
        }

        internal static string Txt_AppendRuleItem
        {
            get { return "Append rule item"; }
        }

        internal static string Txt_DeleteRuleMessage
        {
            get { return "Delete rule message"; }
        }

        internal static string Txt_RemoveRule
        {
            get { return "Remove rule"; }
        }

        internal static string Txt_RemoveRuleItem
        {
            get { return "Remove rule item"; }
        }
    }
}
