/*
 * Small dialog that asks for the date from which new cases are reported. The caller reads Since
 * after the dialog closes with OK (Find) or Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.Reports
{
	/// <summary>
	/// Prompts for the date from which new cases are reported.
	/// </summary>
	public class CaseDateForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker fromDate;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// CustomInitializeComponent must follow InitializeComponent. It overwrites the designer
		/// title with the domain name, and it wires Enter and Escape to buttons that only exist
		/// after InitializeComponent runs.
		/// </summary>
		public CaseDateForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Rebrand this GUI
			CustomInitializeComponent();
		}

		public DateTime Since
		{
			// Returns only the date part, so any time of day in the picker becomes midnight.
			get{ return this.fromDate.Value.Date; }
			set{ this.fromDate.Value = value; }
		}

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

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CaseDateForm));
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.fromDate = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(164, 36);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&Find";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(247, 36);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "Since";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fromDate
			// 
			this.fromDate.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.fromDate.Location = new System.Drawing.Point(59, 6);
			this.fromDate.Name = "fromDate";
			this.fromDate.Size = new System.Drawing.Size(264, 20);
			this.fromDate.TabIndex = 0;
			// 
			// CaseDateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(330, 76);
			this.Controls.Add(this.fromDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1000, 1000);
			this.MinimizeBox = false;
			this.Name = "CaseDateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - New Case Report";
			this.ResumeLayout(false);

		}
        #endregion

        private void CustomInitializeComponent()
        {
            this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - New Case Report";
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
        }

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close is what lets ShowDialog report OK to the caller.
			this.DialogResult = DialogResult.OK;
			this.Close();

		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
