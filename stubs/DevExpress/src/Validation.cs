// Stands in for DevExpress WinForms (DevExpress.XtraEditors.DXErrorProvider): written from the project's callers only.
// Errors are shown by a System.Windows.Forms.ErrorProvider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }

    /// <summary>Shows error texts beside controls, set directly or taken from the bound DataRows' column errors.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly HashSet<Control> controls = new HashSet<Control>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public object DataSource { get { return provider.DataSource; } set { provider.DataSource = value; } }

        public void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }
        /// <summary>
        /// The errorType argument is ignored in this stub, so every error shows the ErrorProvider's
        /// single icon, unlike DevExpress, whose DXErrorProvider picks a different icon for each
        /// error type.
        /// </summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            provider.SetError(control, errorText ?? string.Empty);
            if (string.IsNullOrEmpty(errorText)) controls.Remove(control); else controls.Add(control);
        }

        public string GetError(Control control) { return provider.GetError(control); }
        public bool HasErrors { get { return controls.Count > 0; } }

        public void ClearErrors()
        {
            foreach (var c in controls) provider.SetError(c, string.Empty);
            controls.Clear();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A rule a DXValidationProvider checks a control's value against.</summary>
    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; } = string.Empty;
        public ErrorType ErrorType { get; set; } = ErrorType.Default;
        public abstract bool Validate(Control control, object value);
    }

    public abstract class ValidationRule : ValidationRuleBase { }

    /// <summary>Compares a value with Value1 (and Value2) by a ConditionOperator.</summary>
    public class ConditionValidationRule : ValidationRule
    {
        public ConditionValidationRule() { }
        public ConditionValidationRule(ConditionOperator conditionOperator, object value1) { ConditionOperator = conditionOperator; Value1 = value1; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }

        public override bool Validate(Control control, object value)
        {
            string text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
            bool blank = text.Trim().Length == 0;
            var comparison = StringComparison.OrdinalIgnoreCase;
            string v1 = Value1?.ToString() ?? string.Empty;
            switch (ConditionOperator)
            {
                case ConditionOperator.None: return true;
                case ConditionOperator.IsBlank: return blank;
                case ConditionOperator.IsNotBlank: return !blank;
                case ConditionOperator.Equals: return Compare(value, Value1) == 0;
                case ConditionOperator.NotEquals: return Compare(value, Value1) != 0;
                case ConditionOperator.Less: return Compare(value, Value1) < 0;
                case ConditionOperator.Greater: return Compare(value, Value1) > 0;
                case ConditionOperator.LessOrEqual: return Compare(value, Value1) <= 0;
                case ConditionOperator.GreaterOrEqual: return Compare(value, Value1) >= 0;
                case ConditionOperator.BeginsWith: return text.StartsWith(v1, comparison);
                case ConditionOperator.EndsWith: return text.EndsWith(v1, comparison);
                case ConditionOperator.Contains: return text.IndexOf(v1, comparison) >= 0;
                case ConditionOperator.NotContains: return text.IndexOf(v1, comparison) < 0;
                // Between, NotBetween, Like, NotLike, AnyOf and NotAnyOf throw in this stub, which
                // has no Value2, while DevExpress's ConditionValidationRule evaluates them.
                default: throw new NotSupportedException(ConditionOperator.ToString());
            }
        }

        private static int Compare(object value, object other)
        {
            if (value is IComparable c && other != null && value.GetType() == other.GetType()) return c.CompareTo(other);
            if (decimal.TryParse(value?.ToString(), out var a) && decimal.TryParse(other?.ToString(), out var b)) return a.CompareTo(b);
            return string.Compare(value?.ToString(), other?.ToString(), StringComparison.Ordinal);
        }
    }

    /// <summary>Checks the controls' values against the rules set for them; failures show their ErrorText.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container?.Add(this); }

        /// <summary>Sets (or, with null, removes) the one rule of a control.</summary>
        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (rule == null) rules.Remove(control); else rules[control] = rule;
        }

        public bool Validate()
        {
            bool valid = true;
            foreach (var control in rules.Keys) valid &= Validate(control);
            return valid;
        }

        public bool Validate(Control control)
        {
            if (!rules.TryGetValue(control, out var rule)) return true;
            object value = control is BaseEdit edit ? edit.EditValue : control.Text;
            bool valid = rule.Validate(control, value);
            // The rule's ErrorType is not used here, so a failure shows with the ErrorProvider's
            // default icon, while DevExpress shows the icon for the rule's ErrorType.
            provider.SetError(control, valid ? string.Empty : rule.ErrorText);
            return valid;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }
}
