/*
 * Dialog for creating or editing one timesheet entry: user, case, start and end date plus time,
 * subject and body. Each date is split between a date picker and a time combo box. The getters
 * rebuild a DateTime by joining the picker's date text with the selected time text and parsing the
 * result. The Timesheet setter loads an existing ITimesheetInfo into the controls, and the getter
 * writes the controls back into that same stored object. OK rejects an end time that is not after
 * the start. It then creates or updates depending on the constructor used, sends a notification
 * and closes with OK; after an exception it logs the error and stays open.
 */
#region Using Directives

using CMS.Business.Util;
using CMS.Ui.Forms.Util;
using CMS.Ui.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CMS.Business.DataDriven.Timesheet;
using CMS.Business.DataDriven;

using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Ui.Notification;
using CMS.Business.Case;


using CMS.Business.Timesheet;

#endregion

namespace CMS.Ui.Timesheet.Wizards
{
    public class TimesheetWizard : Form
    {
        #region Components

        private Button okButton;
        private Button cancelButton;
        private DateTimePicker startDateTimePicker;
        private DateTimePicker endDateTimePicker;
        private Label startLabel;
        private Label label1;
        private TimesheetTimeComboBox startTime;
        private TimesheetTimeComboBox endTime;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ListView propertiesListView;
        private ColumnHeader nameColumn;
        private ColumnHeader valueHeader;

        private TextBox subjectText;
        private TextBox messageBodyText;
        private Label label5;
        private Label label2;
        private CMS.Ui.Forms.UserComboBox userComboBox;
        private Label label3;
        private Button caseButton;
        private TextBox caseText;

        #endregion

        #region Properties

        /// <summary>
        /// The setter also retitles the form with the user's FriendlyName, so a null value throws.
        /// </summary>
        public CMS.Business.User.IUserInfo User
        {
            get { return userComboBox.SelectedUser; }
            set
            {
                Text = DomainManager.Instance.Domain + " - Create Timesheet Entry for " + value.FriendlyName;
                userComboBox.SelectedUser = value;
            }
        }

        /// <summary>
        /// The picker's date, formatted with the TIME_CARRIER pattern, and the selected time text
        /// such as "09:05" are joined by a space and parsed with DATE_FORMAT. If no time is
        /// selected, SelectedItem is null and this throws.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                StringBuilder timeBuilder = new System.Text.StringBuilder();
                timeBuilder.Append(startDateTimePicker.Value.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TIME_CARRIER)));
                timeBuilder.Append(" ");
                timeBuilder.Append(startTime.SelectedItem.ToString());

                return DateTime.Parse(timeBuilder.ToString(), DateTimeUtil.DATE_FORMAT);
            }
            // Builds zero-padded "HH:mm" text, so 9:05 becomes "09:05" and 14:30 stays "14:30". If
            // no combo item equals that text, the previous selection stays. Seconds are dropped.
            set
            {
                startDateTimePicker.Value = value.Date;

                StringBuilder builder = new StringBuilder();

                string hours = value.TimeOfDay.Hours.ToString();
                if (hours.Length == 1)
                {
                    builder.Append('0');
                }

                builder.Append(hours);
                builder.Append(':');

                string minutes = value.TimeOfDay.Minutes.ToString();
                if (minutes.Length == 1)
                {
                    builder.Append('0');
                }

                builder.Append(minutes);

                string time = builder.ToString();

                foreach (string item in this.startTime.Items)
                {
                    if (item.Equals(time))
                    {
                        this.startTime.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt from the end picker and end time combo box in the same way as StartDate.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                StringBuilder timeBuilder = new System.Text.StringBuilder();
                timeBuilder.Append(endDateTimePicker.Value.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TIME_CARRIER)));
                timeBuilder.Append(" ");
                timeBuilder.Append(endTime.SelectedItem.ToString());

                return DateTime.Parse(timeBuilder.ToString(), DateTimeUtil.DATE_FORMAT);
            }
            set
            {
                endDateTimePicker.Value = value.Date;

                StringBuilder builder = new StringBuilder();

                string hours = value.TimeOfDay.Hours.ToString();
                if (hours.Length == 1)
                {
                    builder.Append('0');
                }

                builder.Append(hours);
                builder.Append(':');

                string minutes = value.TimeOfDay.Minutes.ToString();
                if (minutes.Length == 1)
                {
                    builder.Append('0');
                }

                builder.Append(minutes);

                string time = builder.ToString();

                foreach (string item in startTime.Items)
                {
                    if (item.Equals(time))
                    {
                        endTime.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pads single-digit parts before parsing, so ("9", "5") on a date gives that date at
        /// 09:05.
        /// </summary>
        private DateTime FormatTime(DateTime date, string hh, string mm)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(date.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TIME_CARRIER)));
            builder.Append(" ");

            if (hh.Length == 1)
            {
                builder.Append('0');
            }

            builder.Append(hh);
            builder.Append(':');

            if (mm.Length == 1)
            {
                builder.Append('0');
            }

            builder.Append(mm);

            return DateTime.Parse(builder.ToString(), DateTimeUtil.DATE_FORMAT);
        }

        /// <summary>
        /// Trimmed on read but stored as given on write.
        /// </summary>
        public string TimesheetSubject
        {
            get { return subjectText.Text.Trim(); }
            set { subjectText.Text = value; }
        }

        DateTime startDate = DateTime.Now;
        /// <summary>
        /// False means OK creates a new timesheet and true means it updates one; only the
        /// constructors set it.
        /// </summary>
        bool modify = false;

        /// <summary>
        /// Each read copies the current control values into the stored timesheetInfo and returns
        /// that same object. The case is overwritten only when one has been chosen through
        /// caseText.Tag. Dates are converted with AsLocalDt here and ToLocalDt in the setter.
        /// </summary>
        public ITimesheetInfo Timesheet
        {
            get
            {
                timesheetInfo.Name = TimesheetSubject;

                timesheetInfo.MessageBody = messageBodyText.Text.Trim();
                timesheetInfo.StartDate = DateTimeUtil.AsLocalDt(StartDate);
                timesheetInfo.EndDate = DateTimeUtil.AsLocalDt(EndDate);
                timesheetInfo.User = User;
                if (caseText.Tag != null)
                {
                    timesheetInfo.Case = caseText.Tag as ICaseInfoDescriptor;
                }

                return timesheetInfo;
            }
            // The object is stored first and then spread over the controls. Setting User here also
            // changes the window title.
            set
            {
                timesheetInfo = value;

                TimesheetSubject = value.Name;
                messageBodyText.Text = value.MessageBody;
                StartDate = DateTimeUtil.ToLocalDt(value.StartDate);
                EndDate = DateTimeUtil.ToLocalDt(value.EndDate);
                User = value.User;
                Case = value.Case;
            }
        }
        /// <summary>
        /// Write-only. A case whose ID is INVALID_CASE_ID is ignored and the previous case is kept.
        /// Tag holds the descriptor that the Timesheet getter and the case selector read back.
        /// </summary>
        public ICaseInfoDescriptor Case
        {
            set
            {
                if (value.ID != CaseInfo.INVALID_CASE_ID)
                {
                    caseText.Tag = value;
                    caseText.Text = value.Name;
                }
            }
        }
        #endregion

        #region Constructor
        ITimesheetInfo timesheetInfo = null;
        /// <summary>
        /// InitializeComponent must run first so the controls exist before
        /// CustomInitializeComponent fills the time lists.
        /// </summary>
        public TimesheetWizard()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        public TimesheetWizard(DateTime startDate, DateTime endDate)
            : this()
        {
            modify = false;
        }

        /// <summary>
        /// Loads the timesheet into the controls and then switches OK to update mode.
        /// </summary>
        public TimesheetWizard(TimesheetInfo timesheetInfo)
            : this()
        {
            Timesheet = timesheetInfo;
            modify = true;
        }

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
        #endregion

        #region Component generated initialization code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimesheetWizard));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.startTime = new CMS.Ui.Util.TimesheetTimeComboBox();
            this.endTime = new CMS.Ui.Util.TimesheetTimeComboBox();
            this.propertiesListView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.valueHeader = new System.Windows.Forms.ColumnHeader();
            this.caseButton = new System.Windows.Forms.Button();
            this.caseText = new System.Windows.Forms.TextBox();
            this.subjectText = new System.Windows.Forms.TextBox();
            this.messageBodyText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(419, 364);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(502, 364);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.CalendarTitleBackColor = System.Drawing.SystemColors.Control;
            this.startDateTimePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.startDateTimePicker.CustomFormat = CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.DEFAULT);
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimePicker.Location = new System.Drawing.Point(349, 7);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(120, 20);
            this.startDateTimePicker.TabIndex = 3;
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.CalendarTitleBackColor = System.Drawing.SystemColors.Control;
            this.endDateTimePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.endDateTimePicker.CustomFormat = CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.DEFAULT);
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimePicker.Location = new System.Drawing.Point(349, 38);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(120, 20);
            this.endDateTimePicker.TabIndex = 5;
            // 
            // startLabel
            // 
            this.startLabel.Location = new System.Drawing.Point(277, 7);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(64, 21);
            this.startLabel.TabIndex = 4;
            this.startLabel.Text = "Start time:";
            this.startLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(277, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "End time:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // startTime
            // 
            this.startTime.Location = new System.Drawing.Point(477, 7);
            this.startTime.Name = "startTime";
            this.startTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.startTime.Size = new System.Drawing.Size(85, 21);
            this.startTime.TabIndex = 4;
            // 
            // endTime
            // 
            this.endTime.Location = new System.Drawing.Point(477, 38);
            this.endTime.Name = "endTime";
            this.endTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.endTime.Size = new System.Drawing.Size(85, 21);
            this.endTime.TabIndex = 6;
            // 
            // propertiesListView
            // 
            this.propertiesListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueHeader});
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(10, 66);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(567, 80);
            this.propertiesListView.TabIndex = 25;
            this.propertiesListView.TabStop = false;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 120;
            // 
            // valueHeader
            // 
            this.valueHeader.Text = "Value";
            this.valueHeader.Width = 443;
            // 
            // caseButton
            // 
            this.caseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.caseButton.Location = new System.Drawing.Point(234, 38);
            this.caseButton.Name = "caseButton";
            this.caseButton.Size = new System.Drawing.Size(30, 20);
            this.caseButton.TabIndex = 2;
            this.caseButton.Text = "...";
            this.caseButton.Click += new System.EventHandler(caseButton_Click);
            // 
            // caseText
            // 
            this.caseText.Enabled = false;
            this.caseText.Location = new System.Drawing.Point(62, 38);
            this.caseText.Name = "caseText";
            this.caseText.Size = new System.Drawing.Size(167, 20);
            this.caseText.TabIndex = 1;
            this.caseText.Text = "";
            // 
            // subjectText
            // 
            this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectText.Location = new System.Drawing.Point(62, 154);
            this.subjectText.MaxLength = 80;
            this.subjectText.Name = "subjectText";
            this.subjectText.Size = new System.Drawing.Size(515, 20);
            this.subjectText.TabIndex = 7;
            this.subjectText.Text = "";
            // 
            // messageBodyText
            // 
            this.messageBodyText.AcceptsReturn = true;
            this.messageBodyText.AcceptsTab = true;
            this.messageBodyText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageBodyText.Location = new System.Drawing.Point(10, 181);
            this.messageBodyText.MaxLength = 2500;
            this.messageBodyText.Multiline = true;
            this.messageBodyText.Name = "messageBodyText";
            this.messageBodyText.Size = new System.Drawing.Size(567, 177);
            this.messageBodyText.TabIndex = 8;
            this.messageBodyText.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 21);
            this.label5.TabIndex = 24;
            this.label5.Text = "Case";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 21);
            this.label2.TabIndex = 23;
            this.label2.Text = "User";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // userComboBox
            // 
            this.userComboBox.Location = new System.Drawing.Point(62, 7);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.SelectedUser = null;
            this.userComboBox.Size = new System.Drawing.Size(202, 21);
            this.userComboBox.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 20);
            this.label3.TabIndex = 22;
            this.label3.Text = "Subject";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TimesheetWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(583, 403);
            this.Controls.Add(this.propertiesListView);
            this.Controls.Add(this.caseButton);
            this.Controls.Add(this.caseText);
            this.Controls.Add(this.subjectText);
            this.Controls.Add(this.messageBodyText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.userComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.endTime);
            this.Controls.Add(this.startTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.endDateTimePicker);
            this.Controls.Add(this.startDateTimePicker);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "TimesheetWizard";
            this.Text = "CMS - Time Sheet Wizard";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The time lists are filled here, so the StartDate and EndDate setters can only find a
        /// matching item after this runs. It also wires Enter and Escape to OK and Cancel and sets
        /// the default title.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            startTime.InitializeData();
            endTime.InitializeData();
            Text = DomainManager.Instance.Domain + " - Create new Timesheet Entry";
            subjectText.Focus();
        }

        /// <summary>
        /// Fills the user combo box. The constructors do not call it.
        /// </summary>
        public void InitializeData()
        {
            userComboBox.InitializeData(true);
        }
        #region Events

        /// <summary>
        /// Both properties are re-parsed from the controls on each access. Equal start and end
        /// times are rejected too, because the check uses less-than-or-equal.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (EndDate.Ticks <= StartDate.Ticks)
            {
                MessageBox.Show("The duration for this Timesheet Entry has an end date before the start date, please recify this before attempting to proceed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                endDateTimePicker.Focus();
            }
            else
            {
                if (!modify)
                {
                    PerformCreate();
                }
                else
                {
                    PerformUpdate();
                }

                // PerformCreate and PerformUpdate close the dialog with OK only when they
                // succeed; after an error the dialog stays open.
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Create takes the timesheet by ref, so the adapter can replace it. The CREATE
        /// notification sends whatever instance comes back.
        /// </summary>
        private void PerformCreate()
        {
            try
            {
                ITimesheetInfo timesheetInfo = Timesheet;

                BusinessAdapter.Instance.Timesheet.Create(ref timesheetInfo, Authentication.Instance.LoggedOnUser);

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.CREATE, timesheetInfo));

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(e);
                MessageBox.Show("The Timesheet instance was not created successfully.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only an exception keeps the dialog open; otherwise it sends an UPDATE notification and
        /// closes with OK.
        /// </summary>
        private void PerformUpdate()
        {
            try
            {
                ITimesheetInfo timesheetInfo = Timesheet;

                BusinessAdapter.Instance.Timesheet.Update(timesheetInfo, Authentication.Instance.LoggedOnUser);

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, timesheetInfo));

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(e);
                MessageBox.Show("The Timesheet instance was not created successfully.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The selector opens with the current case from Tag. Cancel leaves the case unchanged. Any
        /// other result goes through the Case setter, which ignores a case with an invalid ID.
        /// </summary>
        private void caseButton_Click(object sender, System.EventArgs e)
        {
            TimesheetCaseSelectorDialog selector = new TimesheetCaseSelectorDialog();
            selector.InitializeData();
            selector.Case = caseText.Tag as ICaseInfoDescriptor;
            selector.ShowDialog();
            if (selector.DialogResult == DialogResult.Cancel)
            {
                return;
            }
            Case = selector.Case;
        }
        #endregion
    }
}
