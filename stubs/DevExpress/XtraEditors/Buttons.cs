// Stand-in for DevExpress (DevExpress.XtraEditors): labels and buttons, built on the WinForms Label and
// Button; what Appearance sets (font, colours, alignment, image) is shown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Applies an appearance to a WinForms control: font, colours and text alignment where set.</summary>
    internal static class AppearanceApplier
    {
        public static void Apply(Control control, AppearanceObject appearance)
        {
            if (appearance.Options.UseFont) control.Font = appearance.Font;
            if (appearance.Options.UseForeColor) control.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseBackColor) control.BackColor = appearance.BackColor;
        }
    }

    public class LabelControl : Label
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly ImageOptions imageOptions = new ImageOptions();
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        SuperToolTip superTip;
        string toolTip = string.Empty;
        ToolTipController toolTipController;
        bool allowHtmlString;
        string rawText = string.Empty;

        public LabelControl()
        {
            AutoSize = true;
            appearance.Changed += (s, e) => ApplyAppearance();
            imageOptions.Changed += (s, e) => { Image = imageOptions.GetImage(); };
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public ImageOptions ImageOptions { get { return imageOptions; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        /// <summary>
        /// BorderStyle, LineVisible and LineStyle are only stored and change nothing on screen,
        /// unlike DevExpress, which draws the chosen border and, with LineVisible on, a line beside
        /// the text.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public bool LineVisible { get; set; }
        public DashStyle LineStyle { get; set; }
        /// <summary>
        /// ToolTipIconType and ToolTipTitle are kept but never passed to ControlToolTips.Apply, so
        /// no title or icon shows, unlike DevExpress, where both appear in the tooltip.
        /// </summary>
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }

        /// <summary>With HTML allowed, tags such as &lt;b&gt; are taken out of the shown text.</summary>
        public bool AllowHtmlString { get { return allowHtmlString; } set { allowHtmlString = value; base.Text = ShownText(rawText); } }

        public override string Text
        {
            get { return rawText; }
            set { rawText = value ?? string.Empty; base.Text = ShownText(rawText); }
        }

        /// <summary>
        /// HTML tags are only cut out of the text here, so bold, colour and other markup is never
        /// drawn, unlike DevExpress, which renders the tags it supports when AllowHtmlString is on.
        /// </summary>
        string ShownText(string text) { return allowHtmlString ? Regex.Replace(text, "<[^>]*>", string.Empty) : text; }

        /// <summary>None keeps the size, Horizontal grows to the text's width, Vertical wraps at the width and grows in height.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); } }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); }
        }

        void ApplyAppearance()
        {
            AppearanceApplier.Apply(this, appearance);
            if (appearance.Options.UseImage) Image = appearance.Image;
            if (appearance.Options.UseImageAlign) ImageAlign = appearance.ImageAlign;
            if (appearance.Options.UseTextOptions)
            {
                var options = appearance.TextOptions;
                var horizontal = options.HAlignment == HorzAlignment.Default ? HorzAlignment.Near : options.HAlignment;
                var vertical = options.VAlignment == VertAlignment.Default ? VertAlignment.Top : options.VAlignment;
                TextAlign = new TextOptions(horizontal, vertical, options.WordWrap, options.Trimming).ToContentAlignment();
                AutoEllipsis = options.Trimming == Trimming.EllipsisCharacter || options.Trimming == Trimming.EllipsisWord;
            }
            FitHeight();
        }

        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            var size = TextRenderer.MeasureText(base.Text, Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
            Height = size.Height + Padding.Vertical;
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); if (autoSizeMode == LabelAutoSizeMode.Vertical && !inFit) { inFit = true; FitHeight(); inFit = false; } }
        bool inFit;
    }

    public class SimpleButtonImageOptions : ImageOptions
    {
        ImageLocation location;
        public ImageLocation Location { get { return location; } set { location = value; OnChanged(); } }
    }

    /// <summary>The base of the editors' push buttons.</summary>
    public class BaseButton : Button { }

    public class SimpleButton : BaseButton
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        /// <summary>
        /// A plain SimpleButton never applies AppearancePressed, and only CheckButton reads it,
        /// unlike DevExpress, which draws a held-down button with this appearance.
        /// </summary>
        readonly AppearanceObject appearancePressed = new AppearanceObject();
        readonly SimpleButtonImageOptions imageOptions = new SimpleButtonImageOptions();
        readonly UserLookAndFeel lookAndFeel;
        SuperToolTip superTip;
        string toolTip = string.Empty;
        ToolTipController toolTipController;

        public SimpleButton()
        {
            lookAndFeel = new UserLookAndFeel(this);
            UseVisualStyleBackColor = true;
            appearance.Changed += (s, e) => AppearanceApplier.Apply(this, appearance);
            imageOptions.Changed += (s, e) => ApplyImage();
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject AppearancePressed { get { return appearancePressed; } }
        public SimpleButtonImageOptions ImageOptions { get { return imageOptions; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        /// <summary>
        /// ButtonStyle and ShowFocusRectangle are only stored, so the WinForms button keeps its own
        /// border and focus cue, unlike DevExpress, where both change how the button is drawn.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        /// <summary>
        /// A StyleController set here is never read, so its settings are not applied, unlike
        /// DevExpress, where the controller's appearance and border settings govern the button.
        /// </summary>
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// As on LabelControl, the icon type and title are stored but not passed on, so the tooltip
        /// shows neither.
        /// </summary>
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }

        public new Image Image { get { return imageOptions.Image; } set { imageOptions.Image = value; } }
        public ImageLocation ImageLocation { get { return imageOptions.Location; } set { imageOptions.Location = value; } }

        void ApplyImage()
        {
            base.Image = imageOptions.GetImage();
            switch (imageOptions.Location)
            {
                case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                case ImageLocation.MiddleRight: TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case ImageLocation.TopCenter: TextImageRelation = TextImageRelation.ImageAboveText; break;
                case ImageLocation.BottomCenter: TextImageRelation = TextImageRelation.TextAboveImage; break;
                default: TextImageRelation = TextImageRelation.ImageBeforeText; break;
            }
        }

        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); } }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; ControlToolTips.Apply(this, superTip, toolTip, toolTipController); }
        }
    }

    /// <summary>A button that stays down when clicked; buttons with the same GroupIndex act as a radio group.</summary>
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        int groupIndex = -1;

        public event EventHandler CheckedChanged;

        public CheckButton() { }
        public CheckButton(bool isChecked) { this.isChecked = isChecked; }

        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; } }
        public bool AllowAllUnchecked { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (isChecked && groupIndex >= 0 && Parent != null)
                    foreach (var other in Parent.Controls.OfType<CheckButton>())
                        if (other != this && other.groupIndex == groupIndex) other.Checked = false;
                UpdatePressedLook();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged(EventArgs e) { CheckedChanged?.Invoke(this, e); }

        void UpdatePressedLook()
        {
            FlatStyle = isChecked ? FlatStyle.Flat : FlatStyle.Standard;
            var pressed = AppearancePressed;
            if (isChecked)
            {
                if (pressed.Options.UseBackColor) BackColor = pressed.BackColor; else BackColor = SystemColors.ControlDark;
                if (pressed.Options.UseForeColor) ForeColor = pressed.ForeColor;
                if (pressed.Options.UseFont) Font = pressed.Font;
            }
            else
            {
                BackColor = Appearance.Options.UseBackColor ? Appearance.BackColor : SystemColors.Control;
                ForeColor = Appearance.Options.UseForeColor ? Appearance.ForeColor : SystemColors.ControlText;
                Font = Appearance.Options.UseFont ? Appearance.Font : null;
                UseVisualStyleBackColor = !Appearance.Options.UseBackColor;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!isChecked || groupIndex < 0 || AllowAllUnchecked) Checked = !isChecked;
            base.OnClick(e);
        }
    }

    public class DropDownButton : SimpleButton
    {
        public IDXDropDownControl DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        public bool IsOpened { get { return DropDownControl != null && DropDownControl.Visible; } }

        /// <summary>Opens the drop-down control under the button.</summary>
        public void ShowDropDown()
        {
            if (DropDownControl == null) return;
            DropDownControl.Show(MenuManager, this, new Point(0, Height));
        }

        protected override void OnClick(EventArgs e)
        {
            var position = PointToClient(MousePosition);
            bool onArrow = DropDownArrowStyle != DropDownArrowStyle.Hide && position.X >= Width - 16;
            if (ActAsDropDown || onArrow)
            {
                ShowDropDown();
                if (ActAsDropDown) return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (DropDownArrowStyle == DropDownArrowStyle.Hide) return;
            int x = Width - 12, y = Height / 2 - 1;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }
    }
}
