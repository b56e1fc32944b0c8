/*
 * Shows a dialog that gathers a diary entry and saves it. The entry has recipients, a subject,
 * attachments, start and end dates and times, an optional follow-up and a message. Each of the
 * four constructors fills the fields from a different source: an attachment list, a calendar
 * selection, a DiaryEntryInfo, or an Appointment. Each one sets `modify`, and okButton_Click uses
 * it to choose between creating one new entry per selected recipient and updating an existing
 * linked group. Dates are split between a date picker and a time combo box, and the StartDate and
 * EndDate getters join them back together. After a save, create, update and delete notifications
 * go out through EventSinkResponse so open views can refresh.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Util;
using ComponentGo.Calendars;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Ui.Diary.Util;

namespace CMS.Ui.Diary.Wizards
{
	/// <summary>
	/// Summary description for DiaryEntryWizard.
	/// </summary>
	public class DiaryEntryWizard : Form
	{
		private System.ComponentModel.IContainer components;
		private AttachmentTextBox attachmentText;
		private System.Windows.Forms.Label attachmentLabel;
		private System.Windows.Forms.Button attachmentButton;
		private System.Windows.Forms.TextBox subjectText;
		private System.Windows.Forms.Label subjectLabel;
		private DiaryEntryTimeComboBox endTime;
		private DiaryEntryTimeComboBox startTime;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private DateTimePicker startDateTimePicker;
		private Panel followUpPanel;
		private CheckBox followUpCheck;
		private GroupBox followUpGroupBox;
		private FollowUpMiniControl followUpMiniControl;
		private GroupBox messageGroupBox;
		private TextBox messageBodyText;
		private Panel fixBottomPanel;
		private Button okBtn;
		private Button cancelBtn;

		/// <summary>
		/// Captured when the form is built; only the attachment-list constructor reads it, to
		/// choose between the :00 and :30 starting slot.
		/// </summary>
		private DateTime startDate = DateTime.Now;
		private Panel topPanel = null;

		/// <summary>
		/// The title changes only for a non-null user, but the value, null included, is always
		/// passed to the recipient combo.
		/// </summary>
		public IUserInfo User
		{
			set
			{
				if (value != null)
				{	
					this.Text = DomainManager.Instance.Domain + " - New Diary Entry for " + value.FriendlyName; 
				}

				userComboBox.SelectedUser = value;
			}
		}
		
		private UserComboBox userComboBox;
		private Label label2;

		/// <summary>
		/// Kept only so the calendar constructor can read the selected range.
		/// </summary>
		private DailyCalendar dailyCalendar = null; 
		/// <summary>
		/// Its Tag carries the DiaryEntryInfo that PerformUpdate edits; a Tag that is not a
		/// DiaryEntryInfo makes the update abort.
		/// </summary>
		private Appointment  appointment    = null;
		/// <summary>
		/// False routes Finish to PerformCreate, true to PerformUpdate.
		/// </summary>
		private bool modify   = false;
		/// <summary>
		/// Every constructor resets this to the logged-on user after the field initializer runs.
		/// </summary>
		private IUserInfo from = Authentication.Instance.LoggedOnUser; 

		public IUserInfo From
		{
			get { return from;  }
			set { from = value; }
		}

		public DateTime StartDate
		{
			get
			{
				// An empty time box gives a zero offset, so the result is the picker's value
				// itself. With the picker at midnight and "09:30" typed, the result is 09:30 on
				// that date. The text is parsed with the current culture.
				TimeSpan sts = (String.IsNullOrEmpty(startTime.Text)) ? TimeSpan.Zero : DateTime.Parse(startTime.Text).TimeOfDay;					   
				return new DateTime(startDateTimePicker.Value.Ticks + sts.Ticks);
			}
			set
			{
				// Values earlier than DateTimeUtil.MIN_VALUE are replaced by today at the start of
				// the current hour.
				if (value.Ticks < DateTimeUtil.MIN_VALUE.Ticks)
				{
					value = FormatTime(DateTime.Now.Date, DateTime.Now.TimeOfDay.Hours.ToString(), "00");
				}
		
				this.startDateTimePicker.Value  = value.Date;
				startTime.Text                  = value.ToString(DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortTimePattern); 
				// Only the first assignment records the baseline that OnStartTimeValidated later
				// uses to keep the duration fixed.
				if (String.IsNullOrEmpty(_initialStartTimeValue))
				{
					_initialStartTimeValue          = startTime.Text;
				}
			}
		}

		public DateTime EndDate
		{
			get
			{
				TimeSpan ets = (String.IsNullOrEmpty(endTime.Text)) ? TimeSpan.Zero : DateTime.Parse(endTime.Text).TimeOfDay;					   
				return new DateTime(endDateTimePicker.Value.Ticks + ets.Ticks);
			}
			set
			{
				// An out-of-range end falls back to today at half past the current hour, pairing
				// with the StartDate fallback.
				if (value.Ticks < DateTimeUtil.MIN_VALUE.Ticks)
				{
					value = FormatTime(DateTime.Now.Date, DateTime.Now.TimeOfDay.Hours.ToString(), "30");
				}

				this.endDateTimePicker.Value  = value.Date;
				endTime.Text                  = value.ToString(DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortTimePattern); 
			}
		}

		/// <summary>
		/// Builds "date hh:mm" text, padding single digits, and parses it back with DATE_FORMAT.
		/// For example, hh "9" and mm "30" become "... 09:30".
		/// </summary>
		private DateTime FormatTime(DateTime date, string hh, string mm)
		{
			StringBuilder dt = new StringBuilder();
			dt.Append(date.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.General)));
			dt.Append(" ");
			if (hh.Length == 1) dt.Append('0');
			dt.Append(hh);
			dt.Append(':');
			if (mm.Length == 1) dt.Append('0');
			dt.Append(mm);
			return DateTime.Parse(dt.ToString(), DateTimeUtil.DATE_FORMAT);
		}

		public DiaryEntryType Type
		{
			// Always Diary; the setter discards its value.
			get { return DiaryEntryType.Diary; }
			set {}
		}

		public string Subject
		{
			// Trimmed, so a subject made only of spaces counts as empty in okButton_Click.
			get { return subjectText.Text.Trim(); }
			set { subjectText.Text = value; }
		}

		public string MessageBody
		{
			get { return messageBodyText.Text.Trim(); }
			set { messageBodyText.Text = value; }
		}

		private string _initialStartTimeValue = null; 

		public List<IDDInfoDescriptor> Attachments
		{
			get { return attachmentText.Attachments; }
			// The displayed text skips null descriptors and document descriptors whose document
			// lookup returns null. The whole list, skipped items included, is still stored on
			// attachmentText.
			set 
			{ 
				StringBuilder attachments = new StringBuilder();
				foreach(IDDInfoDescriptor descriptor in value)
				{
					if (descriptor == null) continue;
						
					string name;
					// no point showing attachment if it has been deleted
					if (descriptor is IDocumentInfoDescriptor)
					{
						IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(descriptor.ID);
						if (document == null) continue;           
					}
					name = descriptor.Name;
					
					if (attachments.Length != 0) attachments.Append("; ");
					attachments.Append(name);
				}

				attachmentText.Text = attachments.ToString();
				attachmentText.Attachments = value;
			}
		}

		/// <summary>
		/// Builds one unsaved DiaryEntryInfo per selected recipient, each with the same subject,
		/// body, dates and attachments. When follow-up is on, its owner is set to that recipient;
		/// otherwise follow-up is cleared.
		/// </summary>
		private ArrayList Appointments
		{
			get
			{
				ArrayList appointments = new ArrayList();
								
				foreach(IUserInfo userInfo in userComboBox.SelectedUsers)
				{
					DiaryEntryInfo appointment = new DiaryEntryInfo(DiaryEntryInfo.INVALID_DIARYENTRY_ID, Subject, MessageBody, StartDate.AsLocalDt(), EndDate.AsLocalDt(), Type, userInfo, From);
					appointment.Attachments = attachmentText.Attachments;

					if (followUpCheck.Checked)
					{
						appointment.CopyFollowUp(followUpMiniControl.FollowUpDetails);
						appointment.FollowUpUserID = userInfo.ID;
					}
					else
					{
						appointment.ClearFollowUp();
					}

					appointments.Add(appointment);
				}

				return appointments;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, so the custom settings override the designer values.
		/// </summary>
		public DiaryEntryWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Rounds to a half-hour slot, e.g. 14:10 gives 14:00–14:30 and 14:45 gives 14:30–15:00. At
		/// 23:45 the end becomes midnight of the next day, through AddHours(24).
		/// </summary>
		public DiaryEntryWizard(List<IDDInfoDescriptor> infos, IUserInfo userInfo) : this()
		{
			appointment = new Appointment();
			DateTime now = DateTime.Now;
				
			// The minute test reads the startDate field, while the hour comes from the local
			// `now`.
			if (startDate.TimeOfDay.Minutes < 30)
			{
				this.StartDate = FormatTime(now.Date, now.TimeOfDay.Hours.ToString(), "00");
				this.EndDate   = FormatTime(now.Date, now.TimeOfDay.Hours.ToString(), "30");
			}
			else
			{
				this.StartDate = FormatTime(now.Date, now.TimeOfDay.Hours.ToString(), "30");
				this.EndDate   = now.Date.AddHours(now.TimeOfDay.Hours + 1);
			}
            
			this.User  = userInfo;
			this.From  = Authentication.Instance.LoggedOnUser; 
			this.Attachments = infos;
			SetFollowUpTime();
			modify = false;
		}

		/// <summary>
		/// A zero-length selection, where begin equals end, is widened to a 30-minute slot.
		/// </summary>
		public DiaryEntryWizard(DailyCalendar dailyCalendar, IUserInfo userInfo) : this()
		{
			this.dailyCalendar = dailyCalendar;
			appointment    = new Appointment();
			StartDate  = this.dailyCalendar.SelectedDateBegin;
			if (dailyCalendar.SelectedDateBegin.Ticks == this.dailyCalendar.SelectedDateEnd.Ticks)
			{
				EndDate    = this.dailyCalendar.SelectedDateEnd.AddMinutes(30);				
			}
			else
			{
				EndDate    = this.dailyCalendar.SelectedDateEnd;				
			}

			this.User  = userInfo;
			this.From  = Authentication.Instance.LoggedOnUser; 
			SetFollowUpTime();
			modify = false;
		}

		/// <summary>
		/// Opens an existing entry for editing. Follow-up is ticked only when its state is neither
		/// Complete nor None, and the details are loaded unless it is Complete. The recipient list
		/// is replaced by all recipients returned for the entry.
		/// </summary>
		public DiaryEntryWizard(DiaryEntryInfo appointmentInfo) : this()
		{
			appointment = new Appointment();
			appointment.Tag = appointmentInfo;

			this.StartDate = appointmentInfo.StartDate.ToLocalDt();
			this.EndDate   = appointmentInfo.EndDate.ToLocalDt();
			this.Subject    = appointmentInfo.Subject;
			this.MessageBody    = appointmentInfo.Name;
			this.User  = appointmentInfo.User;
			this.From  = Authentication.Instance.LoggedOnUser; 
			
			this.Attachments = appointmentInfo.Attachments;
			this.followUpCheck.Checked = appointmentInfo.FollowUp != FollowUpType.Complete && appointmentInfo.FollowUp != FollowUpType.None;
			if (appointmentInfo.FollowUp != FollowUpType.Complete)
			{
				this.followUpMiniControl.FollowUpDetails = appointmentInfo;
			}
			if (appointment.Tag != null)
			{
				this.userComboBox.SelectedUsers = new List<IUserInfo>((IUserInfo[])BusinessAdapter.Instance.DiaryEntry.GetAllRecipients(appointment.Tag as DiaryEntryInfo).ToArray(typeof(IUserInfo)));;
			}
			this.modify = true;
		}

		/// <summary>
		/// Start, end and subject come from the appointment. If its Tag is not a DiaryEntryInfo,
		/// the method returns early with `modify` already true, so Finish will report the missing
		/// information.
		/// </summary>
		public DiaryEntryWizard(Appointment appointment, IUserInfo userInfo) : this()
		{
			this.appointment = appointment;

			this.StartDate = appointment.Start;
			this.EndDate = appointment.End;
			this.Subject    = appointment.Text;
			this.User  = userInfo;
			this.From  = Authentication.Instance.LoggedOnUser; 
			this.modify = true;
			DiaryEntryInfo dinfo = appointment.Tag as DiaryEntryInfo;
			if (dinfo == null) return;
			this.Subject    = dinfo.Subject;
			this.MessageBody    = dinfo.Text;
			this.Attachments = dinfo.Attachments;
			this.followUpCheck.Checked = dinfo.FollowUp != FollowUpType.Complete && dinfo.FollowUp != FollowUpType.None;
			if (dinfo.FollowUp != FollowUpType.Complete)
			{
				this.followUpMiniControl.FollowUpDetails = dinfo;
			}
		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiaryEntryWizard));
						
			this.topPanel = new System.Windows.Forms.Panel();
			this.endTime = new CMS.Ui.Util.DiaryEntryTimeComboBox();
			this.startTime = new CMS.Ui.Util.DiaryEntryTimeComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.startLabel = new System.Windows.Forms.Label();
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.attachmentText = new CMS.Ui.Forms.AttachmentTextBox();
			this.attachmentLabel = new System.Windows.Forms.Label();
			this.attachmentButton = new System.Windows.Forms.Button();
			this.subjectText = new System.Windows.Forms.TextBox();
			this.subjectLabel = new System.Windows.Forms.Label();
			this.followUpPanel = new System.Windows.Forms.Panel();
			this.followUpCheck = new System.Windows.Forms.CheckBox();
			this.followUpGroupBox = new System.Windows.Forms.GroupBox();
			this.followUpMiniControl = new CMS.FollowUpMiniControl();
			this.messageGroupBox = new System.Windows.Forms.GroupBox();
			this.messageBodyText = new System.Windows.Forms.TextBox();
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
			this.topPanel.SuspendLayout();
			this.followUpPanel.SuspendLayout();
			this.followUpGroupBox.SuspendLayout();
			this.messageGroupBox.SuspendLayout();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.userComboBox);
			this.topPanel.Controls.Add(this.label2);
			this.topPanel.Controls.Add(this.endTime);
			this.topPanel.Controls.Add(this.startTime);
			this.topPanel.Controls.Add(this.label1);
			this.topPanel.Controls.Add(this.startLabel);
			this.topPanel.Controls.Add(this.endDateTimePicker);
			this.topPanel.Controls.Add(this.startDateTimePicker);
			this.topPanel.Controls.Add(this.attachmentText);
			this.topPanel.Controls.Add(this.attachmentLabel);
			this.topPanel.Controls.Add(this.attachmentButton);
			this.topPanel.Controls.Add(this.subjectText);
			this.topPanel.Controls.Add(this.subjectLabel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(682, 154);
			this.topPanel.TabIndex = 0;
			// 
			// endTime
			// 
			this.endTime.Location = new System.Drawing.Point(232, 121);
			this.endTime.Name = "endTime";
			this.endTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.endTime.Size = new System.Drawing.Size(85, 21);
			this.endTime.TabIndex = 7;
			// 
			// startTime
			// 
			this.startTime.Location = new System.Drawing.Point(232, 89);
			this.startTime.Name = "startTime";
			this.startTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.startTime.Size = new System.Drawing.Size(85, 21);
			this.startTime.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 121);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 20);
			this.label1.TabIndex = 38;
			this.label1.Text = "End time:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// startLabel
			// 
			this.startLabel.Location = new System.Drawing.Point(12, 89);
			this.startLabel.Name = "startLabel";
			this.startLabel.Size = new System.Drawing.Size(66, 20);
			this.startLabel.TabIndex = 37;
			this.startLabel.Text = "Start time:";
			this.startLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// endDateTimePicker
			// 
			this.endDateTimePicker.CalendarTitleBackColor = System.Drawing.SystemColors.Control;
			this.endDateTimePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
			this.endDateTimePicker.CustomFormat = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern);
			this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.endDateTimePicker.Location = new System.Drawing.Point(84, 121);
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(140, 20);
			this.endDateTimePicker.TabIndex = 6;
			// 
			// startDateTimePicker
			// 
			this.startDateTimePicker.CalendarTitleBackColor = System.Drawing.SystemColors.Control;
			this.startDateTimePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
			this.startDateTimePicker.CustomFormat = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern);
			this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.startDateTimePicker.Location = new System.Drawing.Point(84, 89);
			this.startDateTimePicker.Name = "startDateTimePicker";
			this.startDateTimePicker.Size = new System.Drawing.Size(140, 20);
			this.startDateTimePicker.TabIndex = 4;
			this.startDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
			// 
			// attachmentText
			// 
			this.attachmentText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.attachmentText.Attachments = ((System.Collections.Generic.List<CMS.Business.DataDriven.IDDInfoDescriptor>)(resources.GetObject("attachmentText.Attachments")));
			this.attachmentText.BackColor = System.Drawing.SystemColors.Window;
			this.attachmentText.Location = new System.Drawing.Point(84, 63);
			this.attachmentText.Name = "attachmentText";
			this.attachmentText.ReadOnly = true;
			this.attachmentText.Size = new System.Drawing.Size(555, 20);
			this.attachmentText.TabIndex = 2;
			this.attachmentText.TabStop = false;
			// 
			// attachmentLabel
			// 
			this.attachmentLabel.Location = new System.Drawing.Point(12, 63);
			this.attachmentLabel.Name = "attachmentLabel";
			this.attachmentLabel.Size = new System.Drawing.Size(72, 21);
			this.attachmentLabel.TabIndex = 32;
			this.attachmentLabel.Text = "Attachments:";
			this.attachmentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// attachmentButton
			// 
			this.attachmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.attachmentButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.attachmentButton.Location = new System.Drawing.Point(645, 63);
			this.attachmentButton.Name = "attachmentButton";
			this.attachmentButton.Size = new System.Drawing.Size(30, 20);
			this.attachmentButton.TabIndex = 3;
			this.attachmentButton.Text = "...";
			this.attachmentButton.Click += new System.EventHandler(this.attachButton_Click);
			// 
			// subjectText
			// 
			this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.subjectText.Location = new System.Drawing.Point(84, 35);
			this.subjectText.MaxLength = 80;
			this.subjectText.Name = "subjectText";
			this.subjectText.Size = new System.Drawing.Size(591, 20);
			this.subjectText.TabIndex = 1;
			// 
			// subjectLabel
			// 
			this.subjectLabel.Location = new System.Drawing.Point(12, 37);
			this.subjectLabel.Name = "subjectLabel";
			this.subjectLabel.Size = new System.Drawing.Size(66, 20);
			this.subjectLabel.TabIndex = 31;
			this.subjectLabel.Text = "Subject:";
			this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// followUpPanel
			// 
			this.followUpPanel.Controls.Add(this.followUpCheck);
			this.followUpPanel.Controls.Add(this.followUpGroupBox);
			this.followUpPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.followUpPanel.Location = new System.Drawing.Point(0, 154);
			this.followUpPanel.Name = "followUpPanel";
			this.followUpPanel.Size = new System.Drawing.Size(682, 54);
			this.followUpPanel.TabIndex = 26;
			// 
			// followUpCheck
			// 
			this.followUpCheck.AutoSize = true;
			this.followUpCheck.ForeColor = System.Drawing.SystemColors.Highlight;
			this.followUpCheck.Location = new System.Drawing.Point(6, 0);
			this.followUpCheck.Name = "followUpCheck";
			this.followUpCheck.Size = new System.Drawing.Size(73, 17);
			this.followUpCheck.TabIndex = 0;
			this.followUpCheck.Text = "Follow Up";
			this.followUpCheck.UseVisualStyleBackColor = true;
			this.followUpCheck.CheckedChanged += new System.EventHandler(this.OnFollowUpCheckChanged);
			// 
			// followUpGroupBox
			// 
			this.followUpGroupBox.Controls.Add(this.followUpMiniControl);
			this.followUpGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.followUpGroupBox.Enabled = false;
			this.followUpGroupBox.Location = new System.Drawing.Point(0, 0);
			this.followUpGroupBox.Name = "followUpGroupBox";
			this.followUpGroupBox.Size = new System.Drawing.Size(682, 54);
			this.followUpGroupBox.TabIndex = 0;
			this.followUpGroupBox.TabStop = false;
			// 
			// followUpMiniControl
			// 
			this.followUpMiniControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.followUpMiniControl.DueDate = new System.DateTime(2007, 8, 9, 16, 7, 10, 390);
			this.followUpMiniControl.Location = new System.Drawing.Point(3, 16);
			this.followUpMiniControl.Name = "followUpMiniControl";
			this.followUpMiniControl.Reminder = -1;
			this.followUpMiniControl.Size = new System.Drawing.Size(676, 35);
			this.followUpMiniControl.TabIndex = 0;
			this.followUpMiniControl.User = null;
			// 
			// messageGroupBox
			// 
			this.messageGroupBox.Controls.Add(this.messageBodyText);
			this.messageGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageGroupBox.Location = new System.Drawing.Point(0, 208);
			this.messageGroupBox.Name = "messageGroupBox";
			this.messageGroupBox.Size = new System.Drawing.Size(682, 368);
			this.messageGroupBox.TabIndex = 1;
			this.messageGroupBox.TabStop = false;
			this.messageGroupBox.Text = "Message";
			// 
			// messageBodyText
			// 
			this.messageBodyText.AcceptsReturn = true;
			this.messageBodyText.AcceptsTab = true;
			this.messageBodyText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageBodyText.Location = new System.Drawing.Point(3, 16);
			this.messageBodyText.MaxLength = 2500;
			this.messageBodyText.Multiline = true;
			this.messageBodyText.Name = "messageBodyText";
			this.messageBodyText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.messageBodyText.Size = new System.Drawing.Size(676, 349);
			this.messageBodyText.TabIndex = 0;
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.okBtn);
			this.fixBottomPanel.Controls.Add(this.cancelBtn);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 576);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(682, 48);
			this.fixBottomPanel.TabIndex = 2;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(517, 6);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "&Finish";
			this.okBtn.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(598, 6);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 20);
			this.label2.TabIndex = 39;
			this.label2.Text = "Recipients:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// userComboBox
			// 
			this.userComboBox.Location = new System.Drawing.Point(84, 9);
			this.userComboBox.MultiSelect = false;
			this.userComboBox.Name = "userComboBox";
			this.userComboBox.ReadOnly = false;
			this.userComboBox.SelectedUser = null;
			this.userComboBox.SelectedUsers = new List<CMS.Business.User.IUserInfo>();
			this.userComboBox.Size = new System.Drawing.Size(585, 20);
			this.userComboBox.TabIndex = 0;
			// 
			// DiaryEntryWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(682, 624);
			this.Controls.Add(this.messageGroupBox);
			this.Controls.Add(this.fixBottomPanel);
			this.Controls.Add(this.followUpPanel);
			this.Controls.Add(this.topPanel);
			this.Icon = Ui.Forms.Properties.Resources.App;
			this.Name = "DiaryEntryWizard";
			this.Text = "DiaryEntryWizard";
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.followUpPanel.ResumeLayout(false);
			this.followUpPanel.PerformLayout();
			this.followUpGroupBox.ResumeLayout(false);
			this.messageGroupBox.ResumeLayout(false);
			this.messageGroupBox.PerformLayout();
			this.fixBottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs after the designer code, so its recipient multi-select, subject and message length
		/// limits (100/1000) and tab order take precedence. The follow-up default comes from the
		/// "cms.followup.default.on" setting, false when absent.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.startTime.TimeValidated += new Action(OnStartTimeValidated);
			this.followUpCheck.Checked = CMSConfigurationSettings.GetConfigBoolean("cms.followup.default.on", false);
			userComboBox.MultiSelect = true;
			startTime.InitializeData();
			endTime.InitializeData();
			userComboBox.InitializeData(true);
			followUpMiniControl.InitializeData();
			this.Text = DomainManager.Instance.Domain + " - New Diary Entry";
			subjectText.MaxLength    = 100;
			messageBodyText.MaxLength = 1000;

			subjectText.Focus();

			userComboBox.TabStop      = true;
			userComboBox.TabIndex     = 0; 
			subjectText.TabIndex      = 1; 
			attachmentText.TabStop    = true; 
			attachmentText.TabIndex   = 2;
			attachmentButton.TabIndex = 3; 
			startDateTimePicker.TabIndex = 4; 
			startTime.TabIndex           = 5; 
			endDateTimePicker.TabIndex   = 6; 
			endTime.TabIndex             = 7;  
			followUpCheck.TabIndex       = 8; 
			messageBodyText.TabIndex     = 9; 
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		/// <summary>
		/// Compares only the picker values. When the start date moves past the end date, the end
		/// date is pulled forward to match, and the follow-up due date follows the new start.
		/// </summary>
		private void startDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (startDateTimePicker.Value.Ticks > endDateTimePicker.Value.Ticks)
			{
				endDateTimePicker.Value = startDateTimePicker.Value;
			}
			
			SetFollowUpTime();
		}

		/// <summary>
		/// The first validation only records a baseline. Later ones move the end time by the same
		/// amount, e.g. baseline 09:00 and end 10:30 give a 1:30 span, so a new start of 11:00 sets
		/// the end to 12:30. Only the end time text changes, not the end date picker.
		/// </summary>
		private void OnStartTimeValidated()
		{
			if (this.startTime.Text == null || this.endTime.Text == null) return;
			if (String.IsNullOrEmpty(_initialStartTimeValue))
			{
				_initialStartTimeValue = this.startTime.Text;
			}
			else
			{
				// ok so the user wants to update the start time and update the end time accordingly. We palnt perform the following calcs just to ensure that the durayion of the appointment
				//stays the same, do the following:
				//	Get the initial duration between starttime and endtime.
				//  add the duration to the new start time
				//	set the endtime equal to the result. 

				long duration = GetInterval(_initialStartTimeValue, this.endTime.Text);
				
				endTime.Text = DateTime.Parse(this.startTime.Text, DateTimeUtil.DATE_FORMAT).AddTicks(duration).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.FullTime));
				
				_initialStartTimeValue = this.startTime.Text;
				SetFollowUpTime();
			}
		}
		
		/// <summary>
		/// Resets the follow-up due date to the current start and the reminder to the
		/// "cms.followup.reminder.interval" setting (default 15). This overwrites any due date
		/// chosen by hand whenever the start changes.
		/// </summary>
		public void SetFollowUpTime()
		{
			followUpMiniControl.DueDate = StartDate;
			followUpMiniControl.Reminder = CMSConfigurationSettings.GetConfigInt("cms.followup.reminder.interval", 15);
		}


		/// <summary>
		/// Returns end minus start in ticks, parsed with DATE_FORMAT; the result is negative when
		/// the end text is earlier.
		/// </summary>
		private long GetInterval(string startTime, string endTime)
		{
			return DateTime.Parse(endTime, DateTimeUtil.DATE_FORMAT).Ticks - DateTime.Parse(startTime, DateTimeUtil.DATE_FORMAT).Ticks;
		}

		/// <summary>
		/// Checks, in order: a non-empty subject, an end strictly after the start, and at least one
		/// recipient. The first failure shows a message and keeps the dialog open.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (Subject == string.Empty)
			{
				MessageBox.Show("A subject must be supplied before you can continue, please rectify this before attempting to proceed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (EndDate.Ticks <= StartDate.Ticks)
			{
				MessageBox.Show("The duration for this Diary Entry has an end date before the start date, please rectify this before attempting to proceed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				endDateTimePicker.Focus();
				return;
			}
			// User and dates valid
			if (userComboBox.SelectedUsers.Count == 0)
			{
				MessageBox.Show("At least one attendee must be selected before you can continue, please rectify this before attempting to proceed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (!modify)
			{
				PerformCreate();
			}
			else
			{
				PerformUpdate();
			}
			// PerformCreate and PerformUpdate set Cancel and close the form on failure; this check
			// keeps that result from being overwritten with OK.
			if (DialogResult == DialogResult.Cancel) return;
			DialogResult = DialogResult.OK;

			Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Create receives the list by ref, and each entry left in the list afterwards is broadcast
		/// as a CREATE notification. An exception is logged, reported, and the dialog closes with
		/// Cancel.
		/// </summary>
		private void PerformCreate()
		{
			// finally we have enough data to create the Diary Entry
			Cursor.Current = Cursors.WaitCursor;	
			ArrayList appointments = this.Appointments;
			try
			{
				BusinessAdapter.Instance.DiaryEntry.Create(ref appointments, Authentication.Instance.LoggedOnUser);

				foreach (DiaryEntryInfo appointment in appointments)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARY, NotificationType.CREATE, appointment));
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e); 
				MessageBox.Show("The Diary Entry was not created properly. Contact support if the problem persists.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Saves changes to an entry whose ID belongs to a link group. It then notifies views about
		/// every member of the group before and after the save.
		/// </summary>
		private void PerformUpdate()
		{
			List<int> oldIDs = new List<int>();

			DiaryEntryInfo appointmentInfo =  appointment.Tag as DiaryEntryInfo;
			if (appointmentInfo == null)
			{
				MessageBox.Show("The information associated with this Diary Entry is missing and as such the Update cannot be performed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}


			//lets get all of the diary ids associated with this diary entry.
			int link = BusinessAdapter.Instance.DiaryEntry.GetDiaryEntryLinkID(appointmentInfo.ID);
			// Read before the update so that members dropped from the group can be found
			// afterwards; an unlinked entry counts as a group of one.
			List<int> oldDiaryIDs =  BusinessAdapter.Instance.DiaryEntry.GetAppointmentIDs(link);
			if (oldDiaryIDs.Count == 0) oldDiaryIDs.Add(appointmentInfo.ID);

			appointmentInfo.Recipients = new List<IUserInfo>();
			foreach(IUserInfo info in userComboBox.SelectedUsers)
			{
				appointmentInfo.Recipients.Add(info);
			}
			appointmentInfo.StartDate = this.StartDate.AsLocalDt();
			appointmentInfo.EndDate = this.EndDate.AsLocalDt();
			appointmentInfo.Subject    = Subject;
			appointmentInfo.Text = MessageBody;
			appointmentInfo.Type = Type;
			if (followUpCheck.Checked)
			{
				appointmentInfo.CopyFollowUp(followUpMiniControl.FollowUpDetails);
			}
			else
			{
				appointmentInfo.ClearFollowUp();
			}
			ArrayList appointments = this.Appointments;
			appointmentInfo.Attachments = attachmentText.Attachments; 
			try
			{
				// Update receives the edited info by ref; a failure is logged, reported and closes
				// the dialog with Cancel.
				BusinessAdapter.Instance.DiaryEntry.Update(ref appointmentInfo, Authentication.Instance.LoggedOnUser); 
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e); 
				MessageBox.Show("The Diary Entry was not Updated properly. Contact support if the problem persists.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}



			//lets get all of the diary ids associated with this diary entry after the update
			List<int> newDiaryIDs =  BusinessAdapter.Instance.DiaryEntry.GetAppointmentIDs(link);
			if (newDiaryIDs.Count == 0) newDiaryIDs.Add(appointmentInfo.ID);

			//unfortunetly diary entry does not support one to many created events. As such we need to simulate it here by
			//capturing update and non updates which were previously part of the group

			foreach (int id in newDiaryIDs)
			{
				if (!oldDiaryIDs.Contains(id))
				{
					oldDiaryIDs.Add(id); 
				}
			}

			// know we should only update the entries which were part of the previous Diary Entry

			int[] ids = oldDiaryIDs.ToArray();

			Hashtable diaryEntries = BusinessAdapter.Instance.DiaryEntry.GetDiaryEntries(ids);

			// A union larger than the new set means some old members left the group. Continuing
			// the example, 6 and 7 each get a DELETE carrying only the ID, and are recorded in
			// oldIDs.
			if (newDiaryIDs.Count < oldDiaryIDs.Count)
			{
				//looks like some of the group have been deleted, which means that an update for the
				//'deleted' slot should be fired to refresh the listviews.
				foreach (int id in oldDiaryIDs)
				{
					if (!newDiaryIDs.Contains(id))
					{
						DiaryEntryInfo updatedAppointment = new DiaryEntryInfo();
						updatedAppointment.ID = id;
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARY, NotificationType.DELETE, updatedAppointment));
						oldIDs.Add(id);
					}
				}
			}
			

			// When no entries load, a single UPDATE for the edited entry is sent, unless it was
			// just reported deleted. Otherwise each non-null loaded entry gets an UPDATE.
			if (diaryEntries.Values.Count == 0)
			{
				if (!oldIDs.Contains(appointmentInfo.ID))
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARY, NotificationType.UPDATE, appointmentInfo));
				}
			}
			else
			{
				foreach (DiaryEntryInfo info in diaryEntries.Values)
				{
					if (info == null) continue;
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARY, NotificationType.UPDATE, info));
				}
			}
		}

		/// <summary>
		/// Any result other than Cancel replaces the attachments through the Attachments setter,
		/// which also rebuilds the display text.
		/// </summary>
		private void attachButton_Click(object sender, EventArgs e)
		{
			DiaryEntryAttachmentDialog dlg = new DiaryEntryAttachmentDialog();
			dlg.StartPosition = FormStartPosition.CenterParent;

			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.Cancel) return;
			
			this.Attachments = dlg.Attachments;
		}
		
		/// <summary>
		/// The follow-up controls are editable only while the box is ticked. The designer starts
		/// them disabled, and a config default of true enables them through this handler.
		/// </summary>
		void OnFollowUpCheckChanged(object sender, EventArgs e)
		{
			this.followUpGroupBox.Enabled = this.followUpCheck.Checked;
		}



	}
}
