/*
 * Renders a section heading: a label followed by a horizontal DevExpress line that fills the rest
 * of the row. It carries no data, so Value always reads empty and value setters and DisplayOnly
 * writes are ignored. The line control is what the base renderer gets as the value control.
 * Initialise picks up an optional title, which the Label setter shows instead of the label name.
 * SetLocations aligns the label left, then moves and shortens the line to follow the label's
 * autosized width.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


using CMS.Config;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;

namespace CMS.Ui.DataDriven.Render
{
    public class SectionLineTypeRenderer : ADefaultRenderer, IVisualisationRenderer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Draws the rule as a LabelControl with its line visible and autosizing off, anchored on
        /// all sides so it stretches with the renderer.
        /// </summary>
        private LabelControl lineControl = null;

        public SectionLineTypeRenderer() : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads the Height that call set.
            CustomInitializeComponent();
        }

        public override event EventHandler ValueChanged;
        
        /// <summary>
        /// Writes are ignored, so the inherited displayOnly flag is read unchanged.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
            }
        }
        
        public override bool Initialise(System.Collections.Hashtable config)
        {    
            if (base.Initialise(config) == false)
            {
                    return false;
            }
                        
            if (config.ContainsKey(LABEL_TITLE) == true)
            {
                // Kept so the Label setter shows the configured title instead of the attribute
                // label; if the key is missing, labelOverride is left as it was.
                this.labelOverride = (string)config[LABEL_TITLE];
            }

            return true;
        }
        
        // override the Label property
        public override string Label
        {
            get 
            { 
                return base.Label; 
            }
            set 
            {
                // Name always follows the label, while the displayed text prefers labelOverride
                // when one was configured.
                this.label = this.Name = value;
                this.ddLabel.Text = this.labelOverride == null ? this.label : this.labelOverride;
            }
        }

        // SETTERS and GETTERS
        public override void SetValue(object value, bool notifyChanges)
        {
            
        }
        /// <summary>
        /// No value is held: reads give an empty string and writes are dropped.
        /// </summary>
        public override object Value
        {
            get { return ""; }
            set { }
        }
        public override object CopyValue
        {
            set { }
        }
                
        public override void SetLocations(int width)
        {
            this.SetLocations(width, false);
        }

        /// <summary>
        /// Informs the renderer to layout its inner controls.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="uniformLabels">If true, forces rendering of uniform labels.</param>
        public override void SetLocations(int width, bool uniformLabels)
        {
            // Read before base.SetLocations, so the choice below uses the flag as it stood before
            // the base layout ran.
            bool labelwidth = set;
            base.SetLocations(width, uniformLabels);
            if (!labelwidth)
            {
                ddLabel.MaximumSize = new Size(width, ddLabel.Height);
                // The label may range from 10 pixels to the full row width, with its height fixed
                // at the current label height.
                ddLabel.MinimumSize = new Size(10, ddLabel.Height);
                ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // Width before autosizing, kept to measure how much the label grows.
                int size = ddLabel.Width;
                ddLabel.AutoSize = true;
                ddLabel.BringToFront();


                // The line starts after the label plus the row column width and label spacing, and
                // shrinks by the label's growth: a label 81 wide before and 120 after shortens the
                // line by 39.
                this.lineControl.Location = new System.Drawing.Point(ddLabel.Width + ADefaultRenderer.ROW_COLUMN_WIDTH + LABEL_CONTROL_SPACING, ddLabel.Location.Y);
                this.lineControl.Size = new System.Drawing.Size(this.lineControl.Width - (ddLabel.Width - size), this.lineControl.Height);
            }
        }

        /// <summary>
        /// Handed to the base renderer as the value control, so the base layout positions the line.
        /// </summary>
        protected override Control getValueControl()
        {
            return lineControl;
        }

        #region Component Designer generated code

        /// <summary>
        /// With cms.renderer.fix.height true, height is capped at the current height while width
        /// may reach MAX_WIDTH.
        /// </summary>
        private void CustomInitializeComponent()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false) == true)
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.lineControl = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lineControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.lineControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lineControl.Location = new System.Drawing.Point(93, 4);
            this.lineControl.Name = "lineControl";
            this.lineControl.Size = new System.Drawing.Size(20, 20);
            this.lineControl.LineVisible = true;
            this.lineControl.LineStyle = DashStyle.Solid;
            this.lineControl.TabIndex = 1;
            // 
            // SectionTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lineControl);
            this.Controls.Add(this.ddLabel);
            this.Name = "SectionTypeRenderer";
            this.Size = new System.Drawing.Size(66, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
