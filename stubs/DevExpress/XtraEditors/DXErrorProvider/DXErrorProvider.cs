// Stand-in for DevExpress (DevExpress.XtraEditors.DXErrorProvider): error icons beside controls, shown
// with a WinForms ErrorProvider, and validation rules kept for editors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }
    public enum CompareControlOperator { None, Equals, NotEquals, Less, Greater, GreaterOrEqual, LessOrEqual }

    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : this() { container?.Add(this); }
        public DXErrorProvider(ContainerControl parentControl) : this() { ContainerControl = parentControl; }

        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }

        /// <summary>Whether any control has an error shown.</summary>
        public bool HasErrors { get { foreach (var text in errors.Values) if (!string.IsNullOrEmpty(text)) return true; return false; } }

        /// <summary>Shows an error icon with the text beside the control; an empty text takes it away.</summary>
        public void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }

        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (errorType == ErrorType.None) errorText = string.Empty;
            errors[control] = errorText ?? string.Empty;
            // Every error type shows the one WinForms error icon in this stub, unlike DevExpress,
            // which draws a different icon for Information, Warning and Critical errors.
            provider.SetError(control, errorText ?? string.Empty);
        }

        public string GetError(Control control) { string text; return control != null && errors.TryGetValue(control, out text) ? text : string.Empty; }

        public void ClearErrors()
        {
            foreach (var control in new List<Control>(errors.Keys)) provider.SetError(control, string.Empty);
            errors.Clear();
        }

        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { provider.SetIconAlignment(control, alignment); }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }

    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; } = ErrorType.Default;
    }

    public class ValidationRule : ValidationRuleBase { }

    public class ConditionValidationRule : ValidationRule
    {
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
    }

    /// <summary>The same rule under the name older designer files give it.</summary>
    public class ConditionValidatonRule : ConditionValidationRule { }

    public class CompareAgainstControlValidationRule : ValidationRule
    {
        public Control Control { get; set; }
        public CompareControlOperator CompareControlOperator { get; set; }
    }

    /// <summary>Keeps the validation rules of editors, and their error icons' alignment.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();
        readonly Dictionary<Control, ErrorIconAlignment> alignments = new Dictionary<Control, ErrorIconAlignment>();

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) : this() { container?.Add(this); }

        /// <summary>
        /// A rule is only stored here. Nothing in this stub checks it against the editor's value or
        /// shows an error for it, whereas DevExpress checks rules when it validates the editors.
        /// </summary>
        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (control == null) return;
            if (rule == null) rules.Remove(control); else rules[control] = rule;
        }

        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { if (control != null) alignments[control] = alignment; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
