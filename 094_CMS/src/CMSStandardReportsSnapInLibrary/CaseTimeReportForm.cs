/*
 * Shows a criteria dialog for a case time report and exposes the user's choices as read-only
 * properties. The constructor builds the designer controls, sets defaults and adds a multi-select
 * UserComboBox into a placeholder panel. OK and Cancel only set DialogResult and close the form.
 * Callers read CreateAsPDF, the time and case flags, the date range, FeeEarners and
 * GroupByMatterFeeEarner afterwards, and each property reads its control's state at the moment it
 * is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.Forms;

namespace CMSStandardReportsSnapInLibrary
{
	public class CaseTimeReportForm : Form
    {
        private Button _btnCancel;
        private Button _bnOK;
        private RadioButton _rdoPDF;
        private RadioButton _rdoExcel;
        private GroupBox _grpOutput;
        private CheckBox _chkConfirmedTime;
        private CheckBox _chkUnconfirmedTime;
        private CheckBox _chkClosedCases;
        private Label label1;
        private Label label2;
        private DateTimePicker dtStartDate;
        private DateTimePicker dtEndDate;
        private Label label3;
        private Panel panelFeeEarner;
        private UserComboBox userCombo = null;
        private ComboBox cboGroupBy;
        private Label label4;
        private IContainer components = null;

        public CaseTimeReportForm()
        {
           // InitializeComponent must run first, because every control field used below is null
           // until it creates them.
           InitializeComponent();
         
            _chkClosedCases.Checked = false;
            _chkConfirmedTime.Checked = true;
            _chkUnconfirmedTime.Checked = false;
            _rdoExcel.Checked = false;
            _rdoPDF.Checked = true;

            _bnOK.Click += OnOkClick;
            _btnCancel.Click += OnCancelClick;

            // The fee earner picker is created in code, not by the designer; panelFeeEarner only
            // reserves its space, and Dock Fill makes the picker take the panel's whole area.
            userCombo = new UserComboBox(false);
			userCombo.Dock = DockStyle.Fill;
			userCombo.MultiSelect = true;
			panelFeeEarner.Controls.Add(userCombo);

			// The default range runs from the first of January of the current year up to the
			// current moment.
			dtStartDate.Value = new DateTime(DateTime.Now.Year, 1, 1);
			dtEndDate.Value = DateTime.Now;
			// The list is drop-down only, so this text selects the matching first item, which
			// makes GroupByMatterFeeEarner true until the user changes it.
			cboGroupBy.Text = "Matter Fee Earner";
			this.Text = "Criteria";
		}

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        public bool CreateAsPDF 
        {
            get { return _rdoPDF.Checked; }
        }

        public bool ClosedCases
        {
            get { return _chkClosedCases.Checked; }
        }

        public bool ConfirmedTime
        {
            get {return _chkConfirmedTime.Checked;}
        }

        public bool UnconfirmedTime
        {
            get { return _chkUnconfirmedTime.Checked; }
        }

        public DateTime StartDate { get { return dtStartDate.Value; } }

        public DateTime EndDate { get { return dtEndDate.Value; } }

        /// <summary>
        /// Projects each selected user to its ID, so the caller gets a list of numbers rather than
        /// user objects.
        /// </summary>
        public List<int> FeeEarners { get { return userCombo.SelectedUsers.Select(x => x.ID).ToList(); } }

        /// <summary>
        /// True only when the selected item is exactly the "Matter Fee Earner" string; the other
        /// entry or no selection gives false.
        /// </summary>
        public bool GroupByMatterFeeEarner { get { return cboGroupBy.SelectedItem as string == "Matter Fee Earner"; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CaseTimeReportForm));
            _btnCancel = new Button();
            _bnOK = new Button();
            _rdoPDF = new RadioButton();
            _rdoExcel = new RadioButton();
            _grpOutput = new GroupBox();
            _chkConfirmedTime = new CheckBox();
            _chkUnconfirmedTime = new CheckBox();
            _chkClosedCases = new CheckBox();
            label1 = new Label();
            label2 = new Label();
            dtStartDate = new DateTimePicker();
            dtEndDate = new DateTimePicker();
            label3 = new Label();
            panelFeeEarner = new Panel();
            cboGroupBy = new ComboBox();
            label4 = new Label();
            _grpOutput.SuspendLayout();
            SuspendLayout();
            // 
            // _btnCancel
            // 
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.Location = new Point(395, 274);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 0;
            _btnCancel.Text = "Cancel";
            _btnCancel.UseVisualStyleBackColor = true;
            // 
            // _bnOK
            // 
            _bnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _bnOK.Location = new Point(314, 274);
            _bnOK.Name = "_bnOK";
            _bnOK.Size = new Size(75, 23);
            _bnOK.TabIndex = 1;
            _bnOK.Text = "OK";
            _bnOK.UseVisualStyleBackColor = true;
            // 
            // _rdoPDF
            // 
            _rdoPDF.AutoSize = true;
            _rdoPDF.Location = new Point(15, 19);
            _rdoPDF.Name = "_rdoPDF";
            _rdoPDF.Size = new Size(46, 17);
            _rdoPDF.TabIndex = 3;
            _rdoPDF.TabStop = true;
            _rdoPDF.Text = "PDF";
            _rdoPDF.UseVisualStyleBackColor = true;
            // 
            // _rdoExcel
            // 
            _rdoExcel.AutoSize = true;
            _rdoExcel.Location = new Point(77, 19);
            _rdoExcel.Name = "_rdoExcel";
            _rdoExcel.Size = new Size(51, 17);
            _rdoExcel.TabIndex = 4;
            _rdoExcel.TabStop = true;
            _rdoExcel.Text = "Excel";
            _rdoExcel.UseVisualStyleBackColor = true;
            // 
            // _grpOutput
            // 
            _grpOutput.Controls.Add(_rdoPDF);
            _grpOutput.Controls.Add(_rdoExcel);
            _grpOutput.Location = new Point(12, 12);
            _grpOutput.Name = "_grpOutput";
            _grpOutput.Size = new Size(369, 48);
            _grpOutput.TabIndex = 5;
            _grpOutput.TabStop = false;
            _grpOutput.Text = "Output";
            // 
            // _chkConfirmedTime
            // 
            _chkConfirmedTime.AutoSize = true;
            _chkConfirmedTime.Location = new Point(13, 67);
            _chkConfirmedTime.Name = "_chkConfirmedTime";
            _chkConfirmedTime.Size = new Size(99, 17);
            _chkConfirmedTime.TabIndex = 6;
            _chkConfirmedTime.Text = "Confirmed Time";
            _chkConfirmedTime.UseVisualStyleBackColor = true;
            // 
            // _chkUnconfirmedTime
            // 
            _chkUnconfirmedTime.AutoSize = true;
            _chkUnconfirmedTime.Location = new Point(12, 90);
            _chkUnconfirmedTime.Name = "_chkUnconfirmedTime";
            _chkUnconfirmedTime.Size = new Size(112, 17);
            _chkUnconfirmedTime.TabIndex = 7;
            _chkUnconfirmedTime.Text = "Unconfirmed Time";
            _chkUnconfirmedTime.UseVisualStyleBackColor = true;
            // 
            // _chkClosedCases
            // 
            _chkClosedCases.AutoSize = true;
            _chkClosedCases.Location = new Point(12, 113);
            _chkClosedCases.Name = "_chkClosedCases";
            _chkClosedCases.Size = new Size(90, 17);
            _chkClosedCases.TabIndex = 8;
            _chkClosedCases.Text = "Closed Cases";
            _chkClosedCases.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 146);
            label1.Name = "label1";
            label1.Size = new Size(55, 13);
            label1.TabIndex = 9;
            label1.Text = "Start Date";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(9, 173);
            label2.Name = "label2";
            label2.Size = new Size(52, 13);
            label2.TabIndex = 10;
            label2.Text = "End Date";
            // 
            // dtStartDate
            // 
            dtStartDate.Location = new Point(73, 140);
            dtStartDate.Name = "dtStartDate";
            dtStartDate.Size = new Size(200, 20);
            dtStartDate.TabIndex = 11;
            // 
            // dtEndDate
            // 
            dtEndDate.Location = new Point(73, 167);
            dtEndDate.Name = "dtEndDate";
            dtEndDate.Size = new Size(200, 20);
            dtEndDate.TabIndex = 12;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(8, 204);
            label3.Name = "label3";
            label3.Size = new Size(59, 13);
            label3.TabIndex = 13;
            label3.Text = "Fee Earner";
            // 
            // panelFeeEarner
            // 
            panelFeeEarner.Location = new Point(73, 204);
            panelFeeEarner.Name = "panelFeeEarner";
            panelFeeEarner.Size = new Size(198, 20);
            panelFeeEarner.TabIndex = 14;
            // 
            // cboGroupBy
            // 
            cboGroupBy.DropDownStyle = ComboBoxStyle.DropDownList;
            cboGroupBy.FormattingEnabled = true;
            cboGroupBy.Items.AddRange(new object[] { "Matter Fee Earner", "User that recorded time" });
            cboGroupBy.Location = new Point(73, 239);
            cboGroupBy.Name = "cboGroupBy";
            cboGroupBy.Size = new Size(200, 21);
            cboGroupBy.TabIndex = 15;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(10, 242);
            label4.Name = "label4";
            label4.Size = new Size(51, 13);
            label4.TabIndex = 16;
            label4.Text = "Group By";
            // 
            // CaseTimeReportForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(482, 309);
            Controls.Add(label4);
            Controls.Add(cboGroupBy);
            Controls.Add(panelFeeEarner);
            Controls.Add(label3);
            Controls.Add(dtEndDate);
            Controls.Add(dtStartDate);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(_chkClosedCases);
            Controls.Add(_chkUnconfirmedTime);
            Controls.Add(_chkConfirmedTime);
            Controls.Add(_grpOutput);
            Controls.Add(_bnOK);
            Controls.Add(_btnCancel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "CaseTimeReportForm";
            Text = "CaseTimeReportForm";
            _grpOutput.ResumeLayout(false);
            _grpOutput.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
