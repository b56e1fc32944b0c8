/*
 * Runs a dialog for creating, modifying or viewing reminder tasks. The constructor builds the
 * controls, wires change tracking and caches priority styles. A caller may then fill the form
 * through the Reminder, Attachments, ToUsers or TaskSubject setters. On Save, OnAcceptClicked
 * checks for a recipient and a subject. It then sends an existing reminder (one with a valid ID)
 * to OnUpdate and anything else to OnCreate, which saves one ReminderInfo per recipient and
 * attachment. The follow-up controls exist only when the "cms.followup.task.display" setting is
 * true, so every use of them checks that same setting first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven;
using CMS.Ui.Notification;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Requests;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Business.Domain;
using CMS.Ui.Timesheet;
using CMS.Business.Hooks;
using Aspose.Email;
using CMS.Ui.Forms;
using CMS.Ui.Preference;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace CMS.Ui.Reminder.Wizards
{
    /// <summary>
    /// Form Class to interact with a Reminder's Creation, Edition.
    /// </summary>
    public class ReminderWizard : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
    {
        #region Enums

        /// <summary>
        /// Mode chosen by the caller. New allows several recipients and groups, Modify lets the
        /// Reminder getter copy back the single recipient, and in View mode Save closes the form
        /// without saving.
        /// </summary>
        public enum ReminderWizardType
        {
            New,
            Modify,
            View
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Default Contructor
        /// </summary>
        public ReminderWizard(ReminderWizardType dialogType)
        {
            // InitializeComponent must run first because CustomInitializeComponent reads and wires
            // the controls it creates. CustomInitializeComponent is given the type as a parameter
            // because the field is only set on the next line.
            InitializeComponent();
            CustomInitializeComponent(dialogType);
            this.dialogType = dialogType;

            // Only the first model implementing IDataDrivenCaseModel is checked; the loop stops
            // there, and that model alone decides keyDateSupported.
            foreach (var model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (model is IDataDrivenCaseModel)
                {
                    // check whether matter has key date
                    keyDateSupported = ScheduleTaskHook.GetKeyDateAttribute(model) != null;
                    break;
                }
            }

            // Loads the priority styles for the logged-on user once, so OnPriorityUpDownChanged
            // can look up style names locally.
            foreach (TaskPriorityStyleItem item in BusinessAdapter.Instance.Reminder.GetAllTaskPriorityStyles(Authentication.Instance.LoggedOnUser))
            {
                tpsis.Add(item);
            }


        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Stores preferences under the form's Name, the same key OnLoad passes to
            // messageGroupBox.LoadPreferences.
            SavePreferences(this.Name);

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Button attachmentButton;
        private DevExpress.XtraEditors.TextEdit subjectText;
        private System.Windows.Forms.DateTimePicker whenPicker;
        private DevExpress.XtraEditors.ComboBoxEdit statusCombo;
        private Forms.AttachmentTextBox attachmentText;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.Label whenLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label attachmentLabel;
        private System.Windows.Forms.Panel followUpPanel;
        private System.Windows.Forms.CheckBox followUpCheck;
        private System.Windows.Forms.GroupBox followUpGroupBox;
        private FollowUpMiniControl followUpMiniControl;
        private System.Windows.Forms.Panel messagePanel;
        private PreferenceGroupControl messageGroupBox;
        private DevExpress.XtraEditors.MemoEdit messageBodyText;
        private System.Windows.Forms.Label label1;
        private UserComboBox userComboBox;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit keyDateCheck;
        private DevExpress.XtraEditors.SpinEdit priorityUpDown;
        private System.Windows.Forms.Label priorityLabel;
        private DevExpress.XtraEditors.SpinEdit completeUpDown;
        private System.Windows.Forms.Label completedLabel;
        private System.Windows.Forms.Label priorityStyleLabel;
        private DevExpress.XtraEditors.TextEdit priorityStyleText;
        #endregion

        #region Properties
        /// <summary>
        /// Gets/sets the list of users to include as recipients of the Task.
        /// </summary>
        public List<IUserInfo> ToUsers
        {
            set
            {
                // Set-only; the list goes straight to the user combo, and Reminders reads it back
                // through SelectedUsers.
                userComboBox.SelectedUsers = value;
            }
        }
        /// <summary>
        /// Gets/sets the reminder being used to populate the user interface.
        /// </summary>
        public ReminderInfo Reminder
        {
            get
            {
                // Null means no reminder was assigned through the setter; OnUpdate treats a null
                // result as an error and stops.
                if (reminderInfo == null)
                {
                    return null;
                }

                // The getter writes the current control values into the stored reminderInfo
                // instance itself, so reading this property changes that object.
                reminderInfo.Subject = subjectText.Text.Trim();
                reminderInfo.MessageBody = messageBodyText.Text;
                reminderInfo.Status = (ReminderStatus)statusCombo.SelectedItem;
                reminderInfo.When = DateTimeUtil.AsLocalDt(whenPicker.Value);


                // The recipient is copied back only in Modify mode, where the combo is
                // single-select; New mode builds its reminders through Reminders instead.
                if (dialogType == ReminderWizardType.Modify)
                {
                    reminderInfo.ToUser = userComboBox.SelectedUser;
                }
                // SpinEdit values are decimals; Convert.ToInt32 rounds them to the nearest
                // integer, with halves going to the even value.
                reminderInfo.Priority = Convert.ToInt32(priorityUpDown.Value);
                reminderInfo.Completed = Convert.ToInt32(completeUpDown.Value);
                reminderInfo.KeyDate = keyDateCheck.Checked;


                var info = attachmentText.Attachments;

                // followUpMiniControl is created only when this setting is true, so the same check
                // guards every access to it.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.followup.task.display", false))
                {
                    reminderInfo.CopyFollowUp(followUpMiniControl.FollowUpDetails);
                }

                // Only the first attachment is stored. If there are none, Info keeps whatever
                // value it had before.
                if (info != null && info.Count > 0)
                {
                    reminderInfo.Info = info[0];
                }
                return reminderInfo;
            }
            set
            {
                reminderInfo = value;

                // The attachment box is filled only when the reminder has linked info, and its Tag
                // keeps the whole reminder.
                if (value.Info != null)
                {
                    attachmentText.Tag = value;
                    attachmentText.Text = value.Info.Name;
                    attachmentText.Attachments = new List<IDDInfoDescriptor>();
                    attachmentText.Attachments.Add(value.Info);
                }

                statusCombo.SelectedItem = value.Status;
                // The status can be edited only when RequestId is -1. A reminder linked to a
                // workflow request keeps its status fixed here, and OnUpdate uses the Handled
                // status together with the request id to complete the request.
                statusCombo.Enabled = reminderInfo.RequestId == -1;
                whenPicker.Value = DateTimeUtil.ToLocalDt(value.When);
                subjectText.Text = value.Subject;
                userComboBox.SelectedUser = value.ToUser;
                messageBodyText.Text = value.MessageBody;
                // The attachment list is rebuilt as exactly one entry, even when Info is null. In
                // that case Reminders still loops once and gives each reminder a null Info.
                attachments = new List<IDDInfoDescriptor>(1);
                attachments.Add(value.Info);
                priorityUpDown.Value = value.Priority;
                completeUpDown.Value = value.Completed;
                keyDateCheck.Checked = value.KeyDate;
                if (CMSConfigurationSettings.GetConfigBoolean("cms.followup.task.display", false))
                {
                    followUpMiniControl.FollowUpDetails = value;
                }
                // Filling the controls above fires their change events, which set the flag.
                // Clearing it here means Cancel asks for confirmation only after the user edits
                // something.
                changed = false;

            }
        }

        public string TaskSubject
        {
            get { return subjectText.Text; }
            set { subjectText.Text = value; }
        }

        /// <summary>
        /// Gets a list of attachments depending on what attachments were selected.
        /// </summary>
        public ArrayList Reminders
        {
            get
            {
                // Builds new ReminderInfo objects from the controls and never touches
                // reminderInfo.
                var users = userComboBox.SelectedUsers;

                var groups = userComboBox.SelectedGroups;

                var list = new ArrayList();
                // A null attachment list becomes a single null entry, so the loop still runs once
                // and creates reminders with no link. For example, 2 selected users plus a group
                // of 3 members, with 2 attachments, gives (2 + 3) × 2 = 10 reminders.
                foreach (var attachment in attachments ?? new List<IDDInfoDescriptor> { null })
                {
                    // A fresh copy of the selected users is made for each attachment, so group
                    // members added in one pass do not pile up in the next. A user chosen directly
                    // and also through a group gets two reminders, because nothing removes
                    // duplicates.
                    var userList = new List<IUserInfo>(users);

                    foreach (var groupInfo in groups)
                    {
                        foreach (var id in groupInfo.UserIds)
                        {
                            // Group members are resolved one id at a time through the session
                            // proxy.
                            userList.Add(UserSessionProxy.Instance.GetUserByID(id));
                        }
                    }
                    foreach (IUserInfo userInfo in userList)
                    {
                        ReminderInfo info = new ReminderInfo();

                        info.Subject = subjectText.Text.Trim();
                        info.ToUser = userInfo;
                        info.FromUser = Authentication.Instance.LoggedOnUser;
                        info.MessageBody = messageBodyText.Text;
                        info.Status = (ReminderStatus)statusCombo.SelectedItem;
                        info.When = DateTimeUtil.AsLocalDt(whenPicker.Value);
                        info.Info = attachment;
                        info.KeyDate = keyDateCheck.Checked;
                        info.Completed = Convert.ToInt32(completeUpDown.Value);
                        info.Priority = Convert.ToInt32(priorityUpDown.Value);

                        if (CMSConfigurationSettings.GetConfigBoolean("cms.followup.task.display", false))
                        {
                            info.CopyFollowUp(followUpMiniControl.FollowUpDetails);
                        }
                        list.Add(info);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Gets/sets all the attachments with is this
        /// request is attached to
        /// </summary>
        public List<IDDInfoDescriptor> Attachments
        {
            set
            {
                this.attachments = value;

                // build strings
                StringBuilder nameStr = new StringBuilder();

                // Items are taken as object and named through IDDInfoDescriptor or IInfo. A null
                // item, or one of neither type, adds an empty name. Names are joined with "; ",
                // for example "A; B".
                foreach (object val in value)
                {
                    string name = string.Empty;

                    if (val is IDDInfoDescriptor)
                    {
                        name = (val as IDDInfoDescriptor).Name;
                    }
                    else if (val is IInfo)
                    {
                        name = (val as IInfo).Name;
                    }

                    if (nameStr.Length > 0)
                    {
                        nameStr.Append("; ");
                    }

                    nameStr.Append(name);
                }


                attachmentText.Text = nameStr.ToString();
                // The attachment names fill the subject only when it is still empty, so a subject
                // the user typed is kept.
                if (string.IsNullOrEmpty(subjectText.Text))
                {
                    subjectText.Text = nameStr.ToString();
                }

                attachmentText.Attachments = value;
            }
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Read by the Reminder getter (whether to copy the recipient) and by OnAcceptClicked
        /// (whether View mode skips saving).
        /// </summary>
        private ReminderWizardType dialogType = ReminderWizardType.New;
        /// <summary>
        /// Set only by the Reminder setter. Its ID, checked against INVALID_REMINDER_ID, decides
        /// between update and create.
        /// </summary>
        private ReminderInfo reminderInfo = null;
        /// <summary>
        /// Set by the Reminder setter or the Attachments setter. Reminders makes one copy of each
        /// recipient's reminder for each entry in this list.
        /// </summary>
        private List<IDDInfoDescriptor> attachments = null;
        /// <summary>
        /// Set by OnChanged and cleared at the end of the Reminder setter; OnCancelClicked asks for
        /// confirmation only while it is true.
        /// </summary>
        private bool changed = false;
        private bool keyDateSupported = false;
        /// <summary>
        /// Priority styles cached by the constructor and matched by their Order against the
        /// priority spin value.
        /// </summary>
        List<TaskPriorityStyleItem> tpsis = new List<TaskPriorityStyleItem>();
        #endregion

        #region Custom Initialization
        /// <summary>
        /// Initialize UI Components
        /// </summary>
        private void InitializeComponent()
        {
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.userComboBox = new Forms.UserComboBox(false);
            this.label1 = new System.Windows.Forms.Label();
            this.attachmentButton = new System.Windows.Forms.Button();
            this.subjectText = new DevExpress.XtraEditors.TextEdit();
            this.whenPicker = new System.Windows.Forms.DateTimePicker();
            this.statusCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.attachmentText = new global::CMS.Ui.Forms.AttachmentTextBox();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.whenLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.attachmentLabel = new System.Windows.Forms.Label();
            this.messagePanel = new System.Windows.Forms.Panel();
            this.messageGroupBox = new global::CMS.Ui.Preference.PreferenceGroupControl();
            this.messageBodyText = new DevExpress.XtraEditors.MemoEdit();
            this.completedLabel = new System.Windows.Forms.Label();
            this.completeUpDown = new DevExpress.XtraEditors.SpinEdit();
            this.priorityUpDown = new DevExpress.XtraEditors.SpinEdit();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.keyDateCheck = new DevExpress.XtraEditors.CheckEdit();
            this.priorityStyleLabel = new System.Windows.Forms.Label();
            this.priorityStyleText = new DevExpress.XtraEditors.TextEdit();
            this.fixBottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.messageGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 576);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(682, 48);
            this.fixBottomPanel.TabIndex = 2;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(519, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "&Save";
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(600, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.keyDateCheck);
            this.topPanel.Controls.Add(this.priorityUpDown);
            this.topPanel.Controls.Add(this.priorityLabel);
            this.topPanel.Controls.Add(this.completeUpDown);
            this.topPanel.Controls.Add(this.completedLabel);
            this.topPanel.Controls.Add(this.userComboBox);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.attachmentButton);
            this.topPanel.Controls.Add(this.subjectText);
            this.topPanel.Controls.Add(this.whenPicker);
            this.topPanel.Controls.Add(this.statusCombo);
            this.topPanel.Controls.Add(this.attachmentText);
            this.topPanel.Controls.Add(this.subjectLabel);
            this.topPanel.Controls.Add(this.whenLabel);
            this.topPanel.Controls.Add(this.statusLabel);
            this.topPanel.Controls.Add(this.attachmentLabel);
            this.topPanel.Controls.Add(this.priorityStyleLabel);
            this.topPanel.Controls.Add(this.priorityStyleText);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(691, 115);
            this.topPanel.TabIndex = 0;
            // 
            // userComboBox
            // 
            this.userComboBox.MultiSelect = false;
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.ReadOnly = false;
            this.userComboBox.SelectedUser = null;
            this.userComboBox.SelectedUsers = null;
            this.userComboBox.Location = new System.Drawing.Point(85, 13);
            this.userComboBox.Size = new System.Drawing.Size(585, 21);
            this.userComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userComboBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Recipients:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // attachmentButton
            // 
            this.attachmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentButton.Location = new System.Drawing.Point(640, 66);
            this.attachmentButton.Name = "attachmentButton";
            this.attachmentButton.Size = new System.Drawing.Size(30, 20);
            this.attachmentButton.TabIndex = 3;
            this.attachmentButton.Text = "...";
            this.attachmentButton.UseVisualStyleBackColor = true;
            this.attachmentButton.Click += new System.EventHandler(this.OnAttachmentClick);
            // 
            // subjectText
            // 
            this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectText.Location = new System.Drawing.Point(85, 40);
            this.subjectText.Properties.MaxLength = 500;
            this.subjectText.Name = "subjectText";
            this.subjectText.Size = new System.Drawing.Size(585, 20);
            this.subjectText.TabIndex = 1;
            this.subjectText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.subjectText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.subjectText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // whenPicker
            // 
            this.whenPicker.CustomFormat = "d/MM/yyyy HH:mm";
            this.whenPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.whenPicker.Location = new System.Drawing.Point(238, 93);
            this.whenPicker.Name = "whenPicker";
            this.whenPicker.Size = new System.Drawing.Size(126, 20);
            this.whenPicker.TabIndex = 5;
            this.whenPicker.Tag = "";
            // 
            // statusCombo
            // 
            this.statusCombo.Location = new System.Drawing.Point(85, 93);
            this.statusCombo.Name = "statusCombo";
            this.statusCombo.Size = new System.Drawing.Size(96, 21);
            this.statusCombo.TabIndex = 4;
            this.statusCombo.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.statusCombo.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.statusCombo.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // attachmentText
            // 
            this.attachmentText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentText.Attachments = null;
            this.attachmentText.BackColor = System.Drawing.SystemColors.Window;
            this.attachmentText.Location = new System.Drawing.Point(85, 66);
            this.attachmentText.Name = "attachmentText";
            this.attachmentText.ReadOnly = true;
            this.attachmentText.Size = new System.Drawing.Size(555, 20);
            this.attachmentText.TabIndex = 2;
            // 
            // subjectLabel
            // 
            this.subjectLabel.Location = new System.Drawing.Point(12, 42);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(66, 21);
            this.subjectLabel.TabIndex = 2;
            this.subjectLabel.Text = "Subject:";
            this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // whenLabel
            // 
            this.whenLabel.Location = new System.Drawing.Point(187, 93);
            this.whenLabel.Name = "whenLabel";
            this.whenLabel.Size = new System.Drawing.Size(45, 21);
            this.whenLabel.TabIndex = 2;
            this.whenLabel.Text = "When:";
            this.whenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 93);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(66, 21);
            this.statusLabel.TabIndex = 6;
            this.statusLabel.Text = "Status:";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // attachmentLabel
            // 
            this.attachmentLabel.Location = new System.Drawing.Point(12, 67);
            this.attachmentLabel.Name = "attachmentLabel";
            this.attachmentLabel.Size = new System.Drawing.Size(66, 21);
            this.attachmentLabel.TabIndex = 4;
            this.attachmentLabel.Text = "Linked To:";
            this.attachmentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // followUpPanel
            // 
            if (CMSConfigurationSettings.GetConfigBoolean("cms.followup.task.display", false))
            {
                this.followUpPanel = new System.Windows.Forms.Panel();
                this.followUpCheck = new System.Windows.Forms.CheckBox();
                this.followUpGroupBox = new System.Windows.Forms.GroupBox();
                this.followUpMiniControl = new global::CMS.FollowUpMiniControl();
                this.followUpPanel.Controls.Add(this.followUpCheck);
                this.followUpPanel.Controls.Add(this.followUpGroupBox);
                this.followUpPanel.Dock = System.Windows.Forms.DockStyle.Top;
                this.followUpPanel.Location = new System.Drawing.Point(0, 124);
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
                this.followUpCheck.TabIndex = 1;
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
                this.followUpGroupBox.TabIndex = 25;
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
            }
            // 
            // messagePanel
            // 
            this.messagePanel.Controls.Add(this.messageGroupBox);
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messagePanel.Padding = new System.Windows.Forms.Padding(6);
            this.messagePanel.TabIndex = 1;
            // 
            // messageGroupBox
            // 
            this.messageGroupBox.Controls.Add(this.messageBodyText);
            this.messageGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroupBox.Name = "messageGroupBox";
            this.messageGroupBox.TabIndex = 1;
            this.messageGroupBox.TabStop = false;
            this.messageGroupBox.Text = "Message";
            // 
            // messageBodyText
            // 
            this.messageBodyText.Properties.AcceptsReturn = true;
            this.messageBodyText.Properties.AcceptsTab = true;
            this.messageBodyText.Dock = DockStyle.Fill;
            this.messageBodyText.Location = new Point(3, 16);
            this.messageBodyText.Properties.MaxLength = 2500;
            this.messageBodyText.Name = "messageBodyText";
            this.messageBodyText.Size = new Size(676, 433);
            this.messageBodyText.TabIndex = 0;
            this.messageBodyText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.messageBodyText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.messageBodyText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // completedLabel
            // 
            this.completedLabel.Location = new System.Drawing.Point(446, 93);
            this.completedLabel.Name = "completedLabel";
            this.completedLabel.Size = new System.Drawing.Size(71, 21);
            this.completedLabel.TabIndex = 9;
            this.completedLabel.Text = "% Complete:";
            this.completedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // completeUpDown
            // 
            this.completeUpDown.Properties.Increment = new Decimal(new int[] { 25, 0, 0, 0 });
            this.completeUpDown.Location = new System.Drawing.Point(523, 93);
            this.completeUpDown.Name = "completeUpDown";
            this.completeUpDown.Size = new System.Drawing.Size(44, 20);
            this.completeUpDown.TabIndex = 7;
            this.completeUpDown.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.completeUpDown.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.completeUpDown.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // priorityUpDown
            // 
            this.priorityUpDown.Location = new System.Drawing.Point(626, 93);
            this.priorityUpDown.Name = "priorityUpDown";
            this.priorityUpDown.Size = new System.Drawing.Size(44, 20);
            this.priorityUpDown.TabIndex = 8;
            this.priorityUpDown.Properties.Increment = 1;
            this.priorityUpDown.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.priorityUpDown.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.priorityUpDown.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // 
            // priorityLabel
            // 
            this.priorityLabel.Location = new System.Drawing.Point(575, 93);
            this.priorityLabel.Name = "priorityLabel";
            this.priorityLabel.Size = new System.Drawing.Size(45, 21);
            this.priorityLabel.TabIndex = 11;
            this.priorityLabel.Text = "Priority:";
            this.priorityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // keyDateCheck
            // 
            this.keyDateCheck.AutoSize = true;
            this.keyDateCheck.Location = new System.Drawing.Point(370, 93);
            this.keyDateCheck.Name = "keyDateCheck";
            this.keyDateCheck.Size = new System.Drawing.Size(70, 17);
            this.keyDateCheck.TabIndex = 6;
            this.keyDateCheck.Text = "Key Date:";
            this.keyDateCheck.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.keyDateCheck.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.keyDateCheck.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // priorityStyleLabel
            // 
            this.priorityStyleLabel.Location = new System.Drawing.Point(685, 93);
            this.priorityStyleLabel.Name = "priorityStyleLabel";
            this.priorityStyleLabel.Size = new System.Drawing.Size(75, 21);
            this.priorityStyleLabel.TabIndex = 12;
            this.priorityStyleLabel.Text = "Priority Style:";
            this.priorityStyleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // priorityStyleText
            // 
            this.priorityStyleText.Location = new System.Drawing.Point(760, 93);
            this.priorityStyleText.Name = "priorityStyleText";
            this.priorityStyleText.Size = new System.Drawing.Size(96, 21);
            this.priorityStyleText.ReadOnly = true;
            this.priorityStyleText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.priorityStyleText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.priorityStyleText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.priorityStyleText.TabIndex = 13;
            // 
            // ReminderWizard
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(945, 600);
            this.Controls.Add(this.messagePanel);
            if (CMSConfigurationSettings.GetConfigBoolean("cms.followup.task.display", false))
            {
                this.Controls.Add(this.followUpPanel);
                this.followUpPanel.ResumeLayout(false);
                this.followUpPanel.PerformLayout();
                this.followUpGroupBox.ResumeLayout(false);
            }
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.fixBottomPanel);

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = Forms.Properties.Resources.App;
            this.Name = "ReminderWizard";
            this.Text = "CMS - New Reminder";
            this.fixBottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.messageGroupBox.ResumeLayout(false);
            this.messageGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Initialize custom components.
        /// </summary>
        private void CustomInitializeComponent(ReminderWizardType type)
        {
            userComboBox.DisplayGroups = type == ReminderWizardType.New;
            userComboBox.MultiSelect = type == ReminderWizardType.New;
            userComboBox.InitializeData(true);

            foreach (object val in Enum.GetValues(typeof(ReminderStatus)))
            {
                statusCombo.Properties.Items.Add(val);
            }

            // behaviors
            userComboBox.UserChanged += new UserChangedHandler(OnChanged);
            userComboBox.GroupChanged += new GroupChangedHandler(OnChanged);
            statusCombo.SelectedIndexChanged += new EventHandler(OnChanged);
            whenPicker.ValueChanged += new EventHandler(OnChanged);
            subjectText.TextChanged += new EventHandler(OnChanged);
            messageBodyText.TextChanged += new EventHandler(OnChanged);
            attachmentText.TextChanged += new EventHandler(OnChanged);
            priorityUpDown.EditValueChanged += new EventHandler(OnPriorityUpDownChanged);
            // keydate ///always disable
            keyDateCheck.Enabled = false;

            // displays
            statusCombo.SelectedItem = ReminderStatus.Unhandled;
            whenPicker.Value = DateTime.Now;
            subjectText.Focus();

            this.Text = string.Format("{0} - {1} Task", DomainManager.Instance.Domain, type == ReminderWizardType.Modify ? "Modify" : "New");
            attachmentText.AttachmentOpenAction = TaskAttachmentOpenHelper.OpenAttachment;

        }

        #endregion

        #region Events
        /// <summary>
        /// Runs base.OnLoad first, then restores the message group's saved preferences under the
        /// form's Name, the same key Dispose saves to.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.messageGroupBox.LoadPreferences(this.Name);
        }

        /// <summary>
        /// Shared handler for every edit event wired in CustomInitializeComponent.
        /// </summary>
        private void OnChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        private void OnUserChanged(object sender, UserEventArgs e)
        {
            this.OnChanged(sender, EventArgs.Empty);
        }

        private void OnPriorityUpDownChanged(object sender, EventArgs e)
        {
            // Finds the style whose Order equals the spin value, cast from decimal to int. For
            // example, with styles of Order 1, 2 and 3, a priority of 2 shows the name of the
            // Order 2 style. A value with no matching style clears the text.
            TaskPriorityStyleItem item = tpsis.FirstOrDefault<TaskPriorityStyleItem>(a => a.Order == (int)priorityUpDown.Value);
            if (item == null)
                priorityStyleText.Text = string.Empty;
            else
                priorityStyleText.Text = item.Name;
        }

        /// <summary>
        /// Process UI into business objects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // In View mode Save only closes the form with a Cancel result and saves nothing.
            if (dialogType == ReminderWizardType.View)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            // Selected groups count as recipients only when DisplayGroups is on, which
            // CustomInitializeComponent sets only in New mode.
            bool checkUser = userComboBox.SelectedUsers.Count > 0 || (userComboBox.DisplayGroups && userComboBox.SelectedGroups.Count > 0);

            if (!checkUser)
            {
                MessageBox.Show("Please select a recipient before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                userComboBox.Focus();
            }
            else if (subjectText.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter a subject for this Task before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                subjectText.Focus();
            }
            else
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // The choice between update and create depends on the stored reminder's ID,
                    // not on dialogType.
                    if (reminderInfo != null && reminderInfo.ID != ReminderInfo.INVALID_REMINDER_ID)
                    {
                        OnUpdate();

                    }
                    else
                    {
                        OnCreate();
                    }

                    // OnCreate and OnUpdate catch their own exceptions, so this catch only logs
                    // what is thrown outside them.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch (Exception ex)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Close the wizard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Asks for confirmation only when Save is enabled and something has been edited.
            // Answering No sets DialogResult to None, which stops the cancel button's preset
            // Cancel result from closing the form.
            if (acceptButton.Enabled && changed)
            {
                if (MessageBox.Show("Are you sure you want to cancel changes to this task?", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create a new Task.
        /// </summary>
        private void OnCreate()
        {
            // create the tasks to be added
            ArrayList list = this.Reminders;



            try
            {

                // The list is passed by ref, and the list left after the call is what gets
                // announced: one CREATE notification per reminder.
                BusinessAdapter.Instance.Reminder.CreateReminder(ref list, Authentication.Instance.LoggedOnUser);
                foreach (ReminderInfo info in list)
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, info));
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                MessageBox.Show("The Task was not created correctly", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Update the existing Task.
        /// </summary>
        private void OnUpdate()
        {
            // Reading Reminder copies the current control values into reminderInfo before the
            // update.
            ReminderInfo info = this.Reminder;

            if (info == null)
            {
                MessageBox.Show("A problem occurred while attempting to gather information for this Task.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                BusinessAdapter.Instance.Reminder.UpdateReminder(info, Authentication.Instance.LoggedOnUser);
                // reminderInfo is the same object as info here, so the notification carries the
                // values just saved.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, reminderInfo));

                // complete the reply request for Workflows
                if (info.Status == ReminderStatus.Handled && info.RequestId != -1)
                {
                    // Workflow completion runs only for a Handled reminder linked to a request. If
                    // the workflow session is unavailable it returns quietly, and the reminder
                    // update above still stands.
                    if (!SessionResolver.PingSession("WorkflowFeatureSession"))
                    {
                        return;
                    }

                    try
                    {
                        // A failed ping is ignored and the request lookup goes ahead.
                        BusinessAdapter.Instance.Workflow.Ping();
                    }
                    catch (Exception)
                    {
                    }

                    var request = BusinessAdapter.Instance.Workflow.GetRequest(info.RequestId);

                    if (request == null)
                    {
                        return;
                    }

                    var instance = BusinessAdapter.Instance.Workflow.GetInstance(request.WorkflowInstanceId);

                    if (instance == null)
                    {
                        return;
                    }

                    // The user assigned to the request goes straight on. Anyone else may continue
                    // only as the workflow instance owner, and only after confirming.
                    if (request.User.ID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        // this user is to handle the request or this is the workflow owner, verify if this user is allowed to perform the request
                        if (instance.InstanceOwner.ID != Authentication.Instance.LoggedOnUser.ID)
                        {
                            MessageBox.Show(string.Format("You do not have permission to handle this request for Workflow '{0}' at this time.", instance.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        if (instance.InstanceOwner.ID == Authentication.Instance.LoggedOnUser.ID)
                        {
                            if (MessageBox.Show(string.Format("As the workflow owner, are you sure you want to handle this request for Workflow '{0}' currently assigned to {1} at this time?", instance.Name, request.User.FriendlyName), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }

                    // invoke the option
                    if (!ActivityRequestInvokeManager.Instance.Invoke(ref request))
                    {
                        return;
                    }

                    BusinessAdapter.Instance.Workflow.CompleteRequest(request);
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                MessageBox.Show("The Call Log was not created correctly", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Process attachment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAttachmentClick(object sender, EventArgs e)
        {

            // The dialog's result is not checked; the selection is read after it closes whatever
            // the user pressed.
            TaskAttachmentForm form = new TaskAttachmentForm();
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();

            List<IDDInfoDescriptor> attachments = form.GetAttachmentSelection();

            // More than one selection is rejected. Zero or one replaces Attachments, so an empty
            // selection clears the linked-to text.
            if (attachments.Count > 1)
            {
                MessageBox.Show("Please select one valid item", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                this.Attachments = attachments;
        }

        private void OnFollowUpCheckChanged(object sender, EventArgs e)
        {
            // The group box starts disabled, and this handler enables the follow-up settings only
            // while the box is checked.
            followUpGroupBox.Enabled = followUpCheck.Checked;
        }
        #endregion
    }
}
