/*
 * A data-driven renderer whose value control is an anchored, empty panel. The Value setter,
 * SetValue and CopyValue ignore their input, and Value returns currentValue, which nothing here
 * assigns. Construction runs the designer layout first, then an optional config flag that caps the
 * height.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Config;
using CMS.Ui.Controls;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Renderer that displays a panel.
	/// </summary>
	public class PanelTypeRenderer : ADefaultRenderer
	{
		protected object currentValue;
		private IContainer components;
		protected Panel panel;
		public PanelTypeRenderer()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}
		public override event EventHandler ValueChanged;

		#region ADefaultRenderer Overrides
		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes))
			{
				return false;
			}

			return true;
		}
		public override object CopyValue
		{
			set
			{
			}
		}

		public override bool HasUserFocus
		{
			get
			{
				return panel.Focused;
			}
		}

		public override bool DisplayOnly
		{
			get
			{
                return displayOnly;
			}
			set
			{
				displayOnly = value;
				// Disabling a container also disables every control placed inside it, so
				// display-only mode blocks input to the panel's whole contents.
				panel.Enabled = !value;
			}
		}
		public override object Value
		{
			get
			{
				return currentValue;
			}
			set
			{
			}
		}
		public override void SetValue(object value, bool notifyChanges)
		{
		}
		protected override Control getValueControl()
		{
			return panel;
		}
		public override void SetLocations(int width)
		{
			this.panel.Size = new System.Drawing.Size(width, this.panel.Height);
            // Each call moves the panel 16 pixels left of its current X. From the designer's X of
            // 8, one call gives -8.
            this.panel.Location = new Point(this.panel.Location.X - 16, this.panel.Location.Y);
		}
		#endregion

		private void CustomInitializeComponent()
		{
			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false)) {
				this.MaximumSize = new Size(MAX_WIDTH, this.Height);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(8, 8);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(50, 20);
            this.panel.TabIndex = 0;
            // 
            // PanelTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Name = "PanelTypeRenderer";
            this.Size = new System.Drawing.Size(66, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
