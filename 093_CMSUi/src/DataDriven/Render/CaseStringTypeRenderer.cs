/*
 * Shows a case descriptor read-only as "client - case" text, looking the client up through the
 * client session. Setting a value stores the descriptor, rebuilds the text and validates. It then
 * raises ValueChanged unless notifications are off or the renderer is display-only. Value,
 * CopyValue and SetValue all take this path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for CaseStringTypeRenderer.
	/// </summary>
	public class CaseStringTypeRenderer : ADefaultRenderer
	{
		private ReadOnlyTextBox textBox;
		private ICaseInfoDescriptor caseDes = null;
		private System.ComponentModel.IContainer components = null;

		public CaseStringTypeRenderer() : base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override void SetValue(object value, bool notifyChanges)
		{
			if(!(value is ICaseInfoDescriptor)) return;
			// A descriptor with the same ID as the current one is ignored entirely, so no text
			// refresh, validation or event follows.
			if(caseDes != null && ((value as ICaseInfoDescriptor).ID==caseDes.ID)) return;;
			caseDes = value as ICaseInfoDescriptor;

			string clientName = string.Empty;
			IClientInfoDescriptor client = ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseDes.ClientId);
			if(client != null) clientName = client.Name;
			// If no client is found, or its name is empty, only the case name shows. Otherwise a
			// client "North" and case "Claim 7" read "North - Claim 7".
			textBox.Text = (!string.IsNullOrEmpty(clientName)) ? string.Format("{0} - {1}", clientName, caseDes.Name) : caseDes.Name;

			// run validation on single attribute...
			RunValidation();
			// notify regardless of valid or not...
			if(notifyChanges && !DisplayOnly)
			{
				if(ValueChanged != null)
				{
					ValueChanged(this, new EventArgs());
				}
			}
		}

		public override object Value
		{
			get{return caseDes;}
			set{SetValue(value, true);}
		}

		public override object CopyValue
		{
			set{Value = value;}
		}

		protected override Control getValueControl()
		{
			return textBox;
		}

		public override bool DisplayOnly
		{
			get{return this.displayOnly;}
			// Display-only cannot be changed from outside; the getter reports the inherited field
			// as it stands.
			set{}
		}

		private void CustomInitializeComponent()
		{
			// make sure height cannot increase
			if(Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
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
			this.textBox = new ReadOnlyTextBox();
			this.SuspendLayout();
			// 
			// label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBox
			// 
			this.textBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.textBox.BackColor = System.Drawing.SystemColors.Window;
			this.textBox.Location = new System.Drawing.Point(228, 13);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(100, 20);
			this.textBox.TabIndex = 2;
			// 
			// CaseStringTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.ddLabel);
			this.Name = "CaseStringTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
