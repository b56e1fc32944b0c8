/*
 * Collects criteria for a dictation activity report and packages them into a
 * DictationActivityReportCriteria object. The constructor builds the designer controls and sets a
 * default period from the start of the current month to now. It creates two multi-select
 * UserComboBox pickers, one for transcribers and one for acting persons. It fills the department
 * checklist from a LegalReportsMgmtSession resolved by name. OK and Cancel set DialogResult and
 * close the form; the caller then reads Criteria, which is rebuilt from the controls on every
 * access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Legal.Reports;
using CMSIrelandLegalServerLibrary.Reporting;
using CMS.Ui.Forms;

namespace CMSStandardReportsSnapInLibrary
{
    public class DictationActivityReportForm : Form
	{
        private Label lblFrom;
        private Label lblTo;
        private DateTimePicker dtStart;
        private DateTimePicker dtEnd;
        private Label lblTranscribers;
        private Panel pnlTranscibers;
        private Button btnCancel;
        private Button btnOK;
        private Label lblActingPersons;
        private Panel pnlActingPerson;
        private Label lblDepartments;
        private CheckedListBox chkDepartment;
        private UserComboBox transribersControl = null;
        private UserComboBox actingPersonControl = null;
        private ComboBox cboDateType;
        private Label label1;
        private IContainer components = null;

        public DictationActivityReportForm()
        {
          InitializeComponent();
		  
			dtStart.Value = DateTimeUtil.StartOfMonth(DateTime.Now);
			dtEnd.Value = DateTime.Now;
			// Index 0 is "Creation Date", so searches default to the creation date; Criteria maps
			// index 1 to SearchOnCompletionDate.
			cboDateType.SelectedIndex = 0;

			transribersControl = new UserComboBox(false);
			transribersControl.Dock = DockStyle.Fill;
			transribersControl.MultiSelect = true;
			// Each picker loads its user data here before it is placed in its panel, which only
			// reserves the space, and Dock Fill stretches the picker over it.
			transribersControl.InitializeData(false);
			pnlTranscibers.Controls.Add(transribersControl);

			actingPersonControl = new UserComboBox(false);
			actingPersonControl.Dock = DockStyle.Fill;
			actingPersonControl.MultiSelect = true;
			actingPersonControl.InitializeData(false);
			pnlActingPerson.Controls.Add(actingPersonControl);

            // Department names come from the session's GetC1Departments. The list is cleared first
            // so that only these names appear. Each name is added as a string, which Criteria
            // relies on when it casts the checked items back to string.
            LegalReportsMgmtSession session = SessionResolver.Resolve<LegalReportsMgmtSession>("LegalReportsMgmtSession");
            List<string> departments = session.GetC1Departments();
            chkDepartment.Items.Clear();

            foreach (string department in departments)
            {
                chkDepartment.Items.Add(department);
            }

            btnCancel.Click += OnCancekClick;
            btnOK.Click += OnOKClick;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancekClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public DictationActivityReportCriteria Criteria
        {
            get
            {
                // Both bounds pass through DateTimeUtil.StartOfDay and EndOfDay before use, so the
                // period is taken from those helpers rather than from the raw picker values.
                DateTime start = DateTimeUtil.StartOfDay(dtStart.Value);
                DateTime end = DateTimeUtil.EndOfDay(dtEnd.Value);
                List<int> transriberIds = transribersControl.SelectedUsers.Select(x => x.ID).ToList();
                List<int> actingPersonIds = actingPersonControl.SelectedUsers.Select(x => x.ID).ToList();

                // A new criteria object is built on each get. DepartmentNames holds only the
                // checked items, so checking none gives an empty list.
                return new DictationActivityReportCriteria()
                       	{
                       		PeriodEnd = end,
                            PeriodStart = start,
                            TranscriberIds = transriberIds,
                            ActingPersonIds = actingPersonIds,
                            DepartmentNames = chkDepartment.CheckedItems.Cast<string>().ToList(),
                            SearchOnCompletionDate = cboDateType.SelectedIndex == 1
						};
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; both date pickers use a custom year-month-day format and fixed minimum
        /// and maximum dates.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DictationActivityReportForm));
            lblFrom = new Label();
            lblTo = new Label();
            dtStart = new DateTimePicker();
            dtEnd = new DateTimePicker();
            lblTranscribers = new Label();
            pnlTranscibers = new Panel();
            btnCancel = new Button();
            btnOK = new Button();
            lblActingPersons = new Label();
            pnlActingPerson = new Panel();
            lblDepartments = new Label();
            chkDepartment = new CheckedListBox();
            cboDateType = new ComboBox();
            label1 = new Label();
            SuspendLayout();
            // 
            // lblFrom
            // 
            lblFrom.AutoSize = true;
            lblFrom.Location = new Point(12, 25);
            lblFrom.Name = "lblFrom";
            lblFrom.Size = new Size(30, 13);
            lblFrom.TabIndex = 0;
            lblFrom.Text = "From";
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Location = new Point(228, 24);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(20, 13);
            lblTo.TabIndex = 1;
            lblTo.Text = "To";
            // 
            // dtStart
            // 
            dtStart.CustomFormat = "yyyy-MM-dd";
            dtStart.Format = DateTimePickerFormat.Custom;
            dtStart.Location = new Point(83, 19);
            dtStart.MaxDate = new DateTime(2079, 6, 5, 0, 0, 0, 0);
            dtStart.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            dtStart.Name = "dtStart";
            dtStart.Size = new Size(130, 20);
            dtStart.TabIndex = 0;
            // 
            // dtEnd
            // 
            dtEnd.CustomFormat = "yyyy-MM-dd";
            dtEnd.Format = DateTimePickerFormat.Custom;
            dtEnd.Location = new Point(262, 18);
            dtEnd.MaxDate = new DateTime(2079, 6, 5, 0, 0, 0, 0);
            dtEnd.MinDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            dtEnd.Name = "dtEnd";
            dtEnd.Size = new Size(130, 20);
            dtEnd.TabIndex = 1;
            // 
            // lblTranscribers
            // 
            lblTranscribers.AutoSize = true;
            lblTranscribers.Location = new Point(12, 79);
            lblTranscribers.Name = "lblTranscribers";
            lblTranscribers.Size = new Size(60, 13);
            lblTranscribers.TabIndex = 0;
            lblTranscribers.Text = "Transcriber";
            // 
            // pnlTranscibers
            // 
            pnlTranscibers.Location = new Point(83, 79);
            pnlTranscibers.Name = "pnlTranscibers";
            pnlTranscibers.Size = new Size(309, 23);
            pnlTranscibers.TabIndex = 0;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnCancel.Location = new Point(322, 221);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(76, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(237, 221);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // lblActingPersons
            // 
            lblActingPersons.AutoSize = true;
            lblActingPersons.Location = new Point(12, 121);
            lblActingPersons.Name = "lblActingPersons";
            lblActingPersons.Size = new Size(73, 13);
            lblActingPersons.TabIndex = 0;
            lblActingPersons.Text = "Acting Person";
            // 
            // pnlActingPerson
            // 
            pnlActingPerson.Location = new Point(84, 121);
            pnlActingPerson.Name = "pnlActingPerson";
            pnlActingPerson.Size = new Size(308, 23);
            pnlActingPerson.TabIndex = 0;
            // 
            // lblDepartments
            // 
            lblDepartments.AutoSize = true;
            lblDepartments.Location = new Point(12, 160);
            lblDepartments.Name = "lblDepartments";
            lblDepartments.Size = new Size(62, 13);
            lblDepartments.TabIndex = 0;
            lblDepartments.Text = "Department";
            // 
            // chkDepartment
            // 
            chkDepartment.FormattingEnabled = true;
            chkDepartment.Location = new Point(83, 160);
            chkDepartment.Name = "chkDepartment";
            chkDepartment.Size = new Size(309, 49);
            chkDepartment.TabIndex = 3;
            // 
            // cboDateType
            // 
            cboDateType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDateType.FormattingEnabled = true;
            cboDateType.Items.AddRange(new object[] { "Creation Date", "Completion Date" });
            cboDateType.Location = new Point(83, 48);
            cboDateType.Name = "cboDateType";
            cboDateType.Size = new Size(130, 21);
            cboDateType.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 51);
            label1.Name = "label1";
            label1.Size = new Size(56, 13);
            label1.TabIndex = 0;
            label1.Text = "Search on";
            // 
            // DictationActivityReportForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(410, 256);
            Controls.Add(label1);
            Controls.Add(cboDateType);
            Controls.Add(chkDepartment);
            Controls.Add(lblDepartments);
            Controls.Add(pnlActingPerson);
            Controls.Add(lblActingPersons);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(pnlTranscibers);
            Controls.Add(lblTranscribers);
            Controls.Add(dtEnd);
            Controls.Add(dtStart);
            Controls.Add(lblTo);
            Controls.Add(lblFrom);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DictationActivityReportForm";
            Text = "Dictation Activity Report";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
