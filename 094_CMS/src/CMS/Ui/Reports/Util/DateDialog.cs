/*
 * Asks for a single date. The picker's time of day is dropped both when SelectedDate is set and
 * when it is read. Find or Cancel sets DialogResult and closes the form.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Util
{
	public class DateDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker beforeDate;
		private System.ComponentModel.Container components = null;

		public DateDialog()
		{
			InitializeComponent();
			// With AcceptButton and CancelButton set, Enter and Escape act as Find and Cancel.
			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;
		}

		public DateTime SelectedDate
		{
			// A picker showing 14:30 on the 5th reads back as midnight on the 5th, so callers
			// always get whole days.
			get {return beforeDate.Value.Date;}
			set{beforeDate.Value = value.Date;}
		}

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
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.beforeDate = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(141, 45);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 25);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&Find";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(222, 45);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 25);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(14, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 19);
			this.label2.TabIndex = 7;
			this.label2.Text = "Date";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// beforeDate
			// 
			this.beforeDate.Location = new System.Drawing.Point(91, 15);
			this.beforeDate.Name = "beforeDate";
			this.beforeDate.Size = new System.Drawing.Size(206, 20);
			this.beforeDate.TabIndex = 0;
			// 
			// DateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(303, 78);
			this.Controls.Add(this.beforeDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1000, 1000);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "DateDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Case Date";
			this.ResumeLayout(false);
		}
		#endregion

		private void okBtn_Click(object sender, System.EventArgs e)
		{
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
