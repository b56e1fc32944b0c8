/*
 * A single-page wizard dialog that collects a user role's name and description. When Finish is
 * pressed it creates the role through the business adapter, publishes a create notification and
 * closes with OK. The UserRole property ties the two text boxes to one held role object. Setting
 * it fills the boxes, and reading it copies the trimmed text back into that same object.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Ui.Notification;

namespace CMS.Ui.User.Wizards
{
    public class UserRoleWizard : CMS.Ui.Forms.CMSWizard
    {
        private Crownwood.DotNetMagic.Controls.WizardPage userRoleDetailsPage;
        private TextBox descriptionText;
        private Label descriptionLabel;
        private Label roleLabel;
        private TextBox roleText;

        public string Title
        {
            set { wizardControl.Title = value = " " + "UserRole" + " Wizard"; }
        }

        /// <summary>
        /// The getter changes and returns the stored object rather than a new one, so every read
        /// picks up the current text box contents.
        /// </summary>
        public Business.User.UserRoleInfo UserRole
        {
            get
            {
                userRoleInfo.Name = roleText.Text.Trim();
                userRoleInfo.Description = descriptionText.Text.Trim();

                return userRoleInfo;
            }
            // This needs the text boxes to exist, which is why the constructor assigns UserRole
            // only after InitializeComponent.
            set
            {
                roleText.Text = value.Name;
                descriptionText.Text = value.Description;
                userRoleInfo = value;
            }
        }

        private Business.User.UserRoleInfo userRoleInfo = null;

        public UserRoleWizard()
        {
            Title = "Create ";
            InitializeComponent();
            CustomInitializeComponent();
            // Starts from a fresh role so that the getter always has an object to write into.
            UserRole = new CMS.Business.User.UserRoleInfo();
        }
        private void CustomInitializeComponent()
        {
            AcceptButton = wizardControl.FinishButton;
            CancelButton = wizardControl.CancelButton;
        }

        private void InitializeComponent()
        {
            this.userRoleDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.descriptionText = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.roleText = new System.Windows.Forms.TextBox();
            this.roleLabel = new System.Windows.Forms.Label();
            this.userRoleDetailsPage.SuspendLayout();
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(513, 245);
            this.wizardControl.Title = "User Role Wizard";
            this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
                this.userRoleDetailsPage});
            // 
            // userRoleDetailsPage
            // 
            this.userRoleDetailsPage.CaptionTitle = "User Role Wizard";
            this.userRoleDetailsPage.Controls.Add(this.descriptionText);
            this.userRoleDetailsPage.Controls.Add(this.descriptionLabel);
            this.userRoleDetailsPage.Controls.Add(this.roleText);
            this.userRoleDetailsPage.Controls.Add(this.roleLabel);
            this.userRoleDetailsPage.FullPage = false;
            this.userRoleDetailsPage.Location = new System.Drawing.Point(0, 0);
            this.userRoleDetailsPage.Name = "userRoleDetailsPage";
            this.userRoleDetailsPage.Size = new System.Drawing.Size(513, 116);
            this.userRoleDetailsPage.SubTitle = "Please enter the User Role information in the spaces provided below.";
            this.userRoleDetailsPage.TabIndex = 0;
            // 
            // descriptionText
            // 
            this.descriptionText.Location = new System.Drawing.Point(96, 63);
            this.descriptionText.Name = "descriptionText";
            this.descriptionText.Size = new System.Drawing.Size(408, 21);
            this.descriptionText.TabIndex = 30;
            this.descriptionText.Text = "";
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(8, 63);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(74, 21);
            this.descriptionLabel.TabIndex = 32;
            this.descriptionLabel.Text = "Description";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // roleText
            // 
            this.roleText.Location = new System.Drawing.Point(96, 32);
            this.roleText.Name = "roleText";
            this.roleText.Size = new System.Drawing.Size(156, 21);
            this.roleText.TabIndex = 29;
            this.roleText.Text = "";
            // 
            // roleLabel
            // 
            this.roleLabel.Location = new System.Drawing.Point(8, 32);
            this.roleLabel.Name = "roleLabel";
            this.roleLabel.Size = new System.Drawing.Size(74, 21);
            this.roleLabel.TabIndex = 31;
            this.roleLabel.Text = "Role";
            this.roleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UserRoleWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(513, 245);
            this.Name = "UserRoleWizard";
            this.Text = "TALDAREN";
            this.userRoleDetailsPage.ResumeLayout(false);

        }

        protected override void OnFinishClick(object sender, System.EventArgs e)
        {
            // Check to ensure at least a user role name has been entered
            string roleName = UserRole.Name.Trim();
            // A name made only of spaces counts as empty, because the getter already trims it; the
            // dialog stays open with focus on the name box.
            if (roleName.Length == 0)
            {
                MessageBox.Show("A name must be provided for this UserRole before you can continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                roleText.Focus();
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            CMS.Business.User.IUserRoleInfo userRoleInfo = this.UserRole;
            // Passed by ref so the business layer can hand back the created role, which is the
            // object published and stored below.
            if (!Util.BusinessAdapter.Instance.User.CreateUserRole(ref userRoleInfo))
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Failed to create the UserRole.", DomainManager.Instance.Domain + " - Create UserRole Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Publish the event that we've created a new user role
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.USER_ROLE.ToString(), CMS.Business.Notification.NotificationType.CREATE, userRoleInfo));

            this.UserRole = userRoleInfo as Business.User.UserRoleInfo;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            // The menu command that opened this dialog treats any result but Cancel as success and
            // adds a tree node for UserRole.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
