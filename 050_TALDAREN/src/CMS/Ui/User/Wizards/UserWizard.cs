/*
 * A two-page wizard dialog that creates or edits a user: the first page hosts a data-driven
 * attribute form and the second a checkbox tree of user roles. The User property joins both pages
 * to one held user object. Setting it loads the attributes and checked roles, and getting it
 * copies them back, including the password handling. Finish validates the form, then runs create
 * or update depending on which constructor built the dialog, and closes with OK only on success.
 * The load, show and resize handlers decide when the form is redrawn, so a drag does not redraw it
 * at every step.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.User.TreeView;
using CMS.Business.Exceptions;
using CMS.Ui.Notification;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Util;

using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using BusinessAdapter = CMS.Ui.Util.BusinessAdapter;

namespace CMS.Ui.User.Wizards
{
    public class UserWizard : CMS.Ui.Forms.CMSWizard
    {
        private Crownwood.DotNetMagic.Controls.WizardPage userDetailsPage;
        private Crownwood.DotNetMagic.Controls.WizardPage userRoleDetailsPage;
        private UserRoleTreeView userRoleTreeView;

        public string Title
        {
            set { wizardControl.Title = value = " " + "User" + " Management"; }
        }

        /// <summary>
        /// The getter writes into the stored userInfo and returns that same object; an attribute
        /// that is absent becomes an empty string.
        /// </summary>
        public Business.User.IUserInfo User
        {
            get
            {
                IDataDrivenInfo ddInfo = ddControl.DataDrivenInfo;
                userInfo.Email = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.EMAIL, ddInfo),
                    string.Empty);
                userInfo.Name = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.USERNAME, ddInfo),
                    string.Empty);
                userInfo.FriendlyName = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.FRIENDLYNAME, ddInfo),
                    string.Empty);
                userInfo.Initials = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.INITIALS, ddInfo),
                    string.Empty);
                userInfo.WorkPhoneNumber = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.DIRECTLINE, ddInfo),
                    string.Empty);

                String serializedTimezone = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.TIMEZONE, ddInfo), string.Empty);
                // An empty timezone attribute leaves the existing Timezone as it was instead of
                // clearing it.
                if (!string.IsNullOrEmpty(serializedTimezone))
                {
                    userInfo.Timezone = TimeZoneInfo.FromSerializedString(serializedTimezone);
                }

                // PasswordTypeRenderer will handle the encoding of a new password for us,
                // so we do not need to do anything further if the password was not changed
                if (userInfo.ID == -1)
                {
                    // An ID of -1 marks a user that has not been saved yet, and its password
                    // attribute is copied as it stands.
                    userInfo.Password = EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(
                    KnownUserAttributeRoles.PASSWORD, ddInfo), string.Empty);
                }
                else if ((ddControl.Renderers["User Password"] as PasswordTypeRenderer).PasswordChanged)
                {
                    // For a saved user the password is rehashed with the user's SecurityGuid only
                    // when the renderer reports a change; otherwise the Password already held is
                    // kept.
                    userInfo.Password = Business.Util.PasswordAuthenticationUtil.ComputeSaltedHash(
                    EntityUtil.GetAttributeValue(EntityUtil.GetAttribute(KnownUserAttributeRoles.PASSWORD, ddInfo), string.Empty),
                    userInfo.SecurityGuid);
                }

                // Role membership is whatever is checked on the second page at the moment of the
                // read.
                userInfo.UserRoles = userRoleTreeView.CheckedUserRoles;
                return userInfo;
            }

            set
            {
                // An unsaved user gets a fresh entity instance from the model cache, while a saved
                // one is loaded from the session by primary key, so the form shows the stored
                // attribute values.
                IDataDrivenInfo ddInfo = (value.ID == Business.Util.InfoBase.INVALID_ID) ?
                    DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.USER, false) :
                    EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.USER, value.ID);
                IDataDrivenAttribute att = EntityUtil.GetAttribute(KnownUserAttributeRoles.PASSWORD, ddInfo);
                if(att != null)
                {
                    att.Value = value.Password;
                }
                att = EntityUtil.GetAttribute(KnownUserAttributeRoles.TIMEZONE, ddInfo);
                if (att != null && userInfo != null)
                {
                    att.Value = userInfo.Timezone.ToSerializedString();
                }
                // The control is drawn at the wizard's size before the entity is assigned to it.
                ddControl.Draw(this.wizardControl.Size);
                ddControl.DataDrivenInfo = ddInfo;
                userRoleTreeView.CheckedUserRoles = value.UserRoles;

                // Stored last, and the getter later writes into this object.
                userInfo = value;
            }
        }

        /// <summary>
        /// Set by the constructor; on Finish it chooses PerformModify or PerformCreate.
        /// </summary>
        protected bool modify = false;
        private Business.User.IUserInfo userInfo = null;
        UserDataDrivenControl ddControl = null;
        /// <summary>
        /// These hold the window state and size last seen by the size handlers; starting at
        /// Minimized and Empty makes the first real size change differ from them.
        /// </summary>
        FormWindowState lastWindowState = FormWindowState.Minimized;
        System.Drawing.Size lastWindowSize = System.Drawing.Size.Empty;
        /// <summary>
        /// True between OnResizeBegin and OnResizeEnd, and OnSizeChanged skips redrawing while it
        /// is set.
        /// </summary>
        bool dragResize = false;

        public UserWizard()
        {
            modify = false;
            Title = "Create ";
            InitializeComponent();
            CustomInitializeComponent();
            // Assigned after CustomInitializeComponent because the setter uses ddControl and
            // userRoleTreeView, which do not exist before that call.
            this.User = new CMS.Business.User.UserInfo();
        }

        public UserWizard(Business.User.IUserInfo userInfo)
        {
            modify = true;
            Title = "Modify ";
            InitializeComponent();
            CustomInitializeComponent();
            this.User = EntityUtil.DeepCopy<Business.User.IUserInfo>(userInfo);
        }

        /// <summary>
        /// Builds the runtime controls: the data-driven form fills the details page, and the
        /// checkbox role tree fills the roles page and loads its data before any User assignment.
        /// The Finish and Cancel buttons become the form's accept and cancel buttons.
        /// </summary>
        private void CustomInitializeComponent()
        {
            ddControl = new UserDataDrivenControl();
            ddControl.Dock = DockStyle.Fill;
            ddControl.ShowButtons = false;
            userDetailsPage.Controls.Add(ddControl);

            userRoleTreeView = new CMS.Ui.User.TreeView.UserRoleTreeView();
            userRoleTreeView.Dock = DockStyle.Fill;
            userRoleTreeView.CheckBoxes = true;
            userRoleDetailsPage.Controls.Add(userRoleTreeView);
            userRoleTreeView.InitializeData(true);

            AcceptButton = wizardControl.FinishButton;
            CancelButton = wizardControl.CancelButton;
        }

        private void InitializeComponent()
        {
            this.userDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.userRoleDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.userDetailsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl.HeaderPanel
            // 
            this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.HeaderPanel.Name = "_panelTop";
            this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(485, 68);
            this.wizardControl.HeaderPanel.TabIndex = 1;
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(485, 371);
            this.wizardControl.Title = "User Management";
            this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 323);
            this.wizardControl.TrailerPanel.Name = "_panelBottom";
            this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(485, 48);
            this.wizardControl.TrailerPanel.TabIndex = 2;
            this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
            this.userDetailsPage,
            this.userRoleDetailsPage});
            // 
            // userDetailsPage
            // 
            this.userDetailsPage.CaptionTitle = "User Details";
            this.userDetailsPage.FullPage = false;
            this.userDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.userDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.userDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.userDetailsPage.Location = new System.Drawing.Point(0, 0);
            this.userDetailsPage.Name = "userDetailsPage";
            this.userDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
            this.userDetailsPage.Selected = true;
            this.userDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.userDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
            this.userDetailsPage.Size = new System.Drawing.Size(485, 255);
            this.userDetailsPage.SubTitle = "Please enter the User information in the spaces provided below.";
            this.userDetailsPage.TabIndex = 1;
            this.userDetailsPage.ToolTip = "User Details";
            // 
            // userRoleDetailsPage
            // 
            this.userRoleDetailsPage.CaptionTitle = "User Roles";
            this.userRoleDetailsPage.FullPage = false;
            this.userRoleDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.Location = new System.Drawing.Point(0, 0);
            this.userRoleDetailsPage.Name = "userRoleDetailsPage";
            this.userRoleDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.Selected = false;
            this.userRoleDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
            this.userRoleDetailsPage.Size = new System.Drawing.Size(485, 255);
            this.userRoleDetailsPage.SubTitle = "Use this page to select the roles associated with this user";
            this.userRoleDetailsPage.TabIndex = 2;
            this.userRoleDetailsPage.ToolTip = "User Roles";
            // 
            // UserWizard
            //
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(485, 371);
            this.Name = "UserWizard";
            this.userDetailsPage.ResumeLayout(false);
            this.userDetailsPage.PerformLayout();
            this.ResumeLayout(false);

        }

        protected override void OnFinishClick(object sender, System.EventArgs e)
        {
            // When validation fails the first page, which holds the form, is brought forward so
            // the user sees the problem.
            if (!ddControl.CanSave())
            {
                this.wizardControl.SelectedIndex = 0;
                return;
            }
            // Change tracking is off during the save and is switched back on only when the save
            // fails and the dialog stays open.
            ddControl.UnregisterFromChanges();

            if (modify ? PerformModify() : PerformCreate())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                ddControl.RegisterForChanges();
            }
        }

        protected bool PerformCreate()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Reading User gathers the form's values into the held user object before the call.
            CMS.Business.User.IUserInfo userInfo = this.User;
            try
            {
                IDataDrivenInfo information = ddControl.DataDrivenInfo;
                // Both arguments are passed by ref so the business layer can return the created
                // user and entity; the returned user replaces the held one further down.
                if (!BusinessAdapter.Instance.User.CreateUserEx(ref userInfo, ref information))
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    System.Windows.Forms.MessageBox.Show("Failed to create the User.", DomainManager.Instance.Domain + " - Create User Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (ValidationException ex)
            {
                CMSLogger.Logger.Error(ex);
                // The validation message comes from the business layer and is shown as it stands.
                System.Windows.Forms.MessageBox.Show(ex.Message, DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            catch (LicenseException ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to create a new user as the current license will not allow additional users to be created. Please contact Customer Support.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            catch (Exception ex)
            {
                // Every failure path returns false, which keeps the dialog open for another
                // attempt.
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to update user.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }

            this.userInfo = userInfo;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return true;
        }

        protected bool PerformModify()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            CMS.Business.User.IUserInfo userInfo = this.User;
            try
            {
                // Only ValidationException is handled here; any other exception propagates to
                // OnFinishClick's caller.
                if (!BusinessAdapter.Instance.User.UpdateUserEx(userInfo, ddControl.DataDrivenInfo))
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    System.Windows.Forms.MessageBox.Show("Failed to modify the User.", DomainManager.Instance.Domain + " - Modify User Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }
			catch (ValidationException ex)
			{
                CMSLogger.Logger.Error(ex);
				System.Windows.Forms.MessageBox.Show(ex.Message, DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}

            // The object that was sent to the update becomes the held user.
            this.userInfo = userInfo;

            return true;
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            try
            {
                base.OnSizeChanged(e);
                // don't redraw while we are resizing the window
                if (dragResize)
                {
                    return;
                }
                // Redraws only when the window state or size differs from the last recorded
                // values, and not while the form is being disposed. ddControl is still null while
                // InitializeComponent sets the client size, before CustomInitializeComponent runs.
                if (ddControl != null && !this.Disposing && !this.IsDisposed &&
                    (WindowState != lastWindowState || lastWindowSize != this.Size))
                {
                    ddControl.Draw(this.wizardControl.Size);
                }

                this.lastWindowState = this.WindowState;
                this.lastWindowSize = this.Size;
            }
            catch (Exception ex)
            {
                // Exceptions raised while redrawing are logged and swallowed, so a failed draw
                // does not interrupt resizing.
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void OnResizeBegin(EventArgs e)
        {
            base.OnResizeBegin(e);
            dragResize = true;
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            // Redraws once at the final size and records it, so a following OnSizeChanged with the
            // same state and size does not draw again.
            if (dragResize)
            {
                ddControl.Draw(this.wizardControl.Size);
                this.lastWindowState = this.WindowState;
                this.lastWindowSize = this.Size;
            }
            dragResize = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ddControl.IsDirty)
            {
                ddControl.SetDirty(true);
            }
            ddControl.Draw(this.wizardControl.Size);
            // Automatic drawing is on from OnLoad until this point. After this first shown draw,
            // redraws come only from the explicit Draw calls in the size handlers and the User
            // setter.
            ddControl.AutoDraw = false;
            ddControl.SetFocus();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Load is raised before Shown, so automatic drawing covers the form's first layout
            // until OnShown switches it off.
            ddControl.AutoDraw = true;
        }

        internal class UserDataDrivenControl : DataDrivenControlEx
        {
            public bool CanSave()
            {
                // Exposes the base class's validation to OnFinishClick, which stays on the first
                // page when this returns false.
                return base.RunValidation(true);
            }
        }
    }
}
