/*
 * Modal dialog collecting time-report options: an optional date range, a multi-select set of users
 * and an output format, exposed after closing through StartDate, EndDate, SelectedUsers and
 * SaveAs. Finish and Cancel set DialogResult to OK or Cancel before closing. With "Use Time Range"
 * unchecked, the date properties ignore the pickers and return DateTimeUtil.MIN_VALUE and the
 * local form of DateTimeUtil.MAX_VALUE.
 */
using System;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class ShowTimeReportForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label _lblFrom;
        private System.Windows.Forms.Label _lblTo;
        private System.Windows.Forms.Panel _pnlFromTo;
        private System.Windows.Forms.DateTimePicker _dtTo;
        private System.Windows.Forms.DateTimePicker _dtFrom;
        private System.Windows.Forms.CheckBox _chkShowTimeRange;
        private System.Windows.Forms.Panel _pnlUsers;
        private System.Windows.Forms.Label _lblUsersDesc;
        private System.Windows.Forms.Button _btnFinish;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.ComboBox saveAsComboBox;
        private System.Windows.Forms.Label saveAsLabel;

        private UserComboBox _userCombo = null;
        private System.ComponentModel.IContainer components = null;

        public ShowTimeReportForm(bool showDateRange)
        {
            InitializeComponent();

            this.Text = "Show Report";

            // The handler is attached after Checked is set, so the panel's enabled state is synced
            // by hand here; the handler keeps it in step from then on.
            _chkShowTimeRange.Checked = showDateRange;
            _pnlFromTo.Enabled = _chkShowTimeRange.Checked;

            _chkShowTimeRange.CheckedChanged += OnShowTimeRangeCheckChanged;

            // The user combo is created in code, not in InitializeComponent, and fills the empty
            // _pnlUsers panel.
            _userCombo = new UserComboBox(false);
            _userCombo.MultiSelect = true;
            _userCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            _pnlUsers.Controls.Add(_userCombo);
            

            _btnCancel.Click += new EventHandler(OnCancelClick);
            _btnFinish.Click += new EventHandler(OnOKClick);
 
            this.CancelButton = _btnCancel;
            this.AcceptButton = _btnFinish;
        }

        #region Public Props 

        public DateTime StartDate { get { return _chkShowTimeRange.Checked ? _dtFrom.Value : DateTimeUtil.MIN_VALUE; } }
        public DateTime EndDate { get { return _chkShowTimeRange.Checked ? _dtTo.Value : DateTimeUtil.ToLocalDt(DateTimeUtil.MAX_VALUE); } }
        /// <summary>
        /// Returns the selected item's text, "Pdf" or "Excel"; InitializeComponent selects index 1,
        /// Excel, unless SetDefaultSaveAs changes it (0 picks Pdf).
        /// </summary>
        public string SaveAs { get { return saveAsComboBox.SelectedItem.ToString(); } }
        public int SetDefaultSaveAs { set { saveAsComboBox.SelectedIndex = value; } }

        public List<IUserInfo> SelectedUsers { get { return _userCombo.SelectedUsers; } }

        #endregion 

        #region Event Handlers

        private void OnShowTimeRangeCheckChanged(object sender, EventArgs e)
        {
            _pnlFromTo.Enabled = _chkShowTimeRange.Checked;
        }


        /// <summary>
        /// Setting DialogResult before Close makes ShowDialog return Cancel; Esc reaches this too
        /// through CancelButton.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            //hide --> dialog returns dialogresult.cancel
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            //hide --> dialog returns dialogresult.ok
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #endregion 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the date panel holds both pickers, so disabling it disables them
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowTimeReportForm));
            this._lblFrom = new System.Windows.Forms.Label();
            this._lblTo = new System.Windows.Forms.Label();
            this._pnlFromTo = new System.Windows.Forms.Panel();
            this._dtTo = new System.Windows.Forms.DateTimePicker();
            this._dtFrom = new System.Windows.Forms.DateTimePicker();
            this._chkShowTimeRange = new System.Windows.Forms.CheckBox();
            this._pnlUsers = new System.Windows.Forms.Panel();
            this._lblUsersDesc = new System.Windows.Forms.Label();
            this.saveAsComboBox = new System.Windows.Forms.ComboBox();
            this.saveAsLabel = new System.Windows.Forms.Label();
            this._btnFinish = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._pnlFromTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblFrom
            // 
            this._lblFrom.AutoSize = true;
            this._lblFrom.Location = new System.Drawing.Point(3, 10);
            this._lblFrom.Name = "_lblFrom";
            this._lblFrom.Size = new System.Drawing.Size(30, 13);
            this._lblFrom.TabIndex = 0;
            this._lblFrom.Text = "From";
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.Location = new System.Drawing.Point(3, 36);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(20, 13);
            this._lblTo.TabIndex = 1;
            this._lblTo.Text = "To";
            // 
            // _pnlFromTo
            // 
            this._pnlFromTo.Controls.Add(this._dtTo);
            this._pnlFromTo.Controls.Add(this._dtFrom);
            this._pnlFromTo.Controls.Add(this._lblTo);
            this._pnlFromTo.Controls.Add(this._lblFrom);
            this._pnlFromTo.Location = new System.Drawing.Point(12, 31);
            this._pnlFromTo.Name = "_pnlFromTo";
            this._pnlFromTo.Size = new System.Drawing.Size(260, 59);
            this._pnlFromTo.TabIndex = 2;
            // 
            // _dtTo
            // 
            this._dtTo.Location = new System.Drawing.Point(39, 30);
            this._dtTo.Name = "_dtTo";
            this._dtTo.Size = new System.Drawing.Size(200, 20);
            this._dtTo.TabIndex = 3;
            // 
            // _dtFrom
            // 
            this._dtFrom.Location = new System.Drawing.Point(39, 4);
            this._dtFrom.Name = "_dtFrom";
            this._dtFrom.Size = new System.Drawing.Size(200, 20);
            this._dtFrom.TabIndex = 2;
            // 
            // _chkShowTimeRange
            // 
            this._chkShowTimeRange.AutoSize = true;
            this._chkShowTimeRange.Location = new System.Drawing.Point(12, 12);
            this._chkShowTimeRange.Name = "_chkShowTimeRange";
            this._chkShowTimeRange.Size = new System.Drawing.Size(106, 17);
            this._chkShowTimeRange.TabIndex = 3;
            this._chkShowTimeRange.Text = "Use Time Range";
            this._chkShowTimeRange.UseVisualStyleBackColor = true;
            // 
            // _pnlUsers
            // 
            this._pnlUsers.Location = new System.Drawing.Point(12, 145);
            this._pnlUsers.Name = "_pnlUsers";
            this._pnlUsers.Size = new System.Drawing.Size(259, 31);
            this._pnlUsers.TabIndex = 4;
            // 
            // _lblUsersDesc
            // 
            this._lblUsersDesc.AutoSize = true;
            this._lblUsersDesc.Location = new System.Drawing.Point(12, 103);
            this._lblUsersDesc.Name = "_lblUsersDesc";
            this._lblUsersDesc.Size = new System.Drawing.Size(227, 26);
            this._lblUsersDesc.TabIndex = 5;
            this._lblUsersDesc.Text = "Run report for these users only. If no users are \r\nselected the report will be run for all users.";
            // 
            // saveAsComboBox
            // 
            this.saveAsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.saveAsComboBox.FormattingEnabled = true;
            this.saveAsComboBox.Items.AddRange(new object[] { "Pdf", "Excel" });
            this.saveAsComboBox.SelectedIndex = 1;
            this.saveAsComboBox.Location = new System.Drawing.Point(150, 193);
            this.saveAsComboBox.Name = "saveAsComboBox";
            this.saveAsComboBox.Size = new System.Drawing.Size(122, 21);
            this.saveAsComboBox.TabIndex = 10;
            // 
            // saveAsLabel
            // 
            this.saveAsLabel.Location = new System.Drawing.Point(87, 191);
            this.saveAsLabel.Name = "saveAsLabel";
            this.saveAsLabel.Size = new System.Drawing.Size(57, 23);
            this.saveAsLabel.TabIndex = 11;
            this.saveAsLabel.Text = "Save As";
            this.saveAsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnFinish
            // 
            this._btnFinish.Location = new System.Drawing.Point(116, 236);
            this._btnFinish.Name = "_btnFinish";
            this._btnFinish.Size = new System.Drawing.Size(75, 23);
            this._btnFinish.TabIndex = 6;
            this._btnFinish.Text = "Finish";
            this._btnFinish.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(197, 236);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // ShowTimeReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 280);
            this.Controls.Add(this.saveAsLabel);
            this.Controls.Add(this.saveAsComboBox);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnFinish);
            this.Controls.Add(this._lblUsersDesc);
            this.Controls.Add(this._pnlUsers);
            this.Controls.Add(this._chkShowTimeRange);
            this.Controls.Add(this._pnlFromTo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShowTimeReportForm";
            this.Text = "ShowTimeReportForm";
            this._pnlFromTo.ResumeLayout(false);
            this._pnlFromTo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
