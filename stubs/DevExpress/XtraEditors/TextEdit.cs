// Stand-in for DevExpress (DevExpress.XtraEditors): the text editor, a text box whose text is the value
// (or a number or date under a numeric or date mask), and the memo editor.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        bool showingPrompt;

        public event SpinEventHandler Spin;

        public override string EditorTypeName { get { return "TextEdit"; } }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        protected override Control CreateInnerControl() { return new TextBoxMaskBox(); }

        /// <summary>The text box of the editor; null for kinds that show their value otherwise.</summary>
        protected internal TextBoxMaskBox MaskBox { get { return InnerControl as TextBoxMaskBox; } }

        protected virtual bool AcceptsReturn { get { return false; } }
        protected virtual bool AcceptsTab { get { return false; } }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            inner.TextChanged += (s, e) => { if (!IsUpdatingDisplay && !showingPrompt) OnInnerTextChanged(); };
            inner.KeyPress += (s, e) => { if (MaskBox != null && !Properties.Mask.AcceptsChar(e.KeyChar)) e.Handled = true; };
            inner.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) OnSpin(new SpinEventArgs(e.KeyCode == Keys.Up), e);
                else if (e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) DoValidate();
            };
        }

        /// <summary>The user changed the text: the value follows it.</summary>
        protected virtual void OnInnerTextChanged() { OnInnerValueChanged(); }

        protected override object GetInnerValue()
        {
            return Properties.Mask.Parse(InnerControl.Text, EditValue);
        }

        void OnSpin(SpinEventArgs e, KeyEventArgs key)
        {
            Spin?.Invoke(this, e);
            if (e.Handled) key.Handled = true;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Properties.AllowMouseWheel && ContainsFocus) Spin?.Invoke(this, new SpinEventArgs(e.Delta > 0));
        }

        protected override void ShowValue(object value)
        {
            var inner = InnerControl;
            if (inner == null) return;
            string text = GetDisplayText(value, !ContainsFocus);
            bool prompt = MaskBox != null && Properties.NullValuePrompt.Length > 0 && (!ContainsFocus || Properties.ShowNullValuePromptWhenFocused)
                && (Properties.IsNullValue(value) || (Properties.NullValuePromptShowForEmptyValue && text.Length == 0));
            showingPrompt = prompt;
            if (MaskBox != null)
            {
                MaskBox.ForeColor = prompt ? SystemColors.GrayText : (Properties.Appearance.Options.UseForeColor ? Properties.Appearance.ForeColor : ForeColor);
                MaskBox.PasswordChar = prompt ? '\0' : Properties.PasswordChar;
            }
            if (inner.Text != (prompt ? Properties.NullValuePrompt : text)) inner.Text = prompt ? Properties.NullValuePrompt : text;
        }

        public override string Text
        {
            get { return showingPrompt ? string.Empty : base.Text; }
            set { base.Text = value; }
        }

        protected override void SetText(string text)
        {
            EditValue = Properties.Mask.IsNumeric || Properties.Mask.IsDateTime ? Properties.Mask.Parse(text, EditValue) : text;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!IsModified) UpdateDisplay();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            UpdateDisplay();
        }

        protected override void OnPropertiesChanged()
        {
            UpdateMaskBoxProperties(false);
            base.OnPropertiesChanged();
        }

        /// <summary>Gives the text box the editor's settings: length, password, read-only state, alignment.</summary>
        protected virtual void UpdateMaskBoxProperties(bool always)
        {
            var box = MaskBox;
            if (box == null) return;
            var p = Properties;
            box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            box.ReadOnly = p.ReadOnly || IsTextEditorDisabled;
            box.HideSelection = p.HideSelection;
            if (AcceptsReturn || AcceptsTab) box.Multiline = true;
            box.AcceptsReturn = AcceptsReturn;
            box.AcceptsTab = AcceptsTab;
            var alignment = p.Appearance.Options.UseTextOptions && p.Appearance.TextOptions.HAlignment != HorzAlignment.Default
                ? p.Appearance.TextOptions.HAlignment : p.DefaultAlignment;
            box.TextAlign = alignment == HorzAlignment.Far ? HorizontalAlignment.Right
                : alignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }

        /// <summary>Whether the text may not be typed into (the kind's text editor style).</summary>
        protected virtual bool IsTextEditorDisabled { get { return false; } }

        #region selection
        public int SelectionStart
        {
            get { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; return b != null ? b.SelectionStart : c != null ? c.SelectionStart : 0; }
            set { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; if (b != null) b.SelectionStart = value; else if (c != null) c.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; return b != null ? b.SelectionLength : c != null ? c.SelectionLength : 0; }
            set { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; if (b != null) b.SelectionLength = value; else if (c != null) c.SelectionLength = value; }
        }

        public string SelectedText
        {
            get { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; return b != null ? b.SelectedText : c != null ? c.SelectedText : string.Empty; }
            set { var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox; if (b != null) b.SelectedText = value; else if (c != null) c.SelectedText = value; }
        }

        public override void SelectAll()
        {
            var b = InnerControl as TextBoxBase; var c = InnerControl as ComboBox;
            if (b != null) b.SelectAll(); else if (c != null) c.SelectAll();
        }

        public void Select(int start, int length) { SelectionStart = start; SelectionLength = length; }
        public void ScrollToCaret() { (InnerControl as TextBoxBase)?.ScrollToCaret(); }
        public void Copy() { (InnerControl as TextBoxBase)?.Copy(); }
        public void Cut() { (InnerControl as TextBoxBase)?.Cut(); }
        public void Paste() { (InnerControl as TextBoxBase)?.Paste(); }
        public void Undo() { (InnerControl as TextBoxBase)?.Undo(); }
        #endregion
    }

    public class MemoEdit : TextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        protected override bool AcceptsReturn { get { return Properties.AcceptsReturn; } }
        protected override bool AcceptsTab { get { return Properties.AcceptsTab; } }
        public bool UseOptimizedRendering { get; set; }

        public MemoEdit()
        {
            MaskBox.Multiline = true;
            MaskBox.ScrollBars = ScrollBars.Vertical;
        }

        protected override Size DefaultSize { get { return new Size(100, 96); } }

        protected override void UpdateMaskBoxProperties(bool always)
        {
            base.UpdateMaskBoxProperties(always);
            MaskBox.Multiline = true;
            MaskBox.WordWrap = Properties.WordWrap;
            MaskBox.ScrollBars = Properties.ScrollBars;
        }
    }
}
