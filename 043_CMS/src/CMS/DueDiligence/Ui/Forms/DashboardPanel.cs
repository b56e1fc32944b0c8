/*
 * Shows a flat dashboard tile built from six labels: a title and description on the left, and on
 * the right an extended text, an info text with a popup glyph, a status image and an action image.
 * Setting any right-side text or image calls SetInfoLabelLocation, which stacks those labels
 * leftward from the panel's right edge using their current widths. The Set helpers pair a status
 * image with an info color, but the color is dropped while InfoGreyScale is on. Clicks, hovers and
 * text changes on the labels are passed on to the public delegate fields when they are assigned.
 * OnPaint can lay a diagonal hatch over the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace CMS.DueDiligence.Ui.Forms
{
    /// <summary>
    /// Implementing IToolTipControlClient lets a DevExpress ToolTipController ask this panel for
    /// tooltip content through ShowToolTips and GetObjectInfo.
    /// </summary>
    public class DashboardPanel : DevExpress.XtraEditors.PanelControl, IToolTipControlClient
    {
        /// <summary>
        /// Set this before InfoText. The glyph is fixed into the label text when InfoText is
        /// assigned, and the InfoText getter strips only the glyph that matches the current value.
        /// </summary>
        public bool ClickIsPopup
        {
            get { return this.clickIsPopup; }
            set { this.clickIsPopup = value; }
        }

        /// <summary>
        /// Gives a right-pointing triangle when clicks open a popup and a down-pointing one
        /// otherwise; it is appended to the info text as a cue.
        /// </summary>
        private char uIChar
        {
            get
            {
                return ClickIsPopup ? '⏵' : '⏷';
            }
        }

        /// <summary>
        /// These are plain delegate fields, not events; the handlers in the Events region call them
        /// only when they are non-null.
        /// </summary>
        public MouseEventHandler ClickEvent;
        public MouseEventHandler ActionLabelClickEvent;
        public EventHandler InfoChangingEvent;
        public EventHandler ExtendedChangingEvent;
        public Image ActionImageIdle { get; set; }
        public Image ActionImageHover { get; set; }

        private Color defaultColor;
        private bool infoGreyScale;
        private Color backcolor;
        /// <summary>
        /// Sets the color of the hatch lines; the constructor starts it at idleSlash.
        /// </summary>
        private Color slashcolor;
        private bool clickIsPopup;
        private bool showHatch;
        private Color hoverColor = Color.DarkGray;
        private Color selectedSlash = Color.FromArgb(179, 179, 179);
        private Color idleSlash = Color.FromArgb(244, 224, 224);
        /// <summary>
        /// Swapped onto the info label on hover, so the label is underlined only while it is
        /// clickable.
        /// </summary>
        private Font infoFontPlain = new Font("Tahoma", 8f, FontStyle.Bold);
        private Font infoFontUnder = new Font("Tahoma", 8f, FontStyle.Bold | FontStyle.Underline);


        public bool ShowHatch
        {
            get { return this.showHatch; }
            // Refresh repaints at once, so OnPaint adds or removes the hatch without waiting for
            // another invalidation.
            set { this.showHatch = value; this.Refresh(); }
        }

        public bool InfoGreyScale
        {
            get { return this.infoGreyScale; }
            set 
            { 
                // Turning this on forces the window-text color and locks InfoColor. Turning it off
                // does not restore the earlier color; the next InfoColor assignment does.
                if (value) 
                {
                    this.infoLabel.ForeColor = this.MetalGreyColor;
                }
                this.infoGreyScale = value;
            }
        }


        public Color WarnColor
        {
            get { return System.Drawing.Color.FromArgb(159, 96, 0); }
        }

        public Color OkColor
        {
            get { return Color.DarkGreen; }
        }

        public Color OtherColor
        {
            get { return Color.DarkBlue; }
        }

        public Color MetalGreyColor
        {
            get { return System.Drawing.SystemColors.WindowText; }
        }

        public Color ForbidColor
        {
            get { return Color.DarkRed; }
        }

        public Color HoverColor
        {
            get { return this.hoverColor; }
            set { this.hoverColor = value; }
        }

        public string TitleText
        {
            get { return this.titleLabel.Text; }
            set 
            { 
                this.titleLabel.Text = value;
                // Puts the action label 5px right of the title. Any later image, info or extended
                // change runs SetInfoLabelLocation and moves it back to the right edge.
                this.actionLabel.Location = new System.Drawing.Point(this.titleLabel.Location.X + this.titleLabel.Width + 5, 5);
            }
        }

        /// <summary>
        /// Centres the description on every resize. Example: width 300 and label width 100 give x =
        /// 100. This overrides the spot next to the title chosen by DescriptionText.
        /// </summary>
        private void OnSizeChanging(object sender, EventArgs e)
        {
            this.descriptionLabel.Location =
                new System.Drawing.Point((this.Size.Width - this.descriptionLabel.Width)/2, 6);
        }
        
        public Image DisplayImage
        {
            get { return this.imageLabel.ImageOptions.Image; }
            set 
            {
                this.imageLabel.ImageOptions.Image = value;
                this.SetInfoLabelLocation();
            }
        }

        /// <summary>
        /// Lays out from the right edge inward. Example with panel width 400, image 24, info 30,
        /// extended 50: action x = 371, image x = 350, info x = 315, extended x = 260. The action
        /// label is offset by the image label's width, not its own.
        /// </summary>
        private void SetInfoLabelLocation()
        {
            this.actionLabel.Location = new System.Drawing.Point(this.Size.Width - this.imageLabel.Width - 5, 5);
            this.imageLabel.Location = new System.Drawing.Point(this.Size.Width - this.imageLabel.Width - 26, 5);
            this.infoLabel.Location = new System.Drawing.Point(this.Size.Width - this.infoLabel.Width - this.imageLabel.Width - 31, 6);
            this.extendedLabel.Location = new System.Drawing.Point(this.Size.Width - this.extendedLabel.Width - this.infoLabel.Width - this.imageLabel.Width - 36, 6);
        }

        /// <summary>
        /// Object used to display an action image
        /// </summary>
        public Image ActionLabelImage
        {
            get { return this.actionLabel.ImageOptions.Image; }
            set 
            {
                this.actionLabel.ImageOptions.Image = value;
                this.SetInfoLabelLocation();
            }
        }

        /// <summary>
        /// Object used to display number in the top right of the panel
        /// </summary>
        public string InfoText
        { 
            // Removes every glyph of the current kind and trims, so "12" stored as "12 ⏷" reads
            // back as "12". The same glyph inside the value itself is also removed.
            get { return this.infoLabel.Text.Replace(this.uIChar, ' ').Trim(); }
            set 
            {
                // Changing the text raises the label's TextChanged event, which is forwarded to
                // InfoChangingEvent.
                this.infoLabel.Text = value + " " + this.uIChar;
                this.SetInfoLabelLocation();
            }
        }

        public string ToolTip { get; set; }

        /// <summary>
        /// Color for <see cref="InfoText"/>
        /// </summary>
        public Color InfoColor
        {
            get { return this.infoLabel.ForeColor; }
            set 
            {
                // While greyscale is on the assignment is ignored, so the Set helpers change only
                // the image.
                if (!this.infoGreyScale)
                {
                    this.infoLabel.ForeColor = value; 
                }
            }
        }

        /// <summary>
        /// Title Text top left
        /// </summary>
        public Color TitleColor
        {
            get { return this.titleLabel.ForeColor; }
            set
            {
                this.titleLabel.ForeColor = value;
            }
        }

        public string DescriptionText
        {
            get { return this.descriptionLabel.Text; }
            set 
            { 
                this.descriptionLabel.Text = value;
                // The description label starts hidden (Visible = false), so setting this text does
                // not show it by itself.
                this.descriptionLabel.Location = new System.Drawing.Point(this.titleLabel.Location.X + this.titleLabel.Width + 5, 6);
            }
        }

        public string ExtendedText
        {
            // Trim removes every leading and trailing parenthesis, so setting "(a)" stores "((a))"
            // and reads back "a".
            get { return this.extendedLabel.Text.Trim(new char[] { '(', ')'}); }
            set 
            {
                // Null and empty values are stored without parentheses, so a cleared extended text
                // shows nothing.
                this.extendedLabel.Text = string.IsNullOrEmpty(value) ? value : "(" + value + ")";
                this.SetInfoLabelLocation();
            }
        }


        public bool ShowToolTips
        {
            // Always true, so the tooltip controller always asks GetObjectInfo, which decides
            // whether a tip appears.
            get { return true; }
        }

        /// <summary>
        /// The image setter re-lays out the right-side labels, because the label width can change
        /// with the image.
        /// </summary>
        public void SetWarning()
        {
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.warning_24x24;
            this.InfoColor = this.WarnColor;
        }

        public void SetOk()
        {
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.check2_24x24;
            this.InfoColor = this.OkColor;
        }

        public void SetForbidden()
        {
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.forbidden_24x24;
            this.InfoColor = this.ForbidColor;
        }

        public void SetBlueCircle()
        {
            this.InfoColor = this.OtherColor;
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.nav_plain_blue;
        }

        public void SetBlackCircle()
        {
            this.InfoColor = this.MetalGreyColor;
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.nav_plain_black;
        }

        public void SetGreenCircle()
        {
            this.InfoColor = this.OkColor;
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.nav_plain_green;
        }

        public void SetYellowCircle()
        {
            this.InfoColor = this.WarnColor;
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.nav_plain_yellow;
        }

        public void SetRedCircle()
        {
            this.InfoColor = this.ForbidColor;
            this.DisplayImage = CMS.DueDiligence.Ui.Properties.Resources.nav_plain_red;
        }
        /// <summary>
        /// Drawn after the base paint, so the hatch covers the panel background. The labels are
        /// child controls and paint on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.ShowHatch)
            {
                // The gaps between hatch lines take Appearance.BackColor, so the hatch keeps the
                // panel's own fill underneath.
                using (HatchBrush brush = new HatchBrush(HatchStyle.WideDownwardDiagonal, this.slashcolor, this.Appearance.BackColor))
                {
                    e.Graphics.FillRectangle(brush, this.DisplayRectangleInternal);
                }
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the colors below read Appearance.BackColor,
        /// which it sets up.
        /// </summary>
        public DashboardPanel()
        {
            this.InitializeComponent();
            this.defaultColor = this.backcolor = this.Appearance.BackColor;
            this.slashcolor = this.idleSlash;
        }

        #region Events
        private void OnInfoTextChanged(object sender, EventArgs e)
        {
            if (this.InfoChangingEvent != null)
            {
                this.InfoChangingEvent(sender, e);
            }
        }

        private void OnActionLabelClick(object sender, MouseEventArgs e)
        {
            if (this.ActionLabelClickEvent != null)
            {
                this.ActionLabelClickEvent(sender, e);
            }
        }

        private void OnActionLabelMouseEnter(object sender, EventArgs e)
        {
            // The swap happens only when a hover image is supplied, so without one the label keeps
            // its current image.
            if (this.ActionImageHover != null)
            {
                this.ActionLabelImage = this.ActionImageHover;
            }
        }

        private void OnActionLabelMouseLeave(object sender, EventArgs e)
        {
            // Always falls back to the idle image; a null idle image leaves the action label
            // without an image after the first hover.
            this.ActionLabelImage = this.ActionImageIdle;
        }

        private void OnExtendedTextChanged(object sender, EventArgs e)
        {
            if (this.ExtendedChangingEvent != null)
            {
                this.ExtendedChangingEvent(sender, e);
            }
        }

        private void OnInfoClick(object sender, MouseEventArgs e)
        {
            if (this.ClickEvent != null)
            {
                this.ClickEvent(sender, e);
            }
        }

        private void OnInfoMouseLeave(object sender, EventArgs e)
        {
            this.infoLabel.Font = this.infoFontPlain;
            this.Cursor = Cursors.Default;
        }

        private void OnInfoMouseEnter(object sender, EventArgs e)
        {
            // The underline and hand cursor appear only when someone handles the click, so a label
            // that does nothing does not look clickable. Mouse leave resets both whatever happens
            // here.
            if (this.ClickEvent != null)
            {
                this.infoLabel.Font = this.infoFontUnder;
                this.Cursor = Cursors.Hand; 
            }
        }

        #endregion Events

        #region Tooltip implimentation

        /// <summary>
        /// Returns null when ToolTip is null or empty, which shows no tip. Otherwise the tip uses
        /// the ToolTip string as both object key and text, appears at the current screen mouse
        /// position, and shows after a 100 ms delay.
        /// </summary>
        public DevExpress.Utils.ToolTipControlInfo GetObjectInfo(System.Drawing.Point point)
        {
            if (!string.IsNullOrEmpty(this.ToolTip))
            {
                return new DevExpress.Utils.ToolTipControlInfo
                {
                    Object = this.ToolTip,
                    Text = this.ToolTip,
                    ToolTipPosition = System.Windows.Forms.Control.MousePosition,
                    Interval = 100,
                    ToolTipType = DevExpress.Utils.ToolTipType.SuperTip //this will remove the title bar
                };
            }
            return null;
        }
        #endregion Tooltip Implimentation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts go only when disposing is true, because from a finalizer other managed
            // objects may already be gone.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageLabel = new DevExpress.XtraEditors.LabelControl();
            this.actionLabel = new DevExpress.XtraEditors.LabelControl();
            this.infoLabel = new DevExpress.XtraEditors.LabelControl();
            this.extendedLabel = new DevExpress.XtraEditors.LabelControl();
            this.titleLabel = new DevExpress.XtraEditors.LabelControl();
            this.descriptionLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // imageLabel
            // 
            this.imageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imageLabel.Appearance.Options.UseTextOptions = true;
            this.imageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.imageLabel.ImageOptions.Image = global::CMS.DueDiligence.Ui.Properties.Resources.warning_24x24;
            this.imageLabel.Location = new System.Drawing.Point(4, 27);
            this.imageLabel.Name = "imageLabel";
            this.imageLabel.Size = new System.Drawing.Size(0, 0);
            this.imageLabel.TabIndex = 3;
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.infoLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.infoLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.infoLabel.Appearance.Options.UseFont = true;
            this.infoLabel.Appearance.Options.UseForeColor = true;
            this.infoLabel.Appearance.Options.UseTextOptions = true;
            this.infoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(0, 0);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.Text = "[infoLabel]";
            this.infoLabel.TextChanged += new System.EventHandler(this.OnInfoTextChanged);
            this.infoLabel.MouseLeave += new System.EventHandler(this.OnInfoMouseLeave);
            this.infoLabel.MouseEnter += new System.EventHandler(this.OnInfoMouseEnter);
            this.infoLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnInfoClick);
            // 
            // titleLabel
            // 
            this.titleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.titleLabel.Appearance.Options.UseFont = true;
            this.titleLabel.Location = new System.Drawing.Point(5, 6);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(42, 17);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "[titleLabel]";
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.descriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.descriptionLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.descriptionLabel.Location = new System.Drawing.Point(88, 4);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Visible = false;
            this.descriptionLabel.Size = new System.Drawing.Size(42, 17);
            this.descriptionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.descriptionLabel.TabIndex = 0;
            this.descriptionLabel.Text = "[descriptionLabel]";
            // 
            // extendedLabel
            // 
            this.extendedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.extendedLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.extendedLabel.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.extendedLabel.Location = new System.Drawing.Point(38, 44);
            this.extendedLabel.Name = "extendedLabel";
            this.extendedLabel.Size = new System.Drawing.Size(0, 0);
            this.extendedLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.extendedLabel.TabIndex = 0;
            this.extendedLabel.Text = "[extendedLabel]";
            this.extendedLabel.TextChanged += new System.EventHandler(this.OnExtendedTextChanged);
            // 
            // actionLabel
            // 
            this.actionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.actionLabel.Location = new System.Drawing.Point(30, 27);
            this.actionLabel.Name = "actionLabel";
            this.actionLabel.Size = new System.Drawing.Size(0, 0);
            this.actionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.actionLabel.TabIndex = 0;
            this.actionLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnActionLabelClick);
            this.actionLabel.MouseEnter += new System.EventHandler(this.OnActionLabelMouseEnter);
            this.actionLabel.MouseLeave += new System.EventHandler(this.OnActionLabelMouseLeave);
            // 
            // DashboardPanel
            // 
            this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.imageLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.extendedLabel);
            this.Controls.Add(this.actionLabel);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.SizeChanged += new System.EventHandler(this.OnSizeChanging);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created and added to Controls in InitializeComponent. The right-side labels are anchored
        /// Top|Right, so between layout calls they keep their distance from the right edge when the
        /// panel resizes.
        /// </summary>
        private LabelControl descriptionLabel, infoLabel, imageLabel, actionLabel, titleLabel, extendedLabel;

        #endregion
    }
}
