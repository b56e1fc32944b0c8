/*
 * Shows the document tag editor panel beneath a label for a data-driven record. The tag panel is
 * loaded in Initialise, and only when the record has a valid ID. Value, SetValue, CopyValue and
 * MaxValue do nothing, so no value passes through the usual renderer path. SetLocations puts the
 * value panel below the label and sizes it to fill the rest of the width and height.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Util;

using CMS.Ui.DataDriven.Forms;

#endregion

namespace CMS.Ui.DataDriven.Render
{
	public class DocumentTagRenderer : ADefaultRenderer
	{
		private static string ELEMENTS = "elements";
		private static string SEPARATOR = "separator";

		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel valuePanel;
		private DataDrivenTagEditorPanel tagPanel;
		private bool initialising = false;
		private string separator = ";";

		protected List<string> currentValue = new List<string>();
		private System.ComponentModel.IContainer components = null;

		public DocumentTagRenderer()
		{
			InitializeComponent();
			this.ddLabel.BringToFront();
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes)) { return false; }
			// A record that has not been saved yet (INVALID_ID) gets no tag panel load.
			if (this.info != null && this.info.ID != InfoBase.INVALID_ID)
			{ this.tagPanel.Load(this.info, new Dictionary<string, string>()); }
			return true;
		}

		public override void SetValue(object value, bool notifyChanges)
		{
		}

		public override object Value
		{
			get { return null; }
			set { }
		}

		public override object CopyValue
		{
			set { }
		}

		public override string Label
		{
			get { return this.ddLabel.Text; }
			// Sets both the label text and the base Label in one assignment.
			set { base.Label = this.ddLabel.Text = value; }
		}

		public override object MaxValue
		{
            set { }
		}

		protected override Control getValueControl() { return this.valuePanel; }

		public override void SetLocations(int width)
		{
			base.SetLocations(width);
			Control c = this.getValueControl();
            // Placed four pixels below the label, left-aligned with it.
            c.Location = new System.Drawing.Point(this.ddLabel.Location.X, this.ddLabel.Location.Y + this.ddLabel.Height + 4);
            // The width leaves MARGIN_WIDTH_SIZE on the right; the height leaves three
            // HEIGHT_SEPERATION units below the panel.
            c.Size = new System.Drawing.Size(width - (c.Location.X + MARGIN_WIDTH_SIZE), this.Size.Height - c.Location.Y - (HEIGHT_SEPERATION * 3));
            this.topPanel.Size = this.ddLabel.Size;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.topPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.valuePanel = new System.Windows.Forms.Panel();
            this.tagPanel = new CMS.Ui.DataDriven.Forms.DataDrivenTagEditorPanel();
            this.topPanel.SuspendLayout();
            this.valuePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.ddLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(516, 25);
            this.topPanel.TabIndex = 0;
            // 
            // ddLabel
            // 
            this.ddLabel.Location = new System.Drawing.Point(3, 2);
            this.ddLabel.Name = "ddLabel";
            this.ddLabel.Size = new System.Drawing.Size(100, 20);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "This is the Label";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valuePanel
            // 
            this.valuePanel.Controls.Add(this.tagPanel);
            this.valuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuePanel.Location = new System.Drawing.Point(0, 25);
            this.valuePanel.Name = "valuePanel";
            this.valuePanel.Size = new System.Drawing.Size(516, 303);
            this.valuePanel.TabIndex = 1;
            // 
            // tagPanel
            // 
            this.tagPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagPanel.Location = new System.Drawing.Point(0, 0);
            this.tagPanel.Name = "tagPanel";
            this.tagPanel.Size = new System.Drawing.Size(457, 303);
            this.tagPanel.TabIndex = 2;
            // 
            // DocumentTagRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valuePanel);
            this.Controls.Add(this.topPanel);
            this.Name = "DocumentTagRenderer";
            this.Size = new System.Drawing.Size(516, 328);
            this.topPanel.ResumeLayout(false);
            this.valuePanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
