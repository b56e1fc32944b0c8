/*
 * Lets the user pick a date range with two pickers whose change handlers keep From no later than
 * To. The From and To properties pass the picks through DateTimeUtil.StartOfDay and EndOfDay.
 * Finish and Cancel each set DialogResult and then close the form.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Reports
{
	public class ProductivityDateDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker fromDate;
		private System.Windows.Forms.DateTimePicker toDate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProductivityDateDialog()
		{
			InitializeComponent();
			fromDate.ValueChanged += new System.EventHandler(this.OnFromDateChanged);
			toDate.ValueChanged += new System.EventHandler(this.OnToDateChanged);
			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;
		}

		public DateTime From
		{
			get	{return DateTimeUtil.StartOfDay(fromDate.Value);}
			set { fromDate.Value = value; }
		}

		public DateTime To
		{
			get	{return DateTimeUtil.EndOfDay(toDate.Value);}
			set { toDate.Value = value; }
		}
		/// <summary>
		/// Only the dates are compared, so the time of day does not matter. Setting From to the 5th
		/// while To shows the 3rd moves To to the 5th. That change fires To's own handler, which
		/// then finds the range in order and changes nothing.
		/// </summary>
		protected void OnFromDateChanged(object sender, EventArgs e)
		{
			if (toDate.Value.Date.Ticks < fromDate.Value.Date.Ticks)
				toDate.Value = fromDate.Value.Date;
		}
		protected void OnToDateChanged(object sender, EventArgs e)
		{
			if (fromDate.Value.Date.Ticks > toDate.Value.Date.Ticks)
				fromDate.Value = toDate.Value.Date;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
			this.label1 = new System.Windows.Forms.Label();
			this.fromDate = new System.Windows.Forms.DateTimePicker();
			this.toDate = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(81, 65);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&Finish";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(162, 65);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 19);
			this.label2.TabIndex = 7;
			this.label2.Text = "From";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 19);
			this.label1.TabIndex = 8;
			this.label1.Text = "To";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fromDate
			// 
			this.fromDate.Location = new System.Drawing.Point(76, 8);
			this.fromDate.Name = "fromDate";
			this.fromDate.Size = new System.Drawing.Size(161, 20);
			this.fromDate.TabIndex = 0;
			// 
			// toDate
			// 
			this.toDate.Location = new System.Drawing.Point(76, 38);
			this.toDate.Name = "toDate";
			this.toDate.Size = new System.Drawing.Size(161, 20);
			this.toDate.TabIndex = 1;
			// 
			// DateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(244, 97);
			this.Controls.Add(this.toDate);
			this.Controls.Add(this.fromDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(250, 122);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(250, 122);
			this.Name = "DateDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - All Employee Report";
			this.ResumeLayout(false);
		}
		#endregion

		private void okBtn_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
