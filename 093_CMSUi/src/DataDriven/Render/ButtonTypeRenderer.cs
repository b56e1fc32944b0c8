/*
 * Shows a field as a push button whose caption is the field label and which holds no value of its
 * own. Initialise sets the caption alignment from configuration and wires Click to the virtual
 * OnButtonClicked. That method does nothing here, so any click behaviour must come from an
 * override. Value returns the protected currentValue, which this class never assigns. SetValue,
 * CopyValue and the Value setter ignore their input.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for ButtonTypeRenderer.
	/// </summary>
	public class ButtonTypeRenderer : ADefaultRenderer
	{
		private static string TEXT_ALIGN = "text.alignment";
		protected System.Windows.Forms.Button buttonEdit;
		protected object currentValue = null;
		private System.ComponentModel.IContainer components = null;
		public ButtonTypeRenderer() : base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override bool Initialise(Hashtable configAttributes)
		{
			if(!base.Initialise(configAttributes))
			{
				return false;
			}
			// Without configuration the method returns before Click is wired, so OnButtonClicked
			// never runs in that case.
			if(configAttributes == null) return true;

			if (configAttributes.ContainsKey(TEXT_ALIGN))
			{
				ContentAlignment textAlign = ContentAlignment.MiddleCenter;
				// Only "left" and "right", compared without regard to case after trimming, change
				// the alignment; any other value gives middle centre.
				string textAlignValue = (configAttributes[TEXT_ALIGN] as string).Trim();
				if (string.Compare(textAlignValue, "left", true) == 0)
				{
					textAlign = ContentAlignment.MiddleLeft;
				}
				else if (string.Compare(textAlignValue, "right", true) == 0)
				{
					textAlign = ContentAlignment.MiddleRight;
				}
				buttonEdit.TextAlign = textAlign;
			}

			// set events
			buttonEdit.Click += new EventHandler(OnButtonClicked);

			return true;
		}

		protected virtual void OnButtonClicked(object sender, EventArgs e)
		{
		}

		public override bool HasUserFocus
		{
			get{return this.buttonEdit.Focused;}
		}

		public override bool DisplayOnly
		{
			get{return this.displayOnly;}
			// Display-only mode disables the button rather than hiding it.
			set{this.displayOnly = value; this.buttonEdit.Enabled = !value;}
		}

		public override object Value
		{
			get{return this.currentValue;}
			set{}
		}

		public override string Label
		{
			get{return base.Label;}
			// The caption is copied from the base label after the base setter stores the text,
			// which keeps the two in step.
			set{base.Label = value; buttonEdit.Text = ddLabel.Text;}
		}

		public override object CopyValue
		{
			set{}
		}

		public override void SetValue(object value, bool notifyChanges)
		{
		}

		protected override Control getValueControl()
		{
			return buttonEdit;
		}

		/// <summary>
		/// Set the location of the controls relative to the width of the control.
		/// This can be used for alignment.
		/// </summary>
		public override void SetLocations(int width)
		{
			// The button spans the given width less 16 pixels, for example 500 for a 516-wide row.
			buttonEdit.Size = new Size(width-16, buttonEdit.Height);
		}

		private void CustomInitializeComponent()
		{
			// make sure height cannot increase
			if(CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				this.MaximumSize = new Size(MAX_WIDTH, this.Height);
			}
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
			this.buttonEdit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button
			// 
			this.buttonEdit.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.buttonEdit.Location = new System.Drawing.Point(8, 8);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(50, 20);
			this.buttonEdit.TabIndex = 0;
			// 
			// ButtonTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonEdit);
			this.Name = "ButtonTypeRenderer";
			this.Size = new System.Drawing.Size(66, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
