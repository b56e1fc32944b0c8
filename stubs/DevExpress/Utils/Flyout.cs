// Stand-in for DevExpress (DevExpress.Utils): the flyout panel, a panel shown as a popup beside its owner
// control (ShowBeakForm / ShowPopup) with a bar of buttons that raise ButtonClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;

namespace DevExpress.Utils
{
    public class FlyoutPanelOptions
    {
        public Win.PopupToolWindowAnchor AnchorType { get; set; }
        public Win.PopupToolWindowAnimation AnimationType { get; set; }
        public Point Location { get; set; }
    }

    public class FlyoutPanelBeakPanelOptions
    {
        public BeakPanelBeakLocation BeakLocation { get; set; }
        public Win.PopupToolWindowAnimation AnimationType { get; set; }
        public Color BackColor { get; set; }
    }

    public class FlyoutPanelButtonOptions
    {
        readonly BaseButtonCollection buttons = new BaseButtonCollection();
        public FlyoutPanelButtonPanelLocation ButtonPanelLocation { get; set; }
        public BaseButtonCollection Buttons { get { return buttons; } }
    }

    public class FlyoutPanelButtonClickEventArgs : EventArgs
    {
        public FlyoutPanelButtonClickEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; private set; }
    }
    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    public class FlyoutPanelState
    {
        internal FlyoutPanelState() { }
        /// <summary>Whether the panel is shown.</summary>
        public bool IsActive { get; internal set; }
    }

    /// <summary>The window a shown flyout panel sits in.</summary>
    public class ToolFormObjectInfo
    {
        internal ToolFormObjectInfo(Form form) { Form = form; }
        public Form Form { get; private set; }
    }

    public class FlyoutPanel : PanelControl
    {
        readonly FlyoutPanelOptions options = new FlyoutPanelOptions();
        readonly FlyoutPanelBeakPanelOptions optionsBeakPanel = new FlyoutPanelBeakPanelOptions();
        readonly FlyoutPanelButtonOptions optionsButtonPanel = new FlyoutPanelButtonOptions();
        readonly FlyoutPanelState state = new FlyoutPanelState();
        readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft, Visible = false };
        Form popup;
        Control parentBefore;

        public event FlyoutPanelButtonClickEventHandler ButtonClick;
        public event EventHandler Shown;
        public event EventHandler Hidden;

        public FlyoutPanel()
        {
            Visible = false;
            Controls.Add(buttonBar);
            optionsButtonPanel.Buttons.CollectionChanged += (s, e) => BuildButtons();
        }

        public FlyoutPanelOptions Options { get { return options; } }
        public FlyoutPanelBeakPanelOptions OptionsBeakPanel { get { return optionsBeakPanel; } }
        public FlyoutPanelButtonOptions OptionsButtonPanel { get { return optionsButtonPanel; } }
        public FlyoutPanelState FlyoutPanelState { get { return state; } }
        public Control OwnerControl { get; set; }
        /// <summary>
        /// This is stored but never read, since the stub never animates showing or hiding.
        /// </summary>
        public int AnimationRate { get; set; }

        void BuildButtons()
        {
            buttonBar.Controls.Clear();
            foreach (IBaseButton button in optionsButtonPanel.Buttons)
            {
                // Only the caption, Visible and Enabled values reach the plain WinForms button.
                // Image options, style, Checked, IsLeft and tooltips are not rendered, unlike in
                // DevExpress, which draws them on its button panel.
                var control = new Button { Text = button.Caption, AutoSize = true, Visible = button.Visible, Enabled = button.Enabled };
                control.Click += (s, e) => ButtonClick?.Invoke(this, new FlyoutPanelButtonClickEventArgs(button));
                buttonBar.Controls.Add(control);
            }
            buttonBar.Visible = optionsButtonPanel.Buttons.Count > 0;
            buttonBar.Dock = optionsButtonPanel.ButtonPanelLocation == FlyoutPanelButtonPanelLocation.Top ? DockStyle.Top : DockStyle.Bottom;
        }

        /// <summary>Shows the panel in a borderless window at a screen point (with its beak pointing there).</summary>
        public void ShowBeakForm(Point screenPoint) { ShowAt(new Point(screenPoint.X - Width / 2, screenPoint.Y)); }
        public void ShowBeakForm() { ShowPopup(); }

        /// <summary>Shows the panel under its owner control.</summary>
        public void ShowPopup()
        {
            var owner = OwnerControl ?? Parent;
            ShowAt(owner != null ? owner.PointToScreen(new Point(0, owner.Height)) : Cursor.Position);
        }

        void ShowAt(Point screenLocation)
        {
            if (state.IsActive) return;
            parentBefore = Parent;
            popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Size = Size, Location = screenLocation, TopMost = true };
            popup.Controls.Add(this);
            Dock = DockStyle.Fill;
            Visible = true;
            state.IsActive = true;
            popup.Show(FindOwnerForm());
            Shown?.Invoke(this, EventArgs.Empty);
        }

        Form FindOwnerForm() { return (OwnerControl ?? parentBefore)?.FindForm(); }

        public void HideBeakForm() { HidePopup(); }
        /// <summary>
        /// The immediate argument is ignored and hiding is always instant, because nothing is
        /// animated in this stub.
        /// </summary>
        public void HideBeakForm(bool immediate) { HidePopup(); }

        public void HidePopup()
        {
            if (!state.IsActive) return;
            state.IsActive = false;
            Visible = false;
            Dock = DockStyle.None;
            if (parentBefore != null) parentBefore.Controls.Add(this);
            popup.Close();
            popup.Dispose();
            popup = null;
            Hidden?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The window the panel is shown in; its Form is null while hidden.</summary>
        public ToolFormObjectInfo GetCurrentObjectInfo() { return new ToolFormObjectInfo(popup); }
    }

    /// <summary>The content area of a flyout panel.</summary>
    public class FlyoutPanelControl : PanelControl
    {
        public FlyoutPanel FlyoutPanel { get; set; }
    }

    /// <summary>A push button of a flyout panel's button bar.</summary>
    public class PeekFormButton : XtraEditors.ButtonPanel.BaseButton
    {
        public PeekFormButton() { }
        public PeekFormButton(string caption, bool isChecked, ButtonImageOptions imageOptions, XtraBars.Docking2010.ButtonStyle style, string toolTip,
            int groupIndex, bool enabled, SuperToolTip superTip, bool visible, bool useCaption, bool isLeft, object tag, int visibleIndex, bool checkable)
            : base(caption, tag)
        {
            ImageOptions = imageOptions; Style = style; ToolTip = toolTip; GroupIndex = groupIndex; Enabled = enabled; SuperTip = superTip;
            Visible = visible; UseCaption = useCaption; IsLeft = isLeft; VisibleIndex = visibleIndex; Checked = isChecked;
        }
        public ButtonImageOptions ImageOptions { get; set; }
        public XtraBars.Docking2010.ButtonStyle Style { get; set; }
        public int GroupIndex { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool UseCaption { get; set; }
        public bool IsLeft { get; set; }
        public int VisibleIndex { get; set; }
        public bool Checked { get; set; }
    }
}
