/*
 * Renders a section heading made of a single label with no visible value control. It holds no
 * data: Value reads empty, and value setters and DisplayOnly writes are ignored. Initialise stores
 * an optional title from configuration, and the Label setter shows that title in place of the
 * label name. SetLocations aligns the label left and lets it autosize up to the given width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using CMS.Config;

namespace CMS.Ui.DataDriven.Render
{
    public class SectionTypeRenderer : ADefaultRenderer, IVisualisationRenderer
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SectionTypeRenderer()
            : base()
        {
            InitializeComponent();
            // Reads the Height set by InitializeComponent, so this call must come second.
            CustomInitializeComponent();
        }

        public override event EventHandler ValueChanged;
        
        public override bool DisplayOnly
        {
            get
            {
                // The setter below is empty, so the inherited displayOnly flag never changes
                // through this property.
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
                // A configured title replaces the displayed text in the Label setter; a missing
                // key leaves labelOverride unchanged.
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
                // The label field and the control Name both follow the value, while the shown text
                // prefers the configured title.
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
            // Captured before base.SetLocations runs, so the check below sees the flag's earlier
            // value.
            bool labelwidth = this.set;
            base.SetLocations(width, uniformLabels);
            if (!labelwidth)
            {
                // Width is capped at the row width and height stays at the current label height;
                // autosize then grows the label to its text within that bound.
                ddLabel.MaximumSize = new Size(width, ddLabel.Height);
                ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                ddLabel.AutoSize = true;
                ddLabel.BringToFront();
            }

        }

        protected override Control getValueControl()
        {
            // Returns a new empty Panel on each call, and the panel is not added to this
            // renderer's Controls.
            return new System.Windows.Forms.Panel();
        }

        #region Component Designer generated code


        /// <summary>
        /// With cms.renderer.fix.height true, height is capped at the height InitializeComponent
        /// set, while width may reach MAX_WIDTH.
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
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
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
            // 
            // SectionTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ddLabel);
            this.Name = "SectionTypeRenderer";
            this.Size = new System.Drawing.Size(66, 28);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
