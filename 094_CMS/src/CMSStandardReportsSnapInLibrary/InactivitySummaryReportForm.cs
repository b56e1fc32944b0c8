/*
 * Dialog that collects inactivity report options: a last activity date, a flag to include archived
 * records, and a set of users. OK and Cancel set DialogResult and close, and the caller reads the
 * choices through the public properties afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Ui.Forms;

namespace CMSStandardReportsSnapInLibrary {
   public partial class InactivitySummaryReportForm : System.Windows.Forms.Form {
      private UserComboBox userCombo = null;

      /// <summary>
      /// clientActivity only changes the checkbox wording. The date starts at 1 January of the
      /// current year, and a multi-select UserComboBox fills panel1, which the designer leaves
      /// empty.
      /// </summary>
      public InactivitySummaryReportForm(bool clientActivity) {
         this.InitializeComponent();
         this.Text = "Inactivity";
			this._chkIncludeClosedCases.Text = clientActivity ? "Include Archived Clients" : "Include Archived Cases";

         this._btnOK.Click += new EventHandler(this.OnOkClick);
         this._btnCancel.Click += new EventHandler(this.OnCancelClick);
         this._datePicker.Value = new DateTime(DateTime.Now.Year, 1, 1);


         this.userCombo = new UserComboBox(false);
         this.userCombo.MultiSelect = true;
         this.userCombo.Dock = DockStyle.Fill;
         this.panel1.Controls.Add(this.userCombo);
      }

      private void OnCancelClick(object sender, EventArgs e) {
         this.DialogResult = DialogResult.Cancel;
         this.Close();
      }

      private void OnOkClick(object sender, EventArgs e) {
         this.DialogResult = DialogResult.OK;
         this.Close();
      }

      public bool IncludeArchive {
         get { return this._chkIncludeClosedCases.Checked; }
      }

      public DateTime LastActivityDate {
         get { return this._datePicker.Value; }
      }

      public List<IUserInfo> SelectedUsers {
         get { return this.userCombo.SelectedUsers; }
      }
   }
}
