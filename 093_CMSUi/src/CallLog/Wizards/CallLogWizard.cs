/*
 * A Windows Forms dialog that creates or edits call logs. The parameterless constructor builds the
 * controls, adds a duration field at runtime and fills the category list from configuration. The
 * other constructors either load an existing CallLogInfo or attach a client or case descriptor. On
 * Save, okBtn_Click checks the input and then follows one of two paths. Creating builds one record
 * per selected recipient through CallLogs; editing writes the form into the stored record through
 * CallLog. Both paths raise a notification. Form and message-group preferences are restored in
 * OnLoad and saved in Dispose.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;


using CMS.Business.CallLog;
using CMS.Business.Client;
using CMS.Business.FollowUp;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.CallLog.Wizards
{
  public class CallLogWizard : CMSPreferenceForm
  {
    Panel fixBottomPanel;
    Button okBtn;
    Button cancelBtn;
    private Panel miscPanel;
    private DevExpress.XtraEditors.TextEdit subjectText;
    private Label statusLabel;
    private CallLogStatusComboBox statusComboBox;
    private Label typeLabel;
    private CallLogTypeComboBox typeComboBox;
    private Label subjectLabel;
    private AttachmentTextBox attachmentText;
    private Label attachmentLabel;
    private Button attachmentButton;
    private GroupBox followUpGroupBox;
    private FollowUpMiniControl followUpMiniControl;
    private PreferenceGroupControl messageGroupBox;
    private DevExpress.XtraEditors.MemoEdit messageBodyText;
    private Label label1;
    private Label label4;
    private System.ComponentModel.IContainer components;
    DevExpress.XtraEditors.CheckEdit followUpCheck;
    UserComboBox userComboBox;
    private Label label2;
    private Label categoryLabel;
    private DevExpress.XtraEditors.ComboBoxEdit categoryComboBox;
    private Panel followUpPanel;
    private Label labelDuration;
    private DevExpress.XtraEditors.TextEdit textDuration;

    /// <summary>
    /// The record that the CallLog getter fills from the form and returns. The parameterless
    /// constructor sets a blank instance, and the CallLogInfo constructor replaces it with the
    /// given record.
    /// </summary>
    private CallLogInfo callLogInfo = null;
    /// <summary>
    /// True only when the CallLogInfo constructor receives a record whose ID is not
    /// INVALID_CALLLOG_ID. It makes okBtn_Click update instead of create, and it stops the CallLog
    /// getter from overwriting When.
    /// </summary>
    private bool modify = false;

    public string Title
    {
      set
      {
        // The domain name is prefixed, so setting "Edit" on domain "X" gives the caption "X -
        // Edit".
        StringBuilder sb = new StringBuilder();
        sb.Append(DomainManager.Instance.Domain);
        sb.Append(" - ");
        sb.Append(value);
        this.Text = sb.ToString();
      }
    }

    /// <summary>
    /// The body of the message to send
    /// </summary>
    public string MessageBody
    {
      get
      {
        return messageBodyText.Text.Trim();
      }
      set
      {
        messageBodyText.Text = value;
      }
    }

    /// <summary>
    /// Call Log category
    /// </summary>
    public string Category
    {
      get
      {
        return categoryComboBox.Text.Trim();
      }
      set
      {
        categoryComboBox.Text = value;
      }
    }

    /// <summary>
    /// The subject of the message
    /// </summary>
    public string Subject
    {
      get
      {
        return subjectText.Text.Trim();
      }
      set
      {
        subjectText.Text = value;
      }
    }

    /// <summary>
    /// The user being sent to. The list of all recipients.
    /// </summary>
    public ArrayList To
    {
      get
      {
        // A new ArrayList is filled from the selection, so changes to the returned list do not
        // reach the combo box.
        return new ArrayList(userComboBox.SelectedUsers);
      }

      set
      {
        // A null value is ignored and the current selection is kept.
        if (value == null)
          return;

        var uInfo = new List<IUserInfo>();
        uInfo.AddRange((IUserInfo[])value.ToArray(typeof(IUserInfo)));
        userComboBox.SelectedUsers = uInfo;
        // The first recipient also becomes the follow-up user.
        if (value.Count >= 1)
          followUpMiniControl.User = value[0] as IUserInfo;
      }
    }

    /// <summary>
    /// Defaults to the user logged on when the form is constructed. From reads and writes this same
    /// field.
    /// </summary>
    public IUserInfo fromInfo = Authentication.Instance.LoggedOnUser;

    /// <summary>
    /// The user the call log is from.
    /// </summary>
    public IUserInfo From
    {
      get
      {
        return fromInfo;
      }
      set
      {
        fromInfo = value;
      }
    }

    /// <summary>
    /// Information descriptor related to this message
    /// </summary>
    public IDDInfoDescriptor InfoDescriptor
    {
      get
      {
        // Only a single attachment counts; no attachment or several attachments give null.
        if (attachmentText.Attachments == null || attachmentText.Attachments.Count != 1)
          return null;
        else
          return attachmentText.Attachments[0];
      }
      set
      {
        if (value == null)
          return;

        attachmentText.Text = value.Name;
        var attachments = new List<IDDInfoDescriptor>();
        attachments.Add(value);
        attachmentText.Attachments = attachments;

        // The subject is filled in only when it is empty, so a typed or loaded subject survives. A
        // client gives "Call " plus its name, a space and its phone string. A case gives the same
        // followed by " re: " and the case name, or just "Call  re: " plus the case name when no
        // client is found. Any other descriptor type assigns an empty subject.
        if (this.Subject == string.Empty)
        {
          //auto fill in
          StringBuilder subjectBuilder = new StringBuilder();
          if (value is IClientInfoDescriptor)
          {
            IClientInfoDescriptor clientInfoDescriptor = value as IClientInfoDescriptor;
            IClientInfo client = BusinessAdapter.Instance.Client.GetClientByID(clientInfoDescriptor.ID);
            subjectBuilder.Append("Call ");
            subjectBuilder.Append(client.Name);
            subjectBuilder.Append(" ");
            subjectBuilder.Append(client.ToPhoneString());
          }
          else if (value is ICaseInfoDescriptor)
          {
            ICaseInfoDescriptor caseInfoDescriptor = value as ICaseInfoDescriptor;
            IClientInfo client = BusinessAdapter.Instance.Client.GetClientByID(caseInfoDescriptor.ClientId);
            subjectBuilder.Append("Call ");
            if (client != null)
            {
              subjectBuilder.Append(client.Name);
              subjectBuilder.Append(" ");
              subjectBuilder.Append(client.ToPhoneString());
            }
            subjectBuilder.Append(" re: ");
            subjectBuilder.Append(caseInfoDescriptor.Name);
          }
          this.Subject = subjectBuilder.ToString();
        }

      }
    }

    /// <summary>
    /// The date of the call log
    /// </summary>
    DateTime when = DateTime.Now;
    public DateTime When
    {
      get
      {
        return when;
      }
      set
      {
        // The follow-up due date is kept equal to the call log date.
        when = followUpMiniControl.DueDate = value;
      }
    }

    public bool Forward
    {
      set
      {
        // Forwarding unchecks the follow-up box, and passing false checks it.
        followUpCheck.Checked = !value;

        if (value)
        {
          // This reads the current subject and callLogInfo.From, so it belongs after CallLog has
          // been set.
          this.Subject = "FW: " + subjectText.Text.Trim();
          okBtn.Text = "&Forward";
          followUpMiniControl.User = callLogInfo.From;
        }
      }
    }

    public CallLogInfo CallLog
    {
      get
      {
        // For a record that already exists, the same instance is updated in place and returned.
        if (callLogInfo == null) return null;

        callLogInfo.Subject = this.Subject;
        // Only the single SelectedUser is stored, not the full multi-selection.
        callLogInfo.To = userComboBox.SelectedUser;
        callLogInfo.From = this.From;
        callLogInfo.MessageBody = this.MessageBody;
        callLogInfo.Category = this.Category;
        callLogInfo.Type = (CallLogType)typeComboBox.SelectedItem;
        callLogInfo.Status = (CallLogStatus)statusComboBox.SelectedItem;
        // EditValue is converted to int. It starts at 0 from CustomInitializeComponent, and
        // the numeric mask is relied on to keep it an integer.
        callLogInfo.DurationMinutes = Convert.ToInt32(textDuration.EditValue);
        if (!modify)
          callLogInfo.When = this.When;

        callLogInfo.InfoDescriptor = this.InfoDescriptor;

        // Leaving the box unchecked clears any follow-up already on the record.
        if (followUpCheck.Checked)
          callLogInfo.CopyFollowUp(followUpMiniControl.FollowUpDetails);
        else
          callLogInfo.ClearFollowUp();

        return callLogInfo;
      }
      set
      {
        callLogInfo = value;

        // Subject is assigned before InfoDescriptor so that the descriptor setter sees the loaded
        // subject. It then auto-fills only when the stored subject is empty.
        Subject = callLogInfo.Subject;
        userComboBox.SelectedUser = callLogInfo.To;
        MessageBody = callLogInfo.MessageBody;
        Category = callLogInfo.Category;
        typeComboBox.SelectedItem = callLogInfo.Type;
        statusComboBox.SelectedItem = callLogInfo.Status;
        InfoDescriptor = callLogInfo.InfoDescriptor;
        // The box starts checked only for follow-ups that are neither None nor Complete. The
        // details of a Complete follow-up are still loaded into the mini control below.
        followUpCheck.Checked = (callLogInfo.FollowUp != FollowUpType.None && callLogInfo.FollowUp != FollowUpType.Complete);
        textDuration.EditValue = callLogInfo.DurationMinutes;

        if (callLogInfo.FollowUp != FollowUpType.None)
          followUpMiniControl.FollowUpDetails = callLogInfo;
      }
    }

    public ArrayList CallLogs
    {
      get
      {
        // One new CallLogInfo is built per selected user with identical fields, so three
        // recipients yield three records.
        List<IUserInfo> users = userComboBox.SelectedUsers;
        ArrayList callLogs = new ArrayList(users.Count);

        foreach (IUserInfo user in users)
        {
          CallLogInfo cinfo = new CallLogInfo();
          cinfo.Subject = this.Subject;
          cinfo.To = user;
          cinfo.From = this.From;
          cinfo.MessageBody = this.MessageBody;
          cinfo.Type = (CallLogType)typeComboBox.SelectedItem;
          cinfo.Status = (CallLogStatus)statusComboBox.SelectedItem;
          cinfo.When = this.When;
          // The category text is taken untrimmed here, unlike the Category property.
          cinfo.Category = categoryComboBox.Text;
          cinfo.DurationMinutes = Convert.ToInt32(textDuration.EditValue);

          // An attachment is copied only when it has a valid ID.
          if (InfoDescriptor != null && InfoDescriptor.ID != InfoBase.INVALID_ID)
            cinfo.InfoDescriptor = InfoDescriptor;

          if (followUpCheck.Checked)
          {
            cinfo.CopyFollowUp(followUpMiniControl.FollowUpDetails);
            // The follow-up user comes from the mini control, not from the record's recipient.
            cinfo.FollowUpUserID = followUpMiniControl.User.ID;
          }

          callLogs.Add(cinfo);
        }
        return callLogs;
      }
    }

    public CallLogWizard()
    {
      InitializeComponent();
      CustomInitializeComponent();
      InitializeText();

      // Replaces any earlier record with a blank one, which the create path never reads through
      // CallLog.
      callLogInfo = new CallLogInfo();
    }

    public CallLogWizard(CallLogInfo callLogInfo)
      : this()
    {
      // `: this()` has already run, so every control exists before the recipient is locked and the
      // record is loaded.
      modify = !(callLogInfo.ID == CallLogInfo.INVALID_CALLLOG_ID);
      userComboBox.ReadOnly = true;

      this.CallLog = callLogInfo;
    }

    public CallLogWizard(IClientInfoDescriptor clientDes)
      : this()
    {
      InfoDescriptor = clientDes;
    }

    public CallLogWizard(ICaseInfoDescriptor caseDes)
      : this()
    {
      InfoDescriptor = caseDes;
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

      // Preferences are saved on every Dispose call, whatever the value of disposing, and before
      // base.Dispose runs.
      SavePreferences(Name);
      messageGroupBox.SavePreferences(base.Name);
      base.Dispose(disposing);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Message-group preferences are restored only after the base form has loaded.
      messageGroupBox.LoadPreferences(base.Name);
    }

    #region Designer Generated Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallLogWizard));
      this.fixBottomPanel = new System.Windows.Forms.Panel();
      this.okBtn = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.miscPanel = new System.Windows.Forms.Panel();
      this.attachmentText = new CMS.Ui.Forms.AttachmentTextBox();
      this.attachmentLabel = new System.Windows.Forms.Label();
      this.attachmentButton = new System.Windows.Forms.Button();
      this.subjectText = new DevExpress.XtraEditors.TextEdit();
      this.statusLabel = new System.Windows.Forms.Label();
      this.statusComboBox = new CMS.Ui.Util.CallLogStatusComboBox();
      this.typeLabel = new System.Windows.Forms.Label();
      this.typeComboBox = new CMS.Ui.Util.CallLogTypeComboBox();
      this.subjectLabel = new System.Windows.Forms.Label();
      this.followUpPanel = new System.Windows.Forms.Panel();
      this.followUpCheck = new DevExpress.XtraEditors.CheckEdit();
      this.followUpGroupBox = new System.Windows.Forms.GroupBox();
      this.followUpMiniControl = new CMS.FollowUpMiniControl();
      this.messageGroupBox = new CMS.Ui.Preference.PreferenceGroupControl();
      this.messageBodyText = new DevExpress.XtraEditors.MemoEdit();
      this.label1 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
      this.categoryLabel = new System.Windows.Forms.Label();
      this.categoryComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
      this.fixBottomPanel.SuspendLayout();
      this.miscPanel.SuspendLayout();
      this.followUpPanel.SuspendLayout();
      this.followUpGroupBox.SuspendLayout();
      this.messageGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // fixBottomPanel
      // 
      this.fixBottomPanel.Controls.Add(this.okBtn);
      this.fixBottomPanel.Controls.Add(this.cancelBtn);
      this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.fixBottomPanel.Location = new System.Drawing.Point(0, 578);
      this.fixBottomPanel.Name = "fixBottomPanel";
      this.fixBottomPanel.Size = new System.Drawing.Size(684, 48);
      // 
      // okBtn
      // 
      this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.okBtn.Location = new System.Drawing.Point(519, 6);
      this.okBtn.Name = "okBtn";
      this.okBtn.Size = new System.Drawing.Size(75, 21);
      this.okBtn.Text = "&Save";
      this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
      // 
      // cancelBtn
      // 
      this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelBtn.Location = new System.Drawing.Point(600, 6);
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new System.Drawing.Size(75, 21);
      this.cancelBtn.Text = "&Cancel";
      this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
      // 
      // miscPanel
      // 
      this.miscPanel.Controls.Add(this.userComboBox);
      this.miscPanel.Controls.Add(this.categoryComboBox);
      this.miscPanel.Controls.Add(this.categoryLabel);
      this.miscPanel.Controls.Add(this.label2);
      this.miscPanel.Controls.Add(this.attachmentText);
      this.miscPanel.Controls.Add(this.attachmentLabel);
      this.miscPanel.Controls.Add(this.attachmentButton);
      this.miscPanel.Controls.Add(this.subjectText);
      this.miscPanel.Controls.Add(this.statusLabel);
      this.miscPanel.Controls.Add(this.statusComboBox);
      this.miscPanel.Controls.Add(this.typeLabel);
      this.miscPanel.Controls.Add(this.typeComboBox);
      this.miscPanel.Controls.Add(this.subjectLabel);
      this.miscPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.miscPanel.Location = new System.Drawing.Point(0, 0);
      this.miscPanel.Name = "miscPanel";
      this.miscPanel.Size = new System.Drawing.Size(684, 112);
      // 
      // attachmentText
      // 
      this.attachmentText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.attachmentText.Attachments = ((System.Collections.Generic.List<CMS.Business.DataDriven.IDDInfoDescriptor>)(resources.GetObject("attachmentText.Attachments")));
      this.attachmentText.BackColor = System.Drawing.SystemColors.Window;
      this.attachmentText.Location = new System.Drawing.Point(81, 64);
      this.attachmentText.Name = "attachmentText";
      this.attachmentText.ReadOnly = true;
      this.attachmentText.Size = new System.Drawing.Size(277, 20);
      // 
      // attachmentLabel
      // 
      this.attachmentLabel.Location = new System.Drawing.Point(13, 64);
      this.attachmentLabel.Name = "attachmentLabel";
      this.attachmentLabel.Size = new System.Drawing.Size(66, 21);
      this.attachmentLabel.Text = "Attachment:";
      this.attachmentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // attachmentButton
      // 
      this.attachmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.attachmentButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.attachmentButton.Location = new System.Drawing.Point(360, 64);
      this.attachmentButton.Name = "attachmentButton";
      this.attachmentButton.Size = new System.Drawing.Size(30, 20);
      this.attachmentButton.Text = "...";
      this.attachmentButton.Click += new System.EventHandler(this.attachmentButton_Click);
      // 
      // subjectText
      // 
      this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.subjectText.Location = new System.Drawing.Point(81, 38);
      this.subjectText.Properties.MaxLength = 80;
      this.subjectText.Name = "subjectText";
      this.subjectText.Size = new System.Drawing.Size(591, 20);
      this.subjectText.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
      this.subjectText.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.subjectText.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      // 
      // statusLabel
      // 
      this.statusLabel.Location = new System.Drawing.Point(13, 90);
      this.statusLabel.Name = "statusLabel";
      this.statusLabel.Size = new System.Drawing.Size(66, 21);
      this.statusLabel.Text = "Status:";
      this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // statusComboBox
      // 
      this.statusComboBox.Location = new System.Drawing.Point(81, 90);
      this.statusComboBox.Name = "statusComboBox";
      this.statusComboBox.Size = new System.Drawing.Size(120, 21);
      // 
      // typeLabel
      // 
      this.typeLabel.Location = new System.Drawing.Point(207, 90);
      this.typeLabel.Name = "typeLabel";
      this.typeLabel.Size = new System.Drawing.Size(40, 21);
      this.typeLabel.Text = "Type:";
      this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // typeComboBox
      // 
      this.typeComboBox.Location = new System.Drawing.Point(250, 90);
      this.typeComboBox.Name = "typeComboBox";
      this.typeComboBox.Size = new System.Drawing.Size(102, 21);
      // 
      // subjectLabel
      // 
      this.subjectLabel.Location = new System.Drawing.Point(13, 38);
      this.subjectLabel.Name = "subjectLabel";
      this.subjectLabel.Size = new System.Drawing.Size(66, 20);
      this.subjectLabel.Text = "Subject:";
      this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // followUpPanel
      // 
      this.followUpPanel.Controls.Add(this.followUpCheck);
      this.followUpPanel.Controls.Add(this.followUpGroupBox);
      this.followUpPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.followUpPanel.Location = new System.Drawing.Point(0, 127);
      this.followUpPanel.Name = "followUpPanel";
      this.followUpPanel.Size = new System.Drawing.Size(684, 50);
      // 
      // followUpCheck
      // 
      this.followUpCheck.AutoSize = true;
      this.followUpCheck.ForeColor = System.Drawing.SystemColors.Highlight;
      this.followUpCheck.Location = new System.Drawing.Point(6, 0);
      this.followUpCheck.Name = "followUpCheck";
      this.followUpCheck.Size = new System.Drawing.Size(73, 17);
      this.followUpCheck.Text = "Follow Up";
      this.followUpCheck.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
      this.followUpCheck.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.followUpCheck.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      this.followUpCheck.CheckedChanged += new System.EventHandler(this.OnFollowUpCheckChanged);
      // 
      // followUpGroupBox
      // 
      this.followUpGroupBox.Controls.Add(this.followUpMiniControl);
      this.followUpGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
      this.followUpGroupBox.Enabled = false;
      this.followUpGroupBox.Location = new System.Drawing.Point(0, 0);
      this.followUpGroupBox.Name = "followUpGroupBox";
      this.followUpGroupBox.Size = new System.Drawing.Size(684, 54);
      // 
      // followUpMiniControl
      // 
      this.followUpMiniControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.followUpMiniControl.DueDate = new System.DateTime(2007, 8, 9, 16, 7, 10, 390);
      this.followUpMiniControl.Location = new System.Drawing.Point(3, 16);
      this.followUpMiniControl.Name = "followUpMiniControl";
      this.followUpMiniControl.Reminder = -1;
      this.followUpMiniControl.Size = new System.Drawing.Size(678, 35);
      this.followUpMiniControl.User = null;
      // 
      // messageGroupBox
      // 
      this.messageGroupBox.Controls.Add(this.messageBodyText);
      this.messageGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.messageGroupBox.Location = new System.Drawing.Point(0, 181);
      this.messageGroupBox.Name = "messageGroupBox";
      this.messageGroupBox.Size = new System.Drawing.Size(684, 397);
      this.messageGroupBox.Text = "Message";
      // 
      // messageBodyText
      // 
      this.messageBodyText.Properties.AcceptsReturn = true;
      this.messageBodyText.Properties.AcceptsTab = true;
      this.messageBodyText.Dock = System.Windows.Forms.DockStyle.Fill;
      this.messageBodyText.Location = new System.Drawing.Point(3, 16);
      this.messageBodyText.Properties.MaxLength = 2500;
      this.messageBodyText.Name = "messageBodyText";
      this.messageBodyText.Size = new System.Drawing.Size(678, 378);
      this.messageBodyText.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
      this.messageBodyText.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.messageBodyText.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(66, 20);
      this.label1.Text = "Subject:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(12, 61);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(66, 21);
      this.label4.Text = "Status:";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(13, 12);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(66, 20);
      this.label2.Text = "Recipient:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // userComboBox
      // 
      this.userComboBox.Location = new System.Drawing.Point(81, 12);
      this.userComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.userComboBox.MultiSelect = false;
      this.userComboBox.Name = "userComboBox";
      this.userComboBox.SelectedUser = null;
      this.userComboBox.SelectedUsers = null;
      this.userComboBox.Size = new System.Drawing.Size(591, 20);
      // 
      // categoryLabel
      // 
      this.categoryLabel.AutoSize = true;
      this.categoryLabel.Location = new System.Drawing.Point(360, 94);
      this.categoryLabel.Name = "categoryLabel";
      this.categoryLabel.Size = new System.Drawing.Size(52, 13);
      this.categoryLabel.TabIndex = 10;
      this.categoryLabel.Text = "Category:";
      // 
      // categoryComboBox
      // 
      this.categoryComboBox.Location = new System.Drawing.Point(422, 90);
      this.categoryComboBox.Name = "categoryComboBox";
      this.categoryComboBox.Size = new System.Drawing.Size(199, 21);
      this.categoryComboBox.TabIndex = 11;
      this.categoryComboBox.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
      this.categoryComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.categoryComboBox.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      // 
      // CallLogWizard
      // 
      this.AcceptButton = this.okBtn;
      this.CancelButton = this.cancelBtn;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(945, 600);
      this.Controls.Add(this.messageGroupBox);
      this.Controls.Add(this.followUpPanel);
      this.Controls.Add(this.miscPanel);
      this.Controls.Add(this.fixBottomPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = CMS.Ui.Forms.Properties.Resources.App;
      this.Name = "CallLogWizard";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "CMS - New Call Log";
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.fixBottomPanel.ResumeLayout(false);
      this.miscPanel.ResumeLayout(false);
      this.miscPanel.PerformLayout();
      this.followUpPanel.ResumeLayout(false);
      this.followUpPanel.PerformLayout();
      this.followUpGroupBox.ResumeLayout(false);
      this.messageGroupBox.ResumeLayout(false);
      this.messageGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Turns on multi-select for recipients, overriding the designer's false, and initialises the
    /// combo and follow-up data. It then adds the duration label and editor at runtime, to the
    /// right of the attachment button. With the button at X=360 and width 30, the label sits at
    /// X=393 with width 86. The editor then starts at X=480 and gets width 684-12-480=192. The
    /// editor's numeric "n0" mask holds whole numbers, starting at 0. Categories come from a
    /// semicolon-separated configuration string, with each item trimmed; an empty or missing value
    /// adds none.
    /// </summary>
    private void CustomInitializeComponent()
    {
      userComboBox.MultiSelect = true;
      userComboBox.InitializeData(true);
      typeComboBox.InitializeData();
      statusComboBox.InitializeData();
      userComboBox.Enter += new EventHandler(OnUserComboBoxEnter);
      userComboBox.Leave += new EventHandler(OnUserComboBoxLeave);

      followUpMiniControl.InitializeData();

      this.Text = DomainManager.Instance.Domain + " - Create Call Log";
      subjectText.Focus();
      AcceptButton = okBtn;
      CancelButton = cancelBtn;
      okBtn.TabStop = false;
      cancelBtn.TabStop = false;

      labelDuration = new Label();
      labelDuration.Location = new Point(attachmentButton.Location.X + attachmentButton.Width + 3, 64);
      labelDuration.Text = "Duration (Mins):"; labelDuration.Width = 86;
      labelDuration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      labelDuration.TextAlign = ContentAlignment.MiddleLeft;
      miscPanel.Controls.Add(labelDuration);

      textDuration = new DevExpress.XtraEditors.TextEdit();
      textDuration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      textDuration.Properties.DisplayFormat.FormatString = "n0"; textDuration.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      textDuration.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      textDuration.Properties.Mask.EditMask = "n0"; textDuration.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      textDuration.Location = new Point(labelDuration.Location.X + labelDuration.Width + 1, labelDuration.Location.Y);
      textDuration.Width = miscPanel.Width - 12 - textDuration.Location.X;
      textDuration.EditValue = 0;
      textDuration.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
      textDuration.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      textDuration.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      miscPanel.Controls.Add(textDuration);

      userComboBox.TabStop = true; userComboBox.TabIndex = 0;
      subjectText.TabIndex = 1;
      attachmentText.TabIndex = 2; attachmentButton.TabStop = true; attachmentButton.TabIndex = 3;
      textDuration.TabIndex = 4;
      statusComboBox.TabIndex = 5;
      typeComboBox.TabIndex = 6;
      followUpCheck.TabIndex = 7;
      messageBodyText.TabIndex = 8;

      // load Category combo from config file
      string category = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.calllog.category.values", ";");

      if (!string.IsNullOrEmpty(category))
      {
        string[] arrCategory = category.Split(';');
        foreach (var cat in arrCategory)
        {
          categoryComboBox.Properties.Items.Add(cat.Trim());
        }
      }
    }

    #region Event handlers
    private void OnUserComboBoxEnter(object sender, EventArgs e)
    {
      // Clearing AcceptButton while the recipient combo has focus keeps Enter inside the combo
      // instead of saving. Leaving the combo restores it.
      AcceptButton = null;
    }

    private void OnUserComboBoxLeave(object sender, EventArgs e)
    {
      AcceptButton = okBtn;
    }
    #endregion

    private void InitializeData()
    {
      okBtn.Name = "okBtn";
    }

    private void InitializeText()
    {
      // Resets the captions set by the designer, including the window title, which becomes the
      // domain followed by " - Create Call Log".
      okBtn.Text = "&Save";
      cancelBtn.Text = "&Cancel";
      subjectLabel.Text = "Subject:";
      typeLabel.Text = "Type:";
      statusLabel.Text = "Status:";
      attachmentLabel.Text = "Attachment:";
      attachmentButton.Text = "...";
      this.Text = DomainManager.Instance.Domain + " - Create Call Log";
    }

    private void okBtn_Click(object sender, EventArgs e)
    {
      // Saving requires at least one recipient, and a subject or body that is not empty after
      // trimming.
      if (To.Count == 0)
      {
        MessageBox.Show("Please select a recipient before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk);
        return;
      }
      else if (MessageBody == string.Empty && Subject == string.Empty)
      {
        MessageBox.Show("Please enter a Subject or a Message for this Call Log before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk);
        return;
      }

      Cursor.Current = Cursors.WaitCursor;
      // The modify flag set at construction chooses between creating new records and updating the
      // loaded one.
      if (modify == false)
      {
        PerformCreate();
      }
      else
      {
        PerformUpdate();
      }
      Cursor.Current = Cursors.Default;
    }

    private void PerformCreate()
    {
      ArrayList logs = CallLogs;
      try
      {
        // The list is passed by ref, so notifications are sent for whatever entries CreateCallLog
        // leaves in it.
        BusinessAdapter.Instance.CallLog.CreateCallLog(ref logs, Authentication.Instance.LoggedOnUser);

        foreach (CallLogInfo cinfo in logs)
        {
          EventSinkResponse.Instance.Respond(
            new LocalObjectEventArgs(NotificationClass.CALLLOG, NotificationType.CREATE, cinfo));
        }
      }
      catch (Exception ex)
      {
        CMS.Business.Util.CMSLogger.Logger.Error(ex);
        MessageBox.Show("The Call Log was not created correctly", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      // The dialog result and Close run after the try block whether CreateCallLog succeeded or an
      // error was shown.
      DialogResult = DialogResult.OK;

      Close();
    }

    private void PerformUpdate()
    {
      // Reading CallLog copies the current form values into the stored record before it is sent.
      CallLogInfo cinfo = this.CallLog;
      if (cinfo == null)
      {
        MessageBox.Show("A problem occurred while attempting to gather information for this Call Log.", DomainManager.Instance.Domain, MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk);
        return;
      }

      try
      {
        BusinessAdapter.Instance.CallLog.UpdateCallLog(cinfo, Authentication.Instance.LoggedOnUser);
        EventSinkResponse.Instance.Respond(
          new LocalObjectEventArgs(NotificationClass.CALLLOG, NotificationType.UPDATE, cinfo));
      }
      catch (Exception ex)
      {
        CMS.Business.Util.CMSLogger.Logger.Error(ex);
        MessageBox.Show("The Call Log was not created correctly", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        // The finally block sets OK and closes the dialog once the update attempt and any error
        // message have finished.
        DialogResult = DialogResult.OK;
        Close();
      }
    }

    private void cancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;

      Close();
    }

    /// <summary>
    /// Called when the attachment button has been clicked
    /// </summary>
    private void attachmentButton_Click(object sender, EventArgs e)
    {
      // The current single attachment, if any, is preselected in the picker. A Cancel leaves it
      // unchanged.
      var selectInfoForm = new DiaryAttachmentSelectionForm();
      selectInfoForm.InitializeData();
      if (attachmentText.Attachments != null && attachmentText.Attachments.Count == 1)
        selectInfoForm.InfoDescriptor = attachmentText.Attachments[0];
      selectInfoForm.StartPosition = FormStartPosition.CenterParent;
      selectInfoForm.ShowDialog();
      if (selectInfoForm.DialogResult == DialogResult.Cancel)
        return;

      // The selection goes through the InfoDescriptor setter, so an empty subject is auto-filled,
      // and a null selection changes nothing.
      InfoDescriptor = selectInfoForm.InfoDescriptor;
    }

    private void OnFollowUpCheckChanged(object sender, EventArgs e)
    {
      // The designer starts the group box disabled, and it is enabled only while the box is
      // checked.
      followUpGroupBox.Enabled = followUpCheck.Checked;
    }
  }
}
