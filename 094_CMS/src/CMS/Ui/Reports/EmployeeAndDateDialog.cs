/*
 * Modal dialog that collects a user and a from/to date range. The two date pickers' ValueChanged
 * handlers keep the from date no later than the to date. From and To widen the chosen dates to the
 * start and end of their days. The Finish and Cancel buttons set DialogResult to OK or Cancel and
 * close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Reports
{
	/// <summary>
	/// Summary description for EmployeeAndDateDialog.
	/// </summary>
	public class EmployeeAndDateDialog : Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label label2;
		private UserComboBox userComboBox;
		private DateTimePicker toDate;
		private DateTimePicker fromDate;
		private Label label1;
		private Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EmployeeAndDateDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because it fills userComboBox, which that method
			// creates.
			InitializeData();

			fromDate.ValueChanged += new EventHandler(OnFromDateChanged);
			toDate.ValueChanged += new EventHandler(OnToDateChanged);

			this.AcceptButton = okBtn;
			this.CancelButton = cancelBtn;
		}
		public IUserInfo SelectedUser
		{
			get
			{
				return userComboBox.SelectedUser;
			}
		}

		public DateTime From
		{
			get
			{
				// Returns the start of the chosen day, so a range filter includes the whole first
				// day.
				return DateTimeUtil.StartOfDay(fromDate.Value);
			}
			set
			{
				fromDate.Value = value;
			}
		}

		public DateTime To
		{
			get
			{
				// Returns the end of the chosen day, so the whole last day falls inside the range.
				return DateTimeUtil.EndOfDay(toDate.Value);
			}
			set
			{
				toDate.Value = value;
			}
		}

		protected void OnFromDateChanged(object sender, EventArgs e)
		{
			// Dates are compared without their time parts. For example, if From is moved to the
			// 10th while To is the 8th, To becomes the 10th.
			if (toDate.Value.Date.Ticks < fromDate.Value.Date.Ticks)
			{
				toDate.Value = fromDate.Value.Date;
			}
		}

		protected void OnToDateChanged(object sender, EventArgs e)
		{
			// This mirrors the From handler: moving To before From pulls From back to To's date.
			if (fromDate.Value.Date.Ticks > toDate.Value.Date.Ticks)
			{
				fromDate.Value = toDate.Value.Date;
			}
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
			this.userComboBox = new UserComboBox(false);
			this.toDate = new System.Windows.Forms.DateTimePicker();
			this.fromDate = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(136, 113);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 4;
			this.okBtn.Text = "&Finish";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(217, 113);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 5;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 19);
			this.label2.TabIndex = 7;
			this.label2.Text = "User";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// userComboBox
			// 
			this.userComboBox.Location = new System.Drawing.Point(62, 9);
			this.userComboBox.Name = "userComboBox";
			this.userComboBox.Size = new System.Drawing.Size(225, 21);
			this.userComboBox.TabIndex = 8;
			// 
			// toDate
			// 
			this.toDate.Location = new System.Drawing.Point(62, 77);
			this.toDate.Name = "toDate";
			this.toDate.Size = new System.Drawing.Size(161, 20);
			this.toDate.TabIndex = 10;
			// 
			// fromDate
			// 
			this.fromDate.Location = new System.Drawing.Point(62, 43);
			this.fromDate.Name = "fromDate";
			this.fromDate.Size = new System.Drawing.Size(161, 20);
			this.fromDate.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 77);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 19);
			this.label1.TabIndex = 12;
			this.label1.Text = "To";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 19);
			this.label3.TabIndex = 11;
			this.label3.Text = "From";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// EmployeeAndDateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(297, 143);
			this.Controls.Add(this.toDate);
			this.Controls.Add(this.fromDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.userComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(303, 168);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(303, 168);
			this.Name = "EmployeeAndDateDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Employee Report";
			this.ResumeLayout(false);

		}
		#endregion

		private void InitializeData()
		{
			// The wait cursor is shown while the user list loads, and the default cursor is
			// restored afterwards.
			Cursor.Current = Cursors.WaitCursor;
			// Initialize the drop down list
			userComboBox.InitializeData(true);
			Cursor.Current = Cursors.Default;
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult gives ShowDialog its return value, so the caller can tell
			// Finish from Cancel.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
