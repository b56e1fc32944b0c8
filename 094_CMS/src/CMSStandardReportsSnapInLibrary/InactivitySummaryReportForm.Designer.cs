using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMSStandardReportsSnapInLibrary {
   public partial class InactivitySummaryReportForm {
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InactivitySummaryReportForm));
			this._lblLastActivity = new System.Windows.Forms.Label();
			this._datePicker = new System.Windows.Forms.DateTimePicker();
			this._chkIncludeClosedCases = new System.Windows.Forms.CheckBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _lblLastActivity
			// 
			this._lblLastActivity.AutoSize = true;
			this._lblLastActivity.Location = new System.Drawing.Point(12, 15);
			this._lblLastActivity.Name = "_lblLastActivity";
			this._lblLastActivity.Size = new System.Drawing.Size(90, 13);
			this._lblLastActivity.TabIndex = 0;
			this._lblLastActivity.Text = "Last Activity Date";
			// 
			// _datePicker
			// 
			this._datePicker.Location = new System.Drawing.Point(121, 9);
			this._datePicker.Name = "_datePicker";
			this._datePicker.Size = new System.Drawing.Size(319, 20);
			this._datePicker.TabIndex = 1;
			// 
			// _chkIncludeClosedCases
			// 
			this._chkIncludeClosedCases.AutoSize = true;
			this._chkIncludeClosedCases.Location = new System.Drawing.Point(15, 89);
			this._chkIncludeClosedCases.Name = "_chkIncludeClosedCases";
			this._chkIncludeClosedCases.Size = new System.Drawing.Size(128, 17);
			this._chkIncludeClosedCases.TabIndex = 2;
			this._chkIncludeClosedCases.Text = "Include Closed Cases";
			this._chkIncludeClosedCases.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
			this._btnOK.Location = new System.Drawing.Point(365, 127);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
			this._btnCancel.Location = new System.Drawing.Point(446, 127);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 46);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Fee Earners";
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(121, 46);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(319, 24);
			this.panel1.TabIndex = 6;
			// 
			// InactivitySummaryReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(522, 156);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._chkIncludeClosedCases);
			this.Controls.Add(this._datePicker);
			this.Controls.Add(this._lblLastActivity);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "InactivitySummaryReportForm";
			this.Text = "InactivitySummaryReportForm";
			this.ResumeLayout(false);
			this.PerformLayout();

      }
      #endregion

      private Label _lblLastActivity;
      private DateTimePicker _datePicker;
      private CheckBox _chkIncludeClosedCases;
      private Button _btnOK;
      private Button _btnCancel;
      private Label label1;
      private Panel panel1;

   }
}
