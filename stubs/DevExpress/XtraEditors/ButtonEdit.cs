// Stand-in for DevExpress (DevExpress.XtraEditors): the text editor with buttons, and the popup editors
// built on it. Buttons are WinForms buttons beside the text; clicking one raises ButtonPressed and
// ButtonClick, and a drop-down button opens the popup.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        readonly List<Button> buttonControls = new List<Button>();
        Font buttonFont;

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

        protected override bool IsTextEditorDisabled { get { return Properties.TextEditStyle != TextEditStyles.Standard; } }

        /// <summary>Whether a button is shown as its own WinForms button (drop-downs of a native drop-down control are not).</summary>
        protected virtual bool ShowsButton(EditorButton button) { return button.Visible; }

        protected override void OnPropertiesChanged()
        {
            UpdateButtons();
            if (InnerControl != null) InnerControl.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            base.OnPropertiesChanged();
        }

        void UpdateButtons()
        {
            foreach (var control in buttonControls) { Controls.Remove(control); control.Dispose(); }
            buttonControls.Clear();
            foreach (EditorButton button in Properties.Buttons)
            {
                if (!ShowsButton(button)) continue;
                var image = button.ImageOptions.GetImage();
                var control = new Button
                {
                    Text = image != null ? button.Caption : button.GetDisplayCaption(),
                    Image = image,
                    Enabled = button.Enabled,
                    Dock = button.IsLeft ? DockStyle.Left : DockStyle.Right,
                    TabStop = false,
                    FlatStyle = FlatStyle.Flat,
                    Tag = button,
                    Font = buttonFont ?? (buttonFont = new Font(Font.FontFamily, Math.Max(6f, Font.Size - 1f))),
                    Padding = Padding.Empty,
                    Margin = Padding.Empty
                };
                control.FlatAppearance.BorderSize = 0;
                control.Width = button.Width > 0 ? button.Width
                    : Math.Max(18, TextRenderer.MeasureText(control.Text, control.Font).Width + 6 + (image?.Width ?? 0));
                if (button.Appearance.Options.UseBackColor) control.BackColor = button.Appearance.BackColor;
                if (button.Appearance.Options.UseForeColor) control.ForeColor = button.Appearance.ForeColor;
                string tip = button.SuperTip != null && !button.SuperTip.IsEmpty ? button.SuperTip.ToString() : button.ToolTip;
                if (!string.IsNullOrEmpty(tip)) Utils.ToolTipController.DefaultController.SetToolTip(control, tip);
                control.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) Properties.RaiseButtonPressed(new ButtonPressedEventArgs(button)); };
                control.Click += (s, e) => OnClickButton(button);
                buttonControls.Add(control);
                Controls.Add(control);
            }
            InnerControl?.BringToFront();
        }

        /// <summary>What clicking a button does: raises ButtonClick.</summary>
        protected virtual void OnClickButton(EditorButton button)
        {
            Properties.RaiseButtonClick(new ButtonPressedEventArgs(button));
        }

        /// <summary>Clicks a button as the user would.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null) return;
            Properties.RaiseButtonPressed(new ButtonPressedEventArgs(button));
            OnClickButton(button);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            foreach (EditorButton button in Properties.Buttons)
            {
                if (button.Enabled && button.Shortcut != null && button.Shortcut.IsExist && button.Shortcut.Key == e.KeyData)
                {
                    PerformClick(button);
                    e.Handled = true;
                    return;
                }
            }
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown dropDown;
        bool popupOpen;

        public override string EditorTypeName { get { return "PopupBaseEdit"; } }
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
        public event EventHandler BeforePopup { add { Properties.BeforePopup += value; } remove { Properties.BeforePopup -= value; } }
        public event ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }
        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }

        public bool IsPopupOpen { get { return popupOpen; } }

        protected static bool IsDropDownButton(EditorButton button)
        {
            return button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown;
        }

        /// <summary>Whether the inner control drops down by itself (a combo box or date picker).</summary>
        protected virtual bool HasNativeDropDown { get { return false; } }

        protected override bool ShowsButton(EditorButton button)
        {
            return base.ShowsButton(button) && !(HasNativeDropDown && IsDropDownButton(button));
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (IsDropDownButton(button) || button.Index == 0) { if (popupOpen) ClosePopup(); else ShowPopup(); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // CloseUpKey only opens the popup here: once the popup is open, the key goes on to the
            // base handler. In DevExpress the same key combination also closes the popup.
            if (!popupOpen && (e.KeyData == (Keys.Alt | Keys.Down) || (Properties.CloseUpKey != null && e.KeyData == Properties.CloseUpKey.Key)))
            {
                ShowPopup();
                e.Handled = true;
                return;
            }
            if (popupOpen && e.KeyCode == Keys.Escape) { CancelPopup(); e.Handled = true; return; }
            base.OnKeyDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!popupOpen && IsTextEditorDisabled && Properties.ShowDropDown == ShowDropDown.SingleClick) ShowPopup();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (!popupOpen && Properties.ShowDropDown == ShowDropDown.DoubleClick) ShowPopup();
        }

        /// <summary>Opens the popup: QueryPopUp may cancel; BeforePopup before, Popup after it shows.</summary>
        public virtual void ShowPopup()
        {
            if (popupOpen || Properties.ReadOnly) return;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(query);
            if (query.Cancel) return;
            Properties.RaiseBeforePopup(EventArgs.Empty);
            popupOpen = true;
            DoShowPopup();
            Properties.RaisePopup(EventArgs.Empty);
        }

        /// <summary>Closes the popup and takes its value.</summary>
        public void ClosePopup() { ClosePopup(PopupCloseMode.Normal); }
        /// <summary>Closes the popup and drops its value.</summary>
        public void CancelPopup() { ClosePopup(PopupCloseMode.Cancel); }

        protected virtual void ClosePopup(PopupCloseMode mode)
        {
            if (!popupOpen) return;
            popupOpen = false;
            bool accept = mode != PopupCloseMode.Cancel;
            var closeUp = new CloseUpEventArgs(accept ? GetPopupValue() : EditValue, accept, mode);
            Properties.RaiseCloseUp(closeUp);
            DoHidePopup();
            if (closeUp.AcceptValue && accept) ChangeEditValue(closeUp.Value, true);
            UpdateDisplay();
            Properties.RaiseClosed(new ClosedEventArgs(mode));
        }

        /// <summary>The inner control's own drop-down is opening: QueryPopUp may refuse it (false).</summary>
        protected bool BeginNativePopup()
        {
            if (Properties.ReadOnly) return false;
            var query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(query);
            if (query.Cancel) return false;
            Properties.RaiseBeforePopup(EventArgs.Empty);
            popupOpen = true;
            Properties.RaisePopup(EventArgs.Empty);
            return true;
        }

        /// <summary>The inner control's own drop-down closed, its choice already made.</summary>
        protected void EndNativePopup()
        {
            if (!popupOpen) return;
            popupOpen = false;
            Properties.RaiseCloseUp(new CloseUpEventArgs(EditValue, true, PopupCloseMode.Normal));
            Properties.RaiseClosed(new ClosedEventArgs(PopupCloseMode.Normal));
        }

        /// <summary>The value the popup holds, which closing it stores.</summary>
        protected virtual object GetPopupValue() { return EditValue; }

        /// <summary>The control shown in the drop-down; null for none.</summary>
        protected virtual Control GetPopupControl() { return null; }

        protected virtual void DoShowPopup()
        {
            var content = GetPopupControl();
            if (content == null) return;
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = Properties.CloseOnOuterMouseClick };
                dropDown.Closed += (s, e) => { if (popupOpen) ClosePopup(e.CloseReason == ToolStripDropDownCloseReason.Keyboard ? PopupCloseMode.Cancel : PopupCloseMode.Normal); };
            }
            dropDown.Items.Clear();
            var size = Properties.PopupFormSize.IsEmpty ? new Size(Math.Max(Width, content.Width), content.Height) : Properties.PopupFormSize;
            if (!Properties.PopupFormMinSize.IsEmpty) size = new Size(Math.Max(size.Width, Properties.PopupFormMinSize.Width), Math.Max(size.Height, Properties.PopupFormMinSize.Height));
            content.Size = size;
            content.Visible = true;
            var host = new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = size };
            dropDown.Items.Add(host);
            dropDown.Show(this, new Point(0, Height));
        }

        protected virtual void DoHidePopup()
        {
            if (dropDown == null || !dropDown.Visible) return;
            var host = dropDown.Items.Count > 0 ? dropDown.Items[0] as ToolStripControlHost : null;
            dropDown.Close();
            if (host != null) { dropDown.Items.Clear(); host.Control.Visible = false; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && dropDown != null) { dropDown.Items.Clear(); dropDown.Dispose(); }
            base.Dispose(disposing);
        }
    }

    /// <summary>The panel a PopupContainerEdit drops down; it closes its owner's popup when asked.</summary>
    public class PopupContainerControl : XtraUserControl, System.ComponentModel.ISupportInitialize
    {
        public PopupContainerControl() { Visible = false; }
        public void BeginInit() { }
        public void EndInit() { }
        public PopupContainerEdit OwnerEdit { get; internal set; }
        public RepositoryItemPopupContainerEdit PopupContainerProperties { get { return OwnerEdit?.Properties; } }
    }

    public class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        public event QueryResultValueEventHandler QueryResultValue { add { Properties.QueryResultValue += value; } remove { Properties.QueryResultValue -= value; } }
        public event QueryDisplayTextEventHandler QueryDisplayText { add { Properties.QueryDisplayText += value; } remove { Properties.QueryDisplayText -= value; } }

        /// <summary>The popup form while the popup is open; null when closed.</summary>
        protected Control PopupForm { get { return IsPopupOpen ? Properties.PopupControl : null; } }

        protected override Control GetPopupControl()
        {
            var control = Properties.PopupControl;
            if (control != null) control.OwnerEdit = this;
            return control;
        }

        protected override void DoShowPopup()
        {
            base.DoShowPopup();
            OnPopupFormValueChanged();
        }

        protected override void DoHidePopup()
        {
            base.DoHidePopup();
            OnPopupFormValueChanged();
        }

        /// <summary>Called when the popup form opens or closes.</summary>
        protected virtual void OnPopupFormValueChanged() { }

        /// <summary>QueryResultValue gives the value the popup holds.</summary>
        protected override object GetPopupValue()
        {
            var e = new QueryResultValueEventArgs(EditValue);
            Properties.RaiseQueryResultValue(e);
            return e.Value;
        }
    }
}
