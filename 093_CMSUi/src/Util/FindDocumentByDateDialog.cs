/*
 * A fixed-size dialog that asks for a from date and a to date. The two pickers are kept in order
 * on their date part: moving one past the other drags the other with it. From gives midnight of
 * its day and To gives 23:59:59 of its day, so the pair covers whole days inclusively. Find
 * returns OK and Cancel returns Cancel.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Util
{
	/// <summary>
	/// Summary description for FindDocumentByDateDialog.
	/// </summary>
	public class FindDocumentByDateDialog : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker fromDate;
		private System.Windows.Forms.DateTimePicker toDate;

		private System.ComponentModel.Container components = null;

		#region Construction
		public FindDocumentByDateDialog()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}
		#endregion
		#region properties
		/// <summary>
		/// Property: From
		/// </summary>
		public System.DateTime From
		{
			// Date drops the time of day, so the range starts at 00:00:00.
			get{return fromDate.Value.Date;}
			set{fromDate.Value = value;}
		}

		/// <summary>
		/// Property: To
		/// </summary>
        public DateTime To
        {
            get 
            { 
                StringBuilder to = new StringBuilder();
                // The custom MonthDayYear format text is parsed back with
                // DateTimeUtil.DATE_FORMAT, so the parse depends on the two formats agreeing.
                to.Append(toDate.Value.ToString(DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.MonthDayYear)));
                // A picked day of 5 March becomes 5 March 23:59:59, which takes in documents from
                // any time that day.
                to.Append(" 23:59:59");                        
                return DateTime.Parse(to.ToString(),DateTimeUtil.DATE_FORMAT); 
            }
			set{toDate.Value = value;}
		}
		#endregion
		/// <summary>
		/// Prevents the user changing to the from to a date before the to date
		/// </summary>
		protected void OnFromDateChanged(object sender, EventArgs e)
		{
			// Ticks are compared on Date values, so the time of day is ignored. Moving from to the
			// 10th while to is the 8th sets to to the 10th. That change raises OnToDateChanged,
			// which finds nothing to fix, so the two handlers never loop.
			if	( toDate.Value.Date.Ticks < fromDate.Value.Date.Ticks )
			{
				toDate.Value = fromDate.Value.Date;
			}
		}
		/// <summary>
		/// Prevents the user changing to the to to a date after the from date
		/// </summary>
		protected void OnToDateChanged(object sender, EventArgs e)
		{
			if	( fromDate.Value.Date.Ticks > toDate.Value.Date.Ticks )
			{
				// Moving to to the 3rd while from is the 6th pulls from back to the 3rd.
				fromDate.Value = toDate.Value.Date;
			}
		}
		#region Implementation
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(FindDocumentByDateDialog));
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
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(141, 65);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&Find";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(224, 65);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "From";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 20);
			this.label1.TabIndex = 8;
			this.label1.Text = "To";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fromDate
			// 
			this.fromDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fromDate.Location = new System.Drawing.Point(59, 10);
			this.fromDate.Name = "fromDate";
			this.fromDate.Size = new System.Drawing.Size(240, 20);
			this.fromDate.TabIndex = 0;
			// 
			// toDate
			// 
			this.toDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toDate.Location = new System.Drawing.Point(59, 38);
			this.toDate.Name = "toDate";
			this.toDate.Size = new System.Drawing.Size(240, 20);
			this.toDate.TabIndex = 1;
			// 
			// FindDocumentByDateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 101);
			this.Controls.Add(this.toDate);
			this.Controls.Add(this.fromDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1000, 1000);
			this.MinimizeBox = false;
			this.Name = "FindDocumentByDateDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Find Document Date";
			this.ResumeLayout(false);

		}

		#endregion

		private void CustomInitializeComponent()
		{
			Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Find Document By Date";
			fromDate.ValueChanged += new EventHandler(OnFromDateChanged);
			toDate.ValueChanged += new EventHandler(OnToDateChanged);
			AcceptButton = okBtn;
			CancelButton = cancelBtn;			
		}
		#region OnClick Events
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
		private void cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
		#endregion
	}
}
