// Stand-in for DevExpress (DevExpress.XtraEditors): panels, group boxes, forms, user controls, scrollable
// and split containers, built on their WinForms counterparts; appearance and captions are shown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Panels, forms, user controls and containers map their appearance, border, caption and
    /// splitter settings onto the nearest WinForms base class. Appearance changes are applied
    /// through the Changed event of each AppearanceObject. GroupControl narrows DisplayRectangle by
    /// the caption's height so that docked children sit outside the caption.
    /// </summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly UserLookAndFeel lookAndFeel;
        BorderStyles borderStyle;
        Image contentImage;
        ContentAlignment contentImageAlignment = ContentAlignment.MiddleCenter;
        ToolTipController toolTipController;

        /// <summary>Whether a disabled panel is painted greyed (kept; WinForms paints it as it is).</summary>
        public bool UseDisabledStatePainter { get; set; } = true;

        public PanelControl()
        {
            // No control in this file reads lookAndFeel when painting; everything is drawn with
            // system colours. DevExpress panels paint with the skin their look-and-feel selects.
            lookAndFeel = new UserLookAndFeel(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            appearance.Changed += (s, e) => ApplyAppearance();
            ApplyBorder();
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        public new BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; ApplyBorder(); } }
        public Image ContentImage { get { return contentImage; } set { contentImage = value; Invalidate(); } }
        public ContentAlignment ContentImageAlignment { get { return contentImageAlignment; } set { contentImageAlignment = value; Invalidate(); } }
        public Rectangle DisplayRectangleInternal { get { return DisplayRectangle; } }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController?.RemoveClientControl(this); toolTipController = value; toolTipController?.AddClientControl(this); }
        }

        void ApplyBorder()
        {
            base.BorderStyle = borderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                : borderStyle == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        protected virtual void ApplyAppearance()
        {
            if (appearance.Options.UseBackColor) BackColor = appearance.BackColor;
            if (appearance.Options.UseForeColor) ForeColor = appearance.ForeColor;
            if (appearance.Options.UseFont) Font = appearance.Font;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (appearance.Options.UseBackColor && !appearance.BackColor2.IsEmpty && ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            {
                using (var brush = new LinearGradientBrush(ClientRectangle, appearance.BackColor, appearance.BackColor2, appearance.GradientMode))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            else base.OnPaintBackground(e);
            if (contentImage != null) e.Graphics.DrawImage(contentImage, AlignImage(contentImage.Size, ClientRectangle, contentImageAlignment));
        }

        internal static Rectangle AlignImage(Size size, Rectangle bounds, ContentAlignment alignment)
        {
            int x = bounds.X, y = bounds.Y;
            int a = (int)alignment;
            if ((a & 0x222) != 0) x += (bounds.Width - size.Width) / 2;
            else if ((a & 0x444) != 0) x += bounds.Width - size.Width;
            if ((a & 0x070) != 0) y += (bounds.Height - size.Height) / 2;
            else if ((a & 0x700) != 0) y += bounds.Height - size.Height;
            return new Rectangle(new Point(x, y), size);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class GroupControl : PanelControl
    {
        readonly AppearanceObject appearanceCaption = new AppearanceObject();
        bool showCaption = true;
        Locations captionLocation = Locations.Top;

        public GroupControl()
        {
            appearanceCaption.Changed += (s, e) => { PerformLayout(); Invalidate(); };
        }

        public AppearanceObject AppearanceCaption { get { return appearanceCaption; } }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; PerformLayout(); Invalidate(); } }
        public Locations CaptionLocation { get { return captionLocation; } set { captionLocation = value; PerformLayout(); Invalidate(); } }
        public GroupStyle GroupStyle { get; set; }

        Font CaptionFont { get { return appearanceCaption.Options.UseFont ? appearanceCaption.Font : Font; } }
        int CaptionHeight { get { return showCaption ? CaptionFont.Height + 6 : 0; } }

        /// <summary>The area below the caption, where docked children go.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                int h = CaptionHeight;
                switch (captionLocation)
                {
                    case Locations.Left: return new Rectangle(r.X + h, r.Y, Math.Max(0, r.Width - h), r.Height);
                    case Locations.Right: return new Rectangle(r.X, r.Y, Math.Max(0, r.Width - h), r.Height);
                    case Locations.Bottom: return new Rectangle(r.X, r.Y, r.Width, Math.Max(0, r.Height - h));
                    default: return new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h));
                }
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            // For Left and Right caption locations the bar is still painted along the top, even
            // though DisplayRectangle frees a strip at the side. DevExpress GroupControl draws
            // such a caption vertically along that side.
            var bar = captionLocation == Locations.Bottom ? new Rectangle(0, ClientSize.Height - CaptionHeight, ClientSize.Width, CaptionHeight)
                : new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, bar);
            var color = appearanceCaption.Options.UseForeColor ? appearanceCaption.ForeColor : ForeColor;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            bar.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, bar, color, flags);
        }
    }

    /// <summary>Settings of all the forms of the application; the stand-in draws no form glass.</summary>
    public static class WindowsFormsSettings
    {
        public static DevExpress.Utils.DefaultBoolean AllowRibbonFormGlass { get; set; }
    }

    public class XtraForm : Form
    {
        readonly UserLookAndFeel lookAndFeel;
        readonly AppearanceObject appearance = new AppearanceObject();
        public XtraForm() { lookAndFeel = new UserLookAndFeel(this); appearance.Changed += (s, e) => { if (appearance.Options.UseBackColor) BackColor = appearance.BackColor; }; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        FormIconOptions iconOptions;
        public FormIconOptions IconOptions { get { return iconOptions ?? (iconOptions = new FormIconOptions(this)); } }
    }

    /// <summary>The form's icon as the designer sets it.</summary>
    public class FormIconOptions
    {
        readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public System.Drawing.Icon Icon { get { return form.Icon; } set { form.Icon = value; } }
    }

    public class XtraUserControl : UserControl
    {
        readonly UserLookAndFeel lookAndFeel;
        readonly AppearanceObject appearance = new AppearanceObject();
        public XtraUserControl() { lookAndFeel = new UserLookAndFeel(this); appearance.Changed += (s, e) => { if (appearance.Options.UseBackColor) BackColor = appearance.BackColor; }; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        readonly UserLookAndFeel lookAndFeel;
        readonly AppearanceObject appearance = new AppearanceObject();

        public XtraScrollableControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            AutoScroll = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            appearance.Changed += (s, e) => { if (appearance.Options.UseBackColor) BackColor = appearance.BackColor; };
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        /// <summary>Whether turning the mouse wheel raises Scroll.</summary>
        public bool FireScrollEventOnMouseWheel { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int before = -AutoScrollPosition.Y;
            base.OnMouseWheel(e);
            if (FireScrollEventOnMouseWheel)
                OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, before, -AutoScrollPosition.Y, ScrollOrientation.VerticalScroll));
        }
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    /// <summary>A panel of a split container: it fills its side of the splitter.</summary>
    public class SplitGroupPanel : GroupControl
    {
        public SplitGroupPanel() { ShowCaption = false; BorderStyle = BorderStyles.NoBorder; Dock = DockStyle.Fill; }
    }

    /// <summary>Two panels with a splitter; Horizontal puts them side by side.</summary>
    public class SplitContainerControl : SplitContainer
    {
        readonly UserLookAndFeel lookAndFeel;
        readonly SplitGroupPanel panel1 = new SplitGroupPanel(), panel2 = new SplitGroupPanel();
        int splitterPosition = 100;

        public SplitContainerControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            Orientation = Orientation.Vertical;
            base.Panel1.Controls.Add(panel1);
            base.Panel2.Controls.Add(panel2);
        }

        public new SplitGroupPanel Panel1 { get { return panel1; } }
        public new SplitGroupPanel Panel2 { get { return panel2; } }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplySplitterPosition(); } }

        public int SplitterPosition { get { return IsHandleCreated ? SplitterDistance : splitterPosition; } set { splitterPosition = value; ApplySplitterPosition(); } }

        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)(int)base.FixedPanel; }
            set { base.FixedPanel = (FixedPanel)(int)value; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; }
            set { Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }

        void ApplySplitterPosition()
        {
            int extent = Orientation == Orientation.Vertical ? Width : Height;
            if (splitterPosition > Panel1MinSize && splitterPosition < extent - Panel2MinSize - SplitterWidth) SplitterDistance = splitterPosition;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!IsHandleCreated) ApplySplitterPosition();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplySplitterPosition();
        }
    }

    /// <summary>A splitter bar between docked controls.</summary>
    public class SplitterControl : Splitter
    {
        readonly UserLookAndFeel lookAndFeel;
        public SplitterControl() { lookAndFeel = new UserLookAndFeel(this); }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }

    /// <summary>A horizontal or vertical line between controls.</summary>
    public class SeparatorControl : Control
    {
        Orientation lineOrientation = Orientation.Horizontal;

        public SeparatorControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);
            Padding = new Padding(9);
        }

        protected override Size DefaultSize { get { return new Size(200, 19); } }
        public Orientation LineOrientation { get { return lineOrientation; } set { lineOrientation = value; Invalidate(); } }
        public DashStyle LineStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, Width - Padding.Horizontal), Math.Max(0, Height - Padding.Vertical));
            using (var pen = new Pen(SystemColors.ControlDark) { DashStyle = LineStyle })
            {
                if (lineOrientation == Orientation.Horizontal) e.Graphics.DrawLine(pen, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
                else e.Graphics.DrawLine(pen, r.Left + r.Width / 2, r.Top, r.Left + r.Width / 2, r.Bottom);
            }
        }
    }
}
