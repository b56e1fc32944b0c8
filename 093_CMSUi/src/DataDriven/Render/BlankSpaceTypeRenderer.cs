/*
 * A display-only placeholder that fills a row without showing or storing a value. Its only content
 * is an empty label, which Initialise styles from the base label's font, colours and alignment.
 * Setting Label, Value or CopyValue has no effect, and neither does calling SetValue or
 * SetLocations. Value always reads as an empty string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for BlankSpaceTypeRenderer.
	/// </summary>
	public class BlankSpaceTypeRenderer : ADefaultRenderer
	{
		private System.Windows.Forms.Label sectionLabel;
		private System.ComponentModel.IContainer components = null;

		public BlankSpaceTypeRenderer() : base()
		{
			InitializeComponent();
			// make sure height cannot increase
			if(Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				// When the configuration flag is on, the maximum height is pinned to the designer
				// height of 28, so the row cannot grow.
				this.MaximumSize = new Size(MAX_WIDTH, this.Height);
			}
		}

		public override event EventHandler ValueChanged;

		public override bool DisplayOnly
		{
			get{return true;}
			set{}
		}

		public override bool Initialise(Hashtable config)
		{
			if(!base.Initialise(config))
			{
				return false;
			}
			// The style is copied after base.Initialise has run, so the blank label matches the
			// base label as it stands at that point.
			sectionLabel.Font = ddLabel.Font;
			sectionLabel.ForeColor = ddLabel.ForeColor;
			sectionLabel.BackColor = ddLabel.BackColor;
			sectionLabel.TextAlign = ddLabel.TextAlign;

			return true;
		}

		public override string Label
		{
			get{return base.Label;}
			set{}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
		}

		public override object Value
		{
			get{ return string.Empty; }
			set{}
		}

		public override object CopyValue
		{
			set{}
		}

		public override void SetLocations(int width)
		{
		}

		protected override Control getValueControl()
		{
			return sectionLabel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.ddLabel = new System.Windows.Forms.Label();
			this.sectionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label
			// 
			this.sectionLabel.AutoSize = true;
			this.sectionLabel.Location = new System.Drawing.Point(8, 8);
			this.sectionLabel.Name = "label";
			this.sectionLabel.Size = new System.Drawing.Size(50, 13);
			this.sectionLabel.TabIndex = 0;
			this.sectionLabel.Text = "";
			this.sectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BlankSpaceTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sectionLabel);
			this.Name = "BlankSpaceTypeRenderer";
			this.Size = new System.Drawing.Size(66, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
