using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Selvirio.UI
{
    /// <summary>
    /// A validation rule that holds when the editor's text matches RegexFormat. Written from its callers.
    /// </summary>
    public class RegexValidationRule : ValidationRule
    {
        public string RegexFormat { get; set; }

        public override bool Validate(Control control, object value)
        {
            var text = value == null ? string.Empty : value.ToString();
            return Regex.IsMatch(text, RegexFormat ?? string.Empty);
        }
    }
}
