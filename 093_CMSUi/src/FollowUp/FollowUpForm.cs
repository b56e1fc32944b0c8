/*
 * Provides a follow-up context menu and the dialog used to edit follow-ups. FollowUpMenuCommand
 * builds one PriorityMenuCommand per flag colour plus a Mark Complete entry, and hands each the
 * same follow-up list, notify class, optional activity source, default user and date. Clicking an
 * entry opens FollowUpForm, a modal dialog whose properties pass straight through to an embedded
 * FollowUpControl. The dialog is pre-filled from the single existing follow-up or from the
 * defaults. When the dialog is not cancelled, every follow-up in the list receives its values and
 * is saved through the activity source. Each successful save sends an UPDATE notification for the
 * notify class.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.User;

using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Ui.User;

namespace CMS.Ui.FollowUp
{
    /// <summary>
    /// Form to Modify and update Follow Ups for either the user, Due Date, Note or Flag.
    /// </summary>
    public class FollowUpForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ImageList followUpImageList;

        private Forms.FollowUpControl followUpControl;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each property below reads and writes the embedded FollowUpControl directly, so it only
        /// works after InitializeComponent has created that control.
        /// </summary>
        public IUserInfo FollowUpUser
        {
            get { return followUpControl.User; }
            set { followUpControl.User = value; }
        }

        public FollowUpType FollowUp
        {
            get { return followUpControl.FollowUp; }
            set { followUpControl.FollowUp = value; }
        }

        public string FollowUpNote
        {
            get { return followUpControl.Note; }
            set { followUpControl.Note = value; }
        }

        public DateTime FollowUpDueDate
        {
            get { return followUpControl.DueDate; }
            set { followUpControl.DueDate = value; }
        }

        public int FollowUpReminder
        {
            get { return followUpControl.Reminder; }
            set { followUpControl.Reminder = value; }
        }

        #region CTor

        public FollowUpForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it calls into followUpControl, which
            // InitializeComponent creates.
            CustomInitializeComponent();
        }
        #endregion

        /// <summary>
        /// The Cancel button's DialogResult is already Cancel, and WinForms assigns that to the
        /// form before this handler runs. Answering No resets it to None so the modal dialog stays
        /// open; answering Yes keeps Cancel and closes the dialog.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to Cancel?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

            if (result == DialogResult.No)
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            else
                this.DialogResult = DialogResult.Cancel;
                Close();
        }

        /// <summary>
        /// PriorityMenuCommand applies the values on any result other than Cancel, so OK here
        /// commits the edit.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Loads the control's data and titles the window with the current domain, so a domain
        /// "Legal" gives "Legal - Follow Up".
        /// </summary>
        private void CustomInitializeComponent()
        {
            followUpControl.InitializeData();
            Text = DomainManager.Instance.Domain + " - Follow Up";
        }

        #region Initialize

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FollowUpForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.followUpImageList = new System.Windows.Forms.ImageList(this.components);
            this.followUpControl = new Forms.FollowUpControl();
            this.fixBottomPanel.SuspendLayout();
            this.SuspendLayout();

            this.fixBottomPanel.Controls.Add(this.okButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 142);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(682, 48);
            this.fixBottomPanel.TabIndex = 1;

            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(514, 6);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&Finish";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);

            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(595, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

            this.followUpImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("followUpImageList.ImageStream")));
            this.followUpImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.followUpImageList.Images.SetKeyName(0, "red followup.gif");
            this.followUpImageList.Images.SetKeyName(1, "blue followup.gif");
            this.followUpImageList.Images.SetKeyName(2, "yellow followup.gif");
            this.followUpImageList.Images.SetKeyName(3, "green followup.gif");
            this.followUpImageList.Images.SetKeyName(4, "orange followup.gif");
            this.followUpImageList.Images.SetKeyName(5, "purple followup.gif");
            this.followUpImageList.Images.SetKeyName(6, "followup completed.gif");

            this.followUpControl.Dock = DockStyle.Fill;
            this.followUpControl.DueDate = new System.DateTime(2007, 8, 8, 16, 1, 26, 701);
            this.followUpControl.Location = new System.Drawing.Point(0, 0);
            this.followUpControl.Name = "followUpControl";
            this.followUpControl.Note = "";
            this.followUpControl.Size = new System.Drawing.Size(682, 142);
            this.followUpControl.TabIndex = 2;
            this.followUpControl.User = null;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 190);
            this.Controls.Add(this.followUpControl);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = Forms.Properties.Resources.App;
            this.Name = "FollowUpForm";
            this.Text = "FollowUpForm";
            this.fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// A Context Menu Command to Assign a Follow Up to a user.
    /// </summary>
    public class FollowUpMenuCommand : MenuCommands.CMSMenuCommand
    {
        /// <summary>
        /// Shared with every submenu entry. Images 0 to 5 are the flag colours in menu order, and 6
        /// is the completed icon.
        /// </summary>
        private System.Windows.Forms.ImageList followUpImageList;

        /// <summary>
        /// The same list object is passed to each PriorityMenuCommand, which updates every item in
        /// it.
        /// </summary>
        private List<IFollowUpInfo> followUps = new List<IFollowUpInfo>();
        private string notifyClass = null;
        private Case.Digest.IActivitySource actSource = null;

        /// <summary>
        /// Defaults to the logged-on user at construction; the constructors that take a user
        /// overwrite it.
        /// </summary>
        private CMS.Business.User.IUserInfo followUpUserInfo = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
        private DateTime followUpDate = DateTime.Now;

        private System.ComponentModel.IContainer components;

        public List<IFollowUpInfo> FollowUps
        {
            get { return followUps; }
            set { followUps = value; }
        }

        public IUserInfo FollowUpUser
        {
            get { return followUpUserInfo; }
            set { followUpUserInfo = value; }
        }

        public DateTime FollowUpDate
        {
            get { return followUpDate; }
            set { followUpDate = value; }
        }

        #region CTor

        /// <summary>
        /// Wraps a single item; it is added through an "as" cast, so an object that is not an
        /// IFollowUpInfo goes into the list as null.
        /// </summary>
        public FollowUpMenuCommand(Business.Util.IInfo followUp, string notifyClass, IUserInfo followUpUserInfo, DateTime followUpDate)
        {
            InitializeComponent();

            ImageList = followUpImageList;
            Text = "Follow Up";
            this.followUps.Add(followUp as IFollowUpInfo);
            this.notifyClass = notifyClass;
            FollowUpUser = followUpUserInfo;
            FollowUpDate = followUpDate;

            CustomInitializeComponent();
        }

        /// <summary>
        /// Keeps the activity source, which the submenu entries prefer over the one looked up by
        /// notify class, and takes the notify class from that source.
        /// </summary>
        public FollowUpMenuCommand(Business.Util.IInfo followUp, Case.Digest.IActivitySource actSource, IUserInfo followUpUserInfo, DateTime followUpDate)
        {
            InitializeComponent();

            ImageList = followUpImageList;
            Text = "Follow Up";
            this.followUps.Add(followUp as IFollowUpInfo);
            this.actSource = actSource;
            this.notifyClass = actSource.NotifyClass;
            FollowUpUser = followUpUserInfo;
            FollowUpDate = followUpDate;

            CustomInitializeComponent();
        }

        public FollowUpMenuCommand(List<IFollowUpInfo> followUps, string notifyClass, IUserInfo followUpUserInfo, DateTime followUpDate)
        {
            InitializeComponent();

            ImageList = followUpImageList;
            Text = "Follow Up";
            this.followUps = followUps;
            this.notifyClass = notifyClass;
            FollowUpUser = followUpUserInfo;
            FollowUpDate = followUpDate;

            CustomInitializeComponent();
        }

        /// <summary>
        /// Keeps the default user and date and does not call CustomInitializeComponent, so no flag
        /// entries are added.
        /// </summary>
        public FollowUpMenuCommand(List<IFollowUpInfo> followUps, string notifyClass)
        {
            InitializeComponent();

            ImageList = followUpImageList;
            Text = "Follow Up";
            this.followUps = followUps;
            this.notifyClass = notifyClass;
        }
        #endregion

        /// <summary>
        /// Builds six colour entries, then a separator, then Mark Complete. The loop index doubles
        /// as the image index, so Red gets 0 and Purple gets 5. After the loop the index is 6,
        /// which gives Mark Complete the completed icon.
        /// </summary>
        private void CustomInitializeComponent()
        {
            object[][] menuItems = new object[][]
			{
				new object[] { "Red Flag", FollowUpType.Red },
				new object[] { "Blue Flag", FollowUpType.Blue },
				new object[] { "Yellow Flag", FollowUpType.Yellow },
				new object[] { "Green Flag", FollowUpType.Green },
				new object[] { "Orange Flag", FollowUpType.Orange },
				new object[] { "Purple Flag", FollowUpType.Purple }
			};

            int index;
            for (index = 0; index < menuItems.Length; index++)
            {
                string text = menuItems[index][0] as string;
                FollowUpType followUp = (FollowUpType)menuItems[index][1];

                PriorityMenuCommand menuCommand = new PriorityMenuCommand(text, followUp, followUps, notifyClass, actSource, FollowUpUser, FollowUpDate);
                menuCommand.ImageList = followUpImageList;
                menuCommand.ImageIndex = index;

                MenuCommands.Add(menuCommand);
            }

            PriorityMenuCommand markCompleteCommand = new PriorityMenuCommand("Mark Complete", FollowUpType.Complete, followUps, notifyClass, actSource, FollowUpUser, FollowUpDate);
            markCompleteCommand.ImageList = followUpImageList;
            markCompleteCommand.ImageIndex = index;

            MenuCommands.Add(new MenuCommands.SeparatorMenuCommand());
            MenuCommands.Add(markCompleteCommand);

        }

        /// <summary>
        /// Only forwards to the base; the work is done in each PriorityMenuCommand's OnClick.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Loads the image strip from this class's resources; the constructors assign ImageList
        /// from it right after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FollowUpMenuCommand));
            this.followUpImageList = new System.Windows.Forms.ImageList(this.components);
            this.followUpImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("followUpImageList.ImageStream")));
            this.followUpImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.followUpImageList.Images.SetKeyName(0, "red followup.gif");
            this.followUpImageList.Images.SetKeyName(1, "blue followup.gif");
            this.followUpImageList.Images.SetKeyName(2, "yellow followup.gif");
            this.followUpImageList.Images.SetKeyName(3, "green followup.gif");
            this.followUpImageList.Images.SetKeyName(4, "orange followup.gif");
            this.followUpImageList.Images.SetKeyName(5, "purple followup.gif");
            this.followUpImageList.Images.SetKeyName(6, "followup completed.gif");
        }
    }

    /// <summary>
    /// Embedded MenuCommands that are apart of FollowUpMenuCommand.  Mainly used to set what Flag color the 
    /// user wants when assigning a Follow Up
    /// </summary>
    public class PriorityMenuCommand : MenuCommands.CMSMenuCommand
    {
        /// <summary>
        /// Holds the values captured at construction. The list is the parent command's list, so
        /// edits reach the same objects.
        /// </summary>
        private FollowUpType followUp = FollowUpType.Complete;
        private List<IFollowUpInfo> followUps = null;
        private string notifyClass = null;
        private IUserInfo followUpUser = null;
        private DateTime followUpDate = DateTime.Now;
        private Case.Digest.IActivitySource _source = null;

        #region CTor

        public PriorityMenuCommand(string text, FollowUpType followUp, List<IFollowUpInfo> followUps, string notifyClass, Case.Digest.IActivitySource source, IUserInfo followUpUser, DateTime followUpDate)
        {
            this.Text = text;
            this.followUp = followUp;
            this.followUps = followUps;
            this.notifyClass = notifyClass;
            this.followUpUser = followUpUser;
            this.followUpDate = followUpDate;
            this._source = source;
        }
        #endregion

        /// <summary>
        /// Resolves where to save, fills the dialog, then applies the dialog's values to every
        /// follow-up.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A source must be registered for the notify class even when one was passed in;
            // otherwise the click stops with a message.
            Case.Digest.IActivitySource actSource = Case.Digest.ActivityManager.Instance.GetSource(this.notifyClass);
            if (actSource == null)
            {
                MessageBox.Show("The Document does not support Follow Up. Please contact a member of Technical Support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A source supplied through the constructor takes precedence over the looked-up one.
            if (this._source != null)
                actSource = this._source;

            FollowUpForm form = new FollowUpForm();
            form.FollowUp = this.followUp;
            form.StartPosition = FormStartPosition.CenterParent;

            // Only a single follow-up that already has a user (user ID not -1) pre-fills the
            // dialog from its stored values. A multi-selection or an unassigned item starts from
            // the defaults.
            if (this.followUps.Count == 1 && this.followUps[0].FollowUpUserID != -1)
            {
                IFollowUpInfo followUp = this.followUps[0];
                form.FollowUpDueDate = Business.Util.DateTimeUtil.ToLocalDt(followUp.FollowUpDueDate);
                form.FollowUpNote = followUp.FollowUpNote;
                form.FollowUpUser = UserSessionProxy.Instance.GetUserByID(followUp.FollowUpUserID);
                form.FollowUpReminder = followUp.FollowUpReminder;
            }
            else
            {
                // Uses the date part only, so the default due time is midnight.
                form.FollowUpDueDate = this.followUpDate.Date;
                form.FollowUpNote = String.Empty;
                form.FollowUpUser = this.followUpUser;
            }

            if (form.ShowDialog() == DialogResult.Cancel)
                return;

            // Every follow-up gets identical values. Due dates are converted with ToLocalDt when
            // loaded and with AsLocalDt when saved.
            foreach (IFollowUpInfo followUpInfo in this.followUps)
            {
                followUpInfo.FollowUp = form.FollowUp;
                followUpInfo.FollowUpUserID = form.FollowUpUser.ID;
                followUpInfo.FollowUpNote = form.FollowUpNote;
                followUpInfo.FollowUpDueDate = Business.Util.DateTimeUtil.AsLocalDt(form.FollowUpDueDate);
                followUpInfo.FollowUpReminder = form.FollowUpReminder;

                // Each item is saved separately. A failing item shows its own message while other
                // items can still succeed, and each success notifies listeners of the notify class
                // with an UPDATE.
                if (!actSource.SetFollowUp(followUpInfo, Util.Authentication.Instance.LoggedOnUser))
                    MessageBox.Show("It was not possible to assign the Follow Up at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(
                        this.notifyClass, 
                        Business.Notification.NotificationType.UPDATE, 
                        followUpInfo));
            }
        }
    }
}
