// Stand-in for DevExpress (DevExpress.XtraEditors): the editor base. An editor holds its value
// (EditValue) and its settings (Properties, a repository item) and shows them through a WinForms control
// inside it (a text box, combo box, check box, date picker ...). Setting EditValue in code or changing
// the inner control raises ParseEditValue (code), EditValueChanging (may cancel) and EditValueChanged;
// the inner control's keys, mouse and focus reach the editor's own events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        readonly RepositoryItem properties;
        Control innerControl;
        object editValue, oldEditValue;
        int updating;
        bool isModified, entered;
        string errorText = string.Empty;
        ErrorProvider errorProvider;
        Timer bufferTimer;
        BaseEditViewInfo viewInfo;

        public event EventHandler Modified;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.SetOwnerEdit(this);
            properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            InplaceType = InplaceType.Standalone;
            innerControl = CreateInnerControl();
            if (innerControl != null)
            {
                SetStyle(ControlStyles.Selectable, false);
                innerControl.Dock = DockStyle.Fill;
                Controls.Add(innerControl);
                HookInnerControl(innerControl);
            }
            // Mono reads an empty bound value back as DBNull, which a nullable or reference-typed property (a search's
            // empty date, a payment's empty name) refuses: as .NET does, an empty value goes back to it as null.
            DataBindings.CollectionChanged += (s, e) =>
            {
                var binding = e.Element as Binding;
                if (e.Action == CollectionChangeAction.Add && binding != null)
                    binding.Parse += (b, p) => { if (p.Value is DBNull && (!p.DesiredType.IsValueType || Nullable.GetUnderlyingType(p.DesiredType) != null)) p.Value = null; };
            };
        }

        protected override Size DefaultSize { get { return new Size(100, 20); } }

        /// <summary>The registered editor kind; Properties is made from its registration.</summary>
        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        protected virtual RepositoryItem CreateRepositoryItem() { return EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName); }

        /// <summary>The WinForms control that shows the value; null when the editor draws itself.</summary>
        protected virtual Control CreateInnerControl() { return null; }

        protected internal Control InnerControl { get { return innerControl; } }

        public RepositoryItem Properties { get { return properties; } }
        public InplaceType InplaceType { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        public bool IsModified { get { return isModified; } set { isModified = value; } }
        public bool EditorContainsFocus { get { return ContainsFocus; } }
        public override bool Focused { get { return base.Focused || (innerControl != null && innerControl.Focused); } }
        /// <summary>The grid or tree that hosts this editor in place, if any.</summary>
        public Container.EditorContainer EditorContainer { get { return Parent as Container.EditorContainer; } }

        public BaseEditViewInfo ViewInfo
        {
            get
            {
                if (viewInfo == null) viewInfo = EditorRegistrationInfo.Default.CreateViewInfo(EditorTypeName, properties) ?? new BaseEditViewInfo(properties);
                viewInfo.CalcViewInfo(ClientRectangle);
                return viewInfo;
            }
        }

        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }

        #region events of the repository item
        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }
        public event CustomDisplayTextEventHandler CustomDisplayText { add { properties.CustomDisplayText += value; } remove { properties.CustomDisplayText -= value; } }
        public event ConvertEditValueEventHandler FormatEditValue { add { properties.FormatEditValue += value; } remove { properties.FormatEditValue -= value; } }
        public event ConvertEditValueEventHandler ParseEditValue { add { properties.ParseEditValue += value; } remove { properties.ParseEditValue -= value; } }
        #endregion

        #region value
        /// <summary>The edited value. Setting it raises ParseEditValue, EditValueChanging and EditValueChanged, and shows it.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                var e = new ConvertEditValueEventArgs(value);
                properties.RaiseParseEditValue(e);
                ChangeEditValue(e.Value, false);
            }
        }

        public object OldEditValue { get { return oldEditValue; } }

        /// <summary>Stores a new value: EditValueChanging first (which may cancel or replace it), then EditValueChanged.</summary>
        protected internal bool ChangeEditValue(object value, bool byUser)
        {
            // null and DBNull are both the empty value: a binding that shows a null as DBNull changes nothing.
            if (Equals(value, editValue) || (value is DBNull && editValue == null))
            {
                if (!byUser) UpdateDisplay();
                return true;
            }
            var changing = new ChangingEventArgs(editValue, value) { ModifiedByUser = byUser };
            properties.RaiseEditValueChanging(changing);
            if (changing.Cancel)
            {
                UpdateDisplay();
                return false;
            }
            oldEditValue = editValue;
            editValue = changing.NewValue;
            if (byUser) { isModified = true; Modified?.Invoke(this, EventArgs.Empty); }
            if (!byUser || !Equals(changing.NewValue, value)) UpdateDisplay();
            OnEditValueChanged();
            if (properties.EditValueChangedFiringMode == EditValueChangedFiringMode.Buffered && byUser)
            {
                StartBufferedChanged(changing);
            }
            else
            {
                properties.RaiseEditValueChanged(changing);
            }
            return true;
        }

        void StartBufferedChanged(ChangingEventArgs e)
        {
            if (bufferTimer == null)
            {
                bufferTimer = new Timer();
                bufferTimer.Tick += (s, a) => { bufferTimer.Stop(); properties.RaiseEditValueChanged((EventArgs)bufferTimer.Tag); };
            }
            bufferTimer.Stop();
            bufferTimer.Interval = Math.Max(1, properties.EditValueChangedDelay > 0 ? properties.EditValueChangedDelay : RepositoryItem.EditValueChangedFiringDelay);
            bufferTimer.Tag = e;
            bufferTimer.Start();
        }

        /// <summary>Called after EditValue changed, before EditValueChanged; kinds raise their own change events here.</summary>
        protected virtual void OnEditValueChanged() { }

        /// <summary>Takes the value the user put into the inner control.</summary>
        protected void OnInnerValueChanged()
        {
            if (updating > 0) return;
            ChangeEditValue(GetInnerValue(), true);
        }

        /// <summary>The value the inner control holds, as the editor stores it.</summary>
        protected virtual object GetInnerValue() { return editValue; }

        /// <summary>Shows the value in the inner control, without counting as a user change.</summary>
        protected void UpdateDisplay()
        {
            updating++;
            try { ShowValue(editValue); }
            finally { updating--; }
            Invalidate();
        }

        protected bool IsUpdatingDisplay { get { return updating > 0; } }

        protected virtual void ShowValue(object value) { }

        /// <summary>The text shown for the value: FormatEditValue, then the display format and CustomDisplayText.</summary>
        public string DisplayText { get { return GetDisplayText(editValue, !ContainsFocus); } }

        protected virtual string GetDisplayText(object value, bool useDisplayFormat)
        {
            var e = new ConvertEditValueEventArgs(value);
            properties.RaiseFormatEditValue(e);
            value = e.Value;
            if (properties.IsNullValue(value) && properties.NullText.Length > 0 && useDisplayFormat) return properties.NullText;
            return properties.GetDisplayText(useDisplayFormat || properties.EditFormat.IsEmpty ? properties.DisplayFormat : properties.EditFormat, value);
        }

        public override string Text
        {
            get { return innerControl != null ? innerControl.Text : GetDisplayText(editValue, true); }
            set { SetText(value); }
        }

        /// <summary>Setting Text sets the value the text stands for.</summary>
        protected virtual void SetText(string text) { EditValue = text; }

        /// <summary>Shows the value again, as after a change of its format.</summary>
        public void RefreshEditValue() { UpdateDisplay(); }

        /// <summary>Parses what the user typed and validates the editor; false when validation failed.</summary>
        public virtual bool DoValidate()
        {
            PostPendingText();
            var e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        /// <summary>Runs ParseEditValue over text the user typed, storing the result if a handler converted it.</summary>
        protected virtual void PostPendingText()
        {
            if (!isModified) return;
            isModified = false;
            var e = new ConvertEditValueEventArgs(editValue);
            properties.RaiseParseEditValue(e);
            if (e.Handled && !Equals(e.Value, editValue)) ChangeEditValue(e.Value, true);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            PostPendingText();
            base.OnValidating(e);
            if (!e.Cancel) properties.RaiseValidating(e);
        }

        public virtual void SelectAll() { }
        public virtual void Reset() { EditValue = null; }
        #endregion

        #region error text
        /// <summary>An error shown with an icon beside the editor; empty for none.</summary>
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value ?? string.Empty;
                if (errorProvider == null && errorText.Length == 0) return;
                if (errorProvider == null) errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                errorProvider.SetIconAlignment(this, ErrorIconAlignment);
                errorProvider.SetError(this, errorText);
            }
        }
        public ErrorIconAlignment ErrorIconAlignment { get; set; } = ErrorIconAlignment.MiddleRight;
        public Image ErrorImage { get; set; }
        #endregion

        #region settings
        /// <summary>Shows the settings of Properties: read-only state and appearance, then the value.</summary>
        protected virtual void OnPropertiesChanged()
        {
            if (innerControl != null) ApplyAppearance(innerControl);
            UpdateDisplay();
        }

        protected virtual void ApplyAppearance(Control target)
        {
            var appearance = properties.ReadOnly && properties.UseReadOnlyAppearance && properties.AppearanceReadOnly.Options.UseBackColor
                ? properties.AppearanceReadOnly : properties.Appearance;
            if (properties.Appearance.Options.UseFont) target.Font = properties.Appearance.Font;
            if (properties.Appearance.Options.UseForeColor) target.ForeColor = properties.Appearance.ForeColor;
            if (appearance.Options.UseBackColor) target.BackColor = appearance.BackColor;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // an inner editor takes no see-through colour (a transparent panel's editors keep their own)
            if (innerControl != null && BackColor.A == 255) innerControl.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (innerControl != null) innerControl.ForeColor = ForeColor;
        }

        protected override void OnTabStopChanged(EventArgs e)
        {
            base.OnTabStopChanged(e);
            if (innerControl != null) innerControl.TabStop = TabStop;
        }
        #endregion

        #region the inner control
        protected virtual void HookInnerControl(Control inner)
        {
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseWheel += (s, e) => OnMouseWheel(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            inner.TextChanged += (s, e) => OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (innerControl != null && !innerControl.Focused && innerControl.CanFocus) { innerControl.Focus(); return; }
            base.OnGotFocus(e);
        }

        /// <summary>Enter and Leave once a visit, though the focus passes from the editor to its inner control.</summary>
        protected override void OnEnter(EventArgs e) { if (entered) return; entered = true; base.OnEnter(e); properties.RaiseEnter(e); }
        protected override void OnLeave(EventArgs e) { if (!entered) return; entered = false; base.OnLeave(e); properties.RaiseLeave(e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); properties.RaiseClick(e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); properties.RaiseDoubleClick(e); }
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (!e.Handled) properties.RaiseKeyDown(e); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); if (!e.Handled) properties.RaiseKeyUp(e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); if (!e.Handled) properties.RaiseKeyPress(e); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); properties.RaiseMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); properties.RaiseMouseUp(e); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); properties.RaiseMouseMove(e); }
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); properties.RaiseMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); properties.RaiseMouseLeave(e); }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            properties.RaiseMouseWheel(e);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (innerControl != null) return;
            TextRenderer.DrawText(e.Graphics, GetDisplayText(editValue, true), Font, ClientRectangle, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                bufferTimer?.Dispose();
                errorProvider?.Dispose();
                properties.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
