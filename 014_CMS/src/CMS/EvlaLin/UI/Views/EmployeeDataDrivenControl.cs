/*
 * Embeds a data-driven user form in an employee edit view and keeps a user record in step with an
 * accounting employee. The first employee-changed event loads or creates the user record, stores
 * it in ddInfo and docks the inner form. The commit event fills in user name and password for a
 * new record and runs the form's accept handler. The AcceptClicked handler, OnAcceptClicked,
 * copies form attributes onto the user and creates or updates it. The commit handler then resolves
 * the accounting employee, deleting the user if no employee ID is found, and it reads ddInfo, so
 * the employee-changed event must come first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using IxmeVex.BusinessCore.Client.Views;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace CMS.EvlaLin.UI.Views
{
    [SmartPart]
    public class EmployeeDataDrivenControl : BaseView, ICommitableView
    {
        /// <summary>
        /// Used as the form's title text and restored as the parent caption on cancel.
        /// </summary>
        public static readonly string TITLE = "Employee Properties";
        private IntegratedDataDrivenControl control;
        /// <summary>
        /// Record the form was loaded with; cancel reassigns it to discard edits, and commit writes
        /// user name and password into it while its ID is INVALID_ID.
        /// </summary>
        private IDataDrivenInfo ddInfo;
        /// <summary>
        /// Set on the first change so the parent caption gets one asterisk; cleared by cancel and
        /// by the end of accept so the next edit marks it again.
        /// </summary>
        private bool titleChanged;
        private bool dragResize;
        /// <summary>
        /// Assigned from each committed employee's user.
        /// </summary>
        private User c1User;
        private FormWindowState lastWindowState = FormWindowState.Minimized;
        private Size lastWindowSize = Size.Empty;

        [ServiceDependency] public IIntegrationService IntegrationService { get; set; }
        [ServiceDependency] public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency] public IEntityTranslatorService EntityTranslator { get; set; }
        [ServiceDependency] public IProfileService ProfileService { get; set; }
        public DataDrivenControlEx DataDrivenControl => control;

        public EmployeeDataDrivenControl()
        {
            control = new IntegratedDataDrivenControl();

            // The form's own buttons are hidden; in this class accept is reached from the commit
            // handler through AcceptButtonClicked.
            control.ShowButtons = false;
            control.TitleText = TITLE;
            control.AcceptClicked += OnAcceptClicked;
            control.CancelClicked += OnCancelClicked;
            control.TitleChanged += OnTitleChanged;
            control.InitialisationCompleted += OnInitialisationCompleted;
        }

        private void OnInitialisationCompleted(object sender, EventArgs e)
        {
            // Height is the lowest control bottom plus padding over all panels; e.g. a control at
            // Y=40 with height 20 gives 60 + FORM_MINIMUM_PADDING. With no controls it stays 0.
            int minHeight = 0;

            foreach (DataDrivenPanel panel in control.DataDrivenPanels)
            {
                foreach (Control c in panel.Controls)
                {
                    int bottom = (c.Location.Y + c.Height + DataDrivenForm.FORM_MINIMUM_PADDING);
                    minHeight = (minHeight < bottom) ? bottom : minHeight;
                }
            }

            Size = new Size(Width, minHeight);
            MinimumSize = new Size(200, 200);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void OnTitleChanged(object sender, EventArgs e)
        {
            // Only the first change after a load, accept or cancel alters the caption.
            if (titleChanged)
                return;

            titleChanged = true;

            // If the call came from an external thread, invoke it on the UI thread...
            if (control.InvokeRequired)
            {
                // Invoke blocks until UpdateTitle has run on the thread that owns the control.
                control.Invoke(new Action(UpdateTitle));
                return;
            }

            UpdateTitle();
        }

        private void UpdateTitle()
        {
            // Appends the dirty marker, e.g. "Employee Properties" becomes "Employee Properties*";
            // with no parent nothing happens, yet titleChanged stays set.
            if (control.Parent != null)
                control.Parent.Text = string.Format("{0}*", control.Parent.Text);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Re-assign the same data driven object to the form to have it
                // re-initialised to its current data..
                control.DataDrivenInfo = ddInfo;

                // Clean the form, it has no changes..
                control.IsDirty = false;
                titleChanged = false;
                if (control.Parent != null)
                    control.Parent.Text = TITLE;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            FormattedEmployee employee = null;
            // Employee details are only taken when the event sender is that presenter; otherwise
            // employee stays null.
            IntegratedEmployeeEditViewPresenter presenter = sender as IntegratedEmployeeEditViewPresenter;
            if (presenter != null)
                employee = presenter.FormattedEmployee;
            // This local shadows the ddInfo field; it is the form's current instance, edits
            // included.
            var ddInfo = control.DataDrivenInfo;

            // Trims string values of attributes whose model name contains "Name" (case-sensitive),
            // e.g. "  Smith " becomes "Smith"; null values are skipped.
            foreach (IDataDrivenAttribute attribute in ddInfo.Attributes.Where(a => a.Value != null && a.Model.Name.Contains("Name")))
            {
                if (attribute.Value is string)
                {
                    attribute.Value = (attribute.Value as string).Trim();
                }
            }

            IUserInfo user = UserMgmtSingleton.Session.GetUserByID(ddInfo.ID);
            user.FriendlyName =
                EntityUtil.GetAttributeValue(
                    EntityUtil.GetAttribute(KnownUserAttributeRoles.FRIENDLYNAME, ddInfo),
                    string.Empty);
            user.Initials =
                EntityUtil.GetAttributeValue(
                    EntityUtil.GetAttribute(KnownUserAttributeRoles.INITIALS, ddInfo),
                    string.Empty);
            user.WorkPhoneNumber =
                EntityUtil.GetAttributeValue(
                    EntityUtil.GetAttribute(KnownUserAttributeRoles.DIRECTLINE, ddInfo),
                    string.Empty);
            string timezone =
                EntityUtil.GetAttributeValue(
                    EntityUtil.GetAttribute(KnownUserAttributeRoles.TIMEZONE, ddInfo),
                    string.Empty);
            // Timezone is only parsed when present; an empty value leaves the user's current
            // timezone.
            if (!string.IsNullOrEmpty(timezone))
                user.Timezone = TimeZoneInfo.FromSerializedString(timezone);

            user.PasswordHashed = true;
            // The form's password is only copied for a user not yet created.
            if (user.ID == InfoBase.INVALID_ID)
            {
                user.Password =
                    EntityUtil.GetAttributeValue(
                        EntityUtil.GetAttribute(KnownUserAttributeRoles.PASSWORD, ddInfo),
                        string.Empty);
            }

            string userEmail =
                EntityUtil.GetAttributeValue(
                    EntityUtil.GetAttribute("User Email", ddInfo),
                    string.Empty);
            // Email is overwritten when the form has one, or when the user has none; a user with
            // an email and an empty form field keeps theirs.
            if (string.IsNullOrEmpty(user.Email) || !string.IsNullOrEmpty(userEmail))
                user.Email = userEmail;

            // Values from the presenter's employee take precedence over the form for security
            // GUID, password, name and EmailID, with a null EmailID stored as empty.
            if (employee != null && employee.Entity != null && employee.Entity.User != null)
            {
                user.SecurityGuid = employee.Entity.User.SecurityGuid;
                if (employee.Entity.User.Password != null)
                {
                    user.PasswordHashed = true;
                    user.Password = employee.Entity.User.Password;
                }

                user.Name = employee.Entity.User.UserName;
                user.EmailID = employee.Entity.User.EmailID ?? string.Empty;
            }

            // Change tracking is off during the save and the reassignment in finally, and is
            // resumed only after IsDirty has been cleared.
            control.UnregisterFromChanges();

            try
            {
                // hack for the user role items
                if (user.ID == InfoBase.INVALID_ID)
                {
                    // New user: its roles are read from the profile record for the employee's
                    // UserID and matched to session roles by case-insensitive name; names with no
                    // match are skipped.
                    UserAggregate userClient = ProfileService.GetUserByID(employee.Entity.UserID.Value);
                    User userSvr = EntityTranslator.Translate<User>(userClient);
                    var defs = IteratorUtil.GetAllAndRelease(UserMgmtSingleton.Session.GetAllUserRoles()).Cast<IUserRoleInfo>().ToList();
                    foreach (UserRole c1UserRole in userSvr.UserRoles)
                    {
                        IUserRoleInfo def = defs.Where(x => string.Compare(x.Name, c1UserRole.Role.RoleName, ignoreCase: true) == 0)
                            .FirstOrDefault();
                        if (def != null) user.UserRoles.Add(def);
                    }

                    // Both arguments are passed by ref, so the user and record used afterwards,
                    // including the reassignment in finally, are those CreateUserEx hands back.
                    UserMgmtSingleton.Session.CreateUserEx(ref user, ref ddInfo);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.USER, NotificationType.CREATE, user));
                }
                else
                {
                    UserMgmtSingleton.Session.UpdateUserEx(user, ddInfo);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.USER, NotificationType.UPDATE, user));
                }
            }
            finally
            {
                // Runs on failure as well, so the form is reloaded and marked clean either way.
                control.DataDrivenInfo = ddInfo;
                control.IsDirty = false;
                titleChanged = false;
                control.RegisterForChanges();
                if (control.Parent != null)
                {
                    try
                    {
                        control.Parent.Text = ddInfo.Name;
                    }
                    catch (Exception err)
                    {
                        // A failure setting the caption is logged, not rethrown.
                        CMSLogger.Logger.Error(err);
                    }
                }
            }
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged",
            ThreadOption = ThreadOption.UserInterface)]
        public void OnEmployeeSelected(object sender, EventArgs<FormattedEmployee> e)
        {
            // The mapping lookup runs before the guard, on every event.
            int? jalravelID = IntegrationService.GetJalravelID("Employee", e.Data.EmployeeID);

            // Only the first event loads a record; later ones leave the shown record in place.
            if (control.DataDrivenInfo != null)
            {
                return;
            }

            IDataDrivenInfo ddInfo = null;
            // No mapped ID means a new blank instance of the cached USER model; otherwise the
            // existing record is loaded by key.
            if (jalravelID == null)
            {
                ddInfo = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER).MakeInstance(true);
            }
            else
            {
                ddInfo = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.USER, jalravelID.Value, null);
            }

            control.ShowCloseButton = false;
            // Form and field share one object, which cancel later reassigns.
            control.DataDrivenInfo = this.ddInfo = ddInfo;
            Controls.Add(control);
            control.AutoDraw = true;
            // Layout is suspended while the form is sized and docked to fill this view.
            control.SuspendLayout();
            control.Size = Size;
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            control.ResumeLayout();
        }

        [EventSubscription("BusinessCore.EmployeeEditQueryClose",
            ThreadOption = ThreadOption.UserInterface)]
        public void OnEmployeeEditClosing(object sender, CancelEventArgs e)
        {
            if (control != null)
            {
                // Stops change tracking when the edit view asks to close; the close is never
                // cancelled here.
                control.UnregisterFromChanges();
            }
        }

        bool ICommitableView.Commit()
        {
            // Always succeeds; committing is done in the commit event handler.
            return true;
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeCommit",
            ThreadOption = ThreadOption.UserInterface)]
        public void OnEmployeeEditEmployeeCommit(object sender, CommitEventArgs<FormattedEmployee> e)
        {
            // Assumed handled unless a later step fails.
            e.Handled = true;
            c1User = e.State.Entity.User;

            // A new record takes user name and password from the committed user, with the
            // confirmation set to the same password.
            if (ddInfo.ID == InfoBase.INVALID_ID)
            {
                EntityUtil.SetAttributeValue(KnownUserAttributeRoles.USERNAME, ddInfo, c1User.UserName);
                EntityUtil.SetAttributeValue(KnownUserAttributeRoles.PASSWORD, ddInfo, c1User.Password);
                EntityUtil.SetAttributeValue(KnownUserAttributeRoles.PASSWORDCONFIRM, ddInfo, c1User.Password);
            }

            try
            {
                // An exception only clears Handled; execution goes on to the dirty check.
                control.AcceptButtonClicked(sender, EventArgs.Empty);
            }
            catch (Exception)
            {
                e.Handled = false;
            }

            // Still dirty means the accept path never reached the point where it clears the flag,
            // so commit stops without handling.
            if (control.IsDirty)
            {
                e.Handled = false;
                return;
            }

            // A record still without an ID after accept means the user was not created.
            if (control.DataDrivenInfo.ID == InfoBase.INVALID_ID)
                throw new ApplicationException("The Documents system failed to create the employee.");

            long? accountingID = null;
            // A nonzero employee ID on the state is used directly; otherwise it is looked up
            // through the integration mapping from the user ID.
            if (e.State.EmployeeID != 0L)
                accountingID = e.State.EmployeeID;
            else
                accountingID = IntegrationService.GetEvlaLinID("Employee", control.DataDrivenInfo.ID);

            // With no employee ID the user just saved is deleted; deletion errors are ignored and
            // the failure is reported by the exception.
            if (accountingID == null)
            {
                try
                {
                    if (control.DataDrivenInfo.ID != InfoBase.INVALID_ID)
                    {
                        IUserInfo userInfo =
                            UserMgmtSingleton.Session.GetUserByID(control.DataDrivenInfo.ID);
                        if (userInfo != null)
                        {
                            UserMgmtSingleton.Session.DeleteUser(userInfo);
                        }
                    }
                }
                catch (Exception)
                {
                }

                throw new ApplicationException("The accounting system failed to create the employee.");
            }

            // The state is replaced by the employee reloaded from the business core.
            e.State = new FormattedEmployee(EntityTranslator.Translate<Employee>(BusinessCoreService.GetEmployeeByID(accountingID.Value)));
        }

        void ICommitableView.Cancel()
        {
        }

        #region our form class

        /// <summary>
        /// Exposes the base form's protected button handlers so the outer view can run them.
        /// </summary>
        private class IntegratedDataDrivenControl : DataDrivenControlEx
        {
            public IntegratedDataDrivenControl() { }
            public void AcceptButtonClicked(object sender, EventArgs e)
            {
                AcceptButton_Click(sender, e);
            }

            public void CancelButtonClicked(object sender, EventArgs e)
            {
                CancelButton_Click(sender, e);
            }
        }

        #endregion our form class
    }
}
