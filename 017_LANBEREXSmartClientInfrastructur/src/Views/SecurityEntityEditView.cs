/*
 * Edits one security entity, either a user or a group, inside a tabbed view, then saves it
 * together with any groups or members whose links changed. CreateUser, CreateGroup or EditEntity
 * loads the role list, sets the entity and fills the tabs through OnUpdateData. The add and remove
 * button handlers change the entity's lists in memory and record each net link change in
 * modifiedAssociations. saveButton_Click validates, builds one update aggregate for each recorded
 * change plus one for the entity, sends them in a single background call and then closes the view.
 * SelfManage narrows the view to a password change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.DirectoryServices.AccountManagement;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// Picks between user and group layouts at runtime: user-only tabs and group-only tabs are
    /// shown or hidden per entity kind, and the shared Membership tab is always visible.
    /// </summary>
    [SmartPart]
    public class SecurityEntityEditView: BaseView
    {
        #region service dependancy 

        /// <summary>
        /// The four service properties are injected by the CompositeUI container and must be set
        /// before any of the create or edit methods is called, because those methods use them at
        /// once.
        /// </summary>
        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslator { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #endregion

        /// <summary>
        /// The entity under edit, replaced by each create or edit call and again after a save; a
        /// save that returns no aggregate leaves it null.
        /// </summary>
        private UISecurityEntity entity;
        /// <summary>
        /// One row per known role for the Roles grid, rebuilt by OnUpdateData for users only;
        /// saving reads the IsInRole flags from it.
        /// </summary>
        private IList<FormattedUserRole> allUserRoles;
        private IList<Role> allRoles;
        /// <summary>
        /// When true, the view only allows the current user to change their own password; see
        /// SelfManage and the save path.
        /// </summary>
        private bool _selfManage;

        /// <summary>
        /// Group names matched exactly against entity.Name; a match shows a warning and disables
        /// Save for that group.
        /// </summary>
        public string[] ProtectedGroups = { "Web Clients" };
        public SecurityEntityEditView()
        {
            InitializeComponent();

            // Binds each panel's Enabled to its checkbox, so unticking an authentication mode
            // greys out its fields without extra handlers.
            internalAuthPanel.DataBindings.Add("Enabled", chkInternalAuth, "Checked");
            windowsAuthPanel.DataBindings.Add("Enabled", chkWindowsAuth, "Checked");

            // Created here once per view, so link changes build up across add and remove clicks
            // until the view is closed.
            modifiedAssociations = new Dictionary<Guid, Tuple<UISecurityEntity, AssociationType>>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Must run before OnUpdateData, which projects allRoles into the Roles grid rows.
        /// </summary>
        private void InitData()
        {
            allRoles = ProfileService.FindRoles();
        }

        /// <summary>
        /// Runs every check and collects all errors at once instead of stopping at the first, so
        /// the user sees every problem in a single pass.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            bool result = base.ValidateChildren();
            // Strips trailing line breaks, such as those left by pasting, before the empty check,
            // so a name made only of line breaks counts as empty.
            userNameTextBox.Text = userNameTextBox.Text.TrimEnd('\r', '\n');
            if (entity.Inner is User)
            {
                if (string.IsNullOrEmpty(userNameTextBox.Text))
                {
                    ErrorProvider.SetError(userNameTextBox, "User name cannot be empty");
                    result = false;
                }

                if (!string.IsNullOrEmpty(emailIDTextEdit.Text))
                {
                    if(!IsEmailValid(emailIDTextEdit.Text))
                    {
                        ErrorProvider.SetError(emailIDTextEdit, "Email ID should be email format or empty");
                        result = false;
                    }
                    else
                    {
                        // Reached only for a well-formed address; the service is asked for another
                        // user with that email, passing this user's ID so the user's own record is
                        // not reported as a clash.
                        var otherUser = ProfileService.GetOtherUserOfSameEmailID((entity.Inner as User).UserID, emailIDTextEdit.Text);
                        if (otherUser != null)
                        {
                            ErrorProvider.SetError(emailIDTextEdit, "Email ID " + emailIDTextEdit.Text + " has been used by " + otherUser.UserName);
                            result = false;
                        }
                    }
                }

                // The match is checked whenever internal authentication is ticked, even when Reset
                // Password is off and the password is not saved.
                if (chkInternalAuth.Checked && passwordTextBox.Text != confirmPasswordTextBox.Text)
                {
                    ErrorProvider.SetError(confirmPasswordTextBox, "Confirm password must be the same as password");
                    result = false;
                }

                if (chkWindowsAuth.Checked)
                {
                    //validate the windows user account
                    try
                    {
                        // Constructing the identity from the UPN fails if the account cannot be
                        // resolved at that moment; any exception here marks the field invalid.
                        var user = new WindowsIdentity(userPrincipalNameTextBox.Text);
                    }
                    catch (Exception)
                    {
                        ErrorProvider.SetError(userPrincipalNameTextBox, "Cannot validate the selected Windows account at this moment");
                        result = false;
                    }
                }
            }
            else if (entity.Inner is Group && string.IsNullOrEmpty(groupNameTextEdit.Text))
            {
                ErrorProvider.SetError(groupNameTextEdit, "Group name cannot be empty");
                result = false;
            }

            return result;
        }

        #region Process Actions
        /// <summary>
        /// Returns false for null or empty input, and otherwise accepts whatever
        /// System.Net.Mail.MailAddress can parse; save also relies on the empty case to mark MFA as
        /// pending.
        /// </summary>
        internal bool IsEmailValid(string emailaddress)
        {
            if (string.IsNullOrEmpty(emailaddress))
                return false;

            try
            {
                var addr = new System.Net.Mail.MailAddress(emailaddress);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts a blank user; its UserID stays 0 until a save, so GetEntity returns null for it.
        /// </summary>
        public void CreateUser()
        {
            InitData();
            entity = new UISecurityEntity(new User());
            OnUpdateData();
        }

        public void CreateGroup()
        {
            InitData();
            entity = new UISecurityEntity(new Group());
            OnUpdateData();
        }

        /// <summary>
        /// Loads the entity by GUID from the profile service and translates it into the client-side
        /// form before the tabs are filled.
        /// </summary>
        public void EditEntity(Guid securityGuid)
        {
            InitData();
            var securityEntity = ProfileService.GetSecurityEntityBySID(securityGuid);
            entity = new UISecurityEntity(EntityTranslator.Translate<ISecurityEntity>(securityEntity));
            OnUpdateData();
        }

        public UISecurityEntity GetEntity()
        {
            // Returns null unless the entity is a user with a non-zero UserID or a group with a
            // non-zero GroupID. For example, a new user with UserID 0 gives null, and a group with
            // GroupID 5 gives the entity.
            if (entity == null ||
                ((!(entity.Inner is User) || (entity.Inner as User).UserID == 0)
                && (!(entity.Inner is Group) || (entity.Inner as Group).GroupID == 0))) return null;
            
            return entity;
        }

        /// <summary>
        /// Setting true makes the Membership, User and Roles tabs read-only through SetReadOnly,
        /// then makes the password and reset fields editable again so the user can still change the
        /// password.
        /// </summary>
        public bool SelfManage
        {
            get { return _selfManage; }
            set
            {
                if (_selfManage != value)
                {
                    _selfManage = value;

                    groupTabPage.PageEnabled = _selfManage;
                    SetReadOnly(membershipTabPage, _selfManage);
                    SetReadOnly(userTabPage, _selfManage);
                    SetReadOnly(rolesTabPage, _selfManage);
                    passwordTextBox.Properties.ReadOnly = confirmPasswordTextBox.Properties.ReadOnly = resetPasswordCheckEdit.Properties.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth-first: buttons are disabled, every GridView in a grid gets
        /// Editable set to the opposite of value, editors get ReadOnly, and then every child
        /// control is visited too.
        /// </summary>
        private void SetReadOnly(Control control, bool value)
        {
            if (control is BaseButton)
            {
                control.Enabled = false;
            }
            else if (control is GridControl)
            {
                (control as GridControl).ViewCollection.OfType<GridView>()
                    .ForEach(gv => gv.OptionsBehavior.Editable = !value);
            }
            else if (control is BaseEdit)
            {
                (control as BaseEdit).Properties.ReadOnly = value;
            }

            if (control.Controls.Count > 0)
            {
                foreach (Control c in control.Controls)
                {
                    SetReadOnly(c, value);
                }
            }
        }

        /// <summary>
        /// Fills the view from entity: sets tab visibility, points the binding sources at the
        /// entity's data and, for users, fills the authentication, MFA and role state.
        /// </summary>
        private void OnUpdateData()
        {
            groupTabPage.PageVisible = entity.Inner is Group;
            userTabPage.PageVisible = entity.Inner is User;
            membershipTabPage.PageVisible = true;
            rolesTabPage.PageVisible = entity.Inner is User;
            if (entity.Inner is Group)
            {
                // Warns once and disables Save for a protected group; the fields still load so the
                // group can be viewed.
                if (ProtectedGroups.Contains(entity.Name))
                {
                    MessageBox.Show("This is a system user group, therefore cannot be edited.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    saveButton.Enabled = false;
                }
                groupBindingSource.DataSource = entity.Inner;
                membersBindingSource.DataSource = entity.Members;
            }
            else if (entity.Inner is User)
            {
                User user = (User)entity.Inner;
                resetPasswordCheckEdit.Visible = user.UserID != 0;
                // Toggle and then set Checked so CheckedChanged runs for the final value and
                // passwordPanelControl.Enabled matches it. For an existing user starting
                // unchecked, Toggle sets it to true and Checked then sets it to false, so the
                // panel ends disabled. For a new user with UserID 0 it ends checked with the panel
                // enabled.
                resetPasswordCheckEdit.Toggle();
                resetPasswordCheckEdit.Checked = user.UserID == 0;
                chkInternalAuth.Checked = !user.NoInternalAuth;
                // Windows authentication counts as on when either a UPN or a SID is stored; the
                // UPN is shown directly, otherwise the SID is looked up in the directory to find
                // one.
                chkWindowsAuth.Checked = !string.IsNullOrEmpty(user.UPN) || !string.IsNullOrEmpty(user.SID);
                if (chkWindowsAuth.Checked)
                {
                    if (!string.IsNullOrWhiteSpace(user.UPN))
                    {
                        try
                        {
                            userPrincipalNameTextBox.Text = user.UPN;
                        }
                        catch (Exception)
                        {
                            ErrorProvider.SetError(userPrincipalNameTextBox, "Cannot verify this user account at this moment.");
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(user.SID))
                    {
                        try
                        {
                            var sid = new SecurityIdentifier(user.SID);
                            // A malformed SID or a failed directory lookup lands in the catch and
                            // shows an error, and the field stays empty.
                            userPrincipalNameTextBox.Text = DirectoryUtils.GetUpnFromSid(sid);
                        }
                        catch (Exception)
                        {
                            ErrorProvider.SetError(userPrincipalNameTextBox,
                                "Cannot verify the user account in the directory");
                        }
                    }
                }

                //set the value for MFAEmailTextBox textbox
                //set MFA check box and MFA related controls
                chkMFA.Checked = user.IsMFAActive();
                // A null MFA email from the service is shown as empty text.
                this.MFAEmailTextBox.Text = BusinessCoreService.GetMFAEmailByUserId(user.UserID) ?? string.Empty;

                userBindingSource.DataSource = user;
                // Builds one row for every role and flags the roles the user already holds. For
                // example, with roles A, B and C and a user holding only B, the flags are false,
                // true, false.
                allUserRoles = allRoles.Select(role => new FormattedUserRole(new UserRole(), ((User)entity.Inner).UserRoles.Any(ur => ur.RoleID == role.RoleID))
                {
                    Role = role,
                }).ToList();
                roleBindingSource.DataSource = allUserRoles;

                // Only an Administrator editing a non-system user can change the MFA checkbox;
                // otherwise it is greyed out.
                if (!user.IsSystem && BDPrincipal.GetCurrent().IsInRole("Administrator"))
                {
                    chkMFA.Enabled = true;
                    chkMFA.ForeColor = Color.FromArgb(32, 31, 53);
                }
                else
                {
                    chkMFA.Enabled = false;
                    chkMFA.ForeColor = Color.Gray;
                }
            }
            // The Membership tab lists the entity's parent groups for both users and groups.
            membershipBindingSource.DataSource = entity.MemberOfGroups;
        }


        /// <summary>
        /// Finds the employee linked to the user and returns the value of its first contact whose
        /// type is "Work Email". It returns empty text when there is no employee, no contacts or no
        /// such contact.
        /// </summary>
        internal string GetWorkEmail(User user)
        {
            string email = string.Empty;

            var employee = BusinessCoreService.GetEmployeeByUserID(user.UserID);         

            if (employee != null)
            {
                email = employee.Entity.Contacts?.FirstOrDefault(c => c.ContactType == "Work Email")?.Value;
            }

            return email ?? string.Empty;
        }

        /// <summary>
        /// Keeps the password fields usable only while Reset Password is ticked.
        /// </summary>
        private void resetPasswordCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            passwordPanelControl.Enabled = resetPasswordCheckEdit.Checked;
        }

        /// <summary>
        /// Shows a group icon or a user icon in the icon column of each Members row, based on the
        /// row's entity type.
        /// </summary>
        private void membersGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colIcon1)
            {
                var employee = membersGridView.GetRow(e.RowHandle) as UISecurityEntity;
                if (employee == null) return;

                if (employee.Inner is Group)
                {
                    e.RepositoryItem = groupIconButtonEdit;
                }
                else
                {
                    e.RepositoryItem = userIconButtonEdit;
                }
            }
        }

        /// <summary>
        /// Net pending link changes, keyed by the other entity's SecurityGuid. An add and a remove
        /// of the same entity cancel out: for example, removing group G records GroupRemovedFrom,
        /// and adding G back deletes the entry, so nothing about G is sent on save.
        /// </summary>
        private Dictionary<Guid, Tuple<UISecurityEntity, AssociationType>> modifiedAssociations;

        private void addGroupButton_Click(object sender, EventArgs e)
        {
            var target = new SelectSecurityEntityTarget
            {
                EntityTypeFilter = SecurityEntityType.Group,
                MultipleSelect = true
            };
            // Runs the selection dialog through the action catalog; the chosen entities come back
            // in target.SelectedEntities, and null means nothing was chosen.
            ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, target);
            if (target.SelectedEntities == null) return;

            foreach (var selectedEntity in target.SelectedEntities)
            {
                // Skips the entity itself and groups it already belongs to, so the list gets no
                // duplicates.
                if (Equals(entity, selectedEntity) || entity.MemberOfGroups.Contains(selectedEntity)) continue;

                entity.MemberOfGroups.Add(selectedEntity);
                // A pending removal of the same group is undone by deleting its entry. Otherwise a
                // new GroupAddedTo entry is recorded with the picked entity, whose member list is
                // later extended with this entity.
                if (modifiedAssociations.ContainsKey(selectedEntity.SecurityGuid))
                {
                    if (modifiedAssociations[selectedEntity.SecurityGuid].Item2 == AssociationType.GroupRemovedFrom)
                    {
                        modifiedAssociations.Remove(selectedEntity.SecurityGuid);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    modifiedAssociations[selectedEntity.SecurityGuid] = new Tuple<UISecurityEntity, AssociationType>(selectedEntity, AssociationType.GroupAddedTo);
                }
            }
        }


        private void removeGroupButton_Click(object sender, EventArgs e)
        {
            // The selected rows are copied to an array first, so removing items from the bound
            // list below cannot shift the row handles being read.
            var selectedEntities = memberOfGridView.GetSelectedRows().Select(h => memberOfGridView.GetRow(h) as UISecurityEntity).ToArray();
            for (int i = 0; i < selectedEntities.Length; i++)
            {
                var selectedEntity = selectedEntities[i];
                if (modifiedAssociations.ContainsKey(selectedEntity.SecurityGuid))
                {
                    // Removing a group that was added during this edit only deletes the pending
                    // add, and no server lookup is needed.
                    if (modifiedAssociations[selectedEntity.SecurityGuid].Item2 == AssociationType.GroupAddedTo)
                    {
                        modifiedAssociations.Remove(selectedEntity.SecurityGuid);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // For a group not yet touched, its current state is fetched from the service,
                    // because the save must send that group's full member list minus this entity.
                    // First throws if the lookup returns no matching aggregate.
                    var securityEntityAggregate = ProfileService.FindSecurityEntities(new SecurityEntityCriteria()
                    {
                        SecurityGuid = selectedEntity.SecurityGuid
                    }).First(a => a.SecurityEntity.SecurityGuid.Equals(selectedEntity.SecurityGuid));

                    var m = new UISecurityEntity(securityEntityAggregate.SecurityEntity);
                    // Copies the fetched members and parent groups into the client-side form so
                    // createAssociatedEntityUpdateAggregates can rebuild the lists from them.
                    new BindingList<UISecurityEntity>(securityEntityAggregate.Members.Select(mm => new UISecurityEntity(mm)).ToList()).ForEach(mm => m.Members.Add(mm));
                    new BindingList<UISecurityEntity>(securityEntityAggregate.MemberOf.Select(g => new UISecurityEntity(g)).ToList()).ForEach(g => m.MemberOfGroups.Add(g));
                    modifiedAssociations[m.SecurityGuid] = new Tuple<UISecurityEntity, AssociationType>(m, AssociationType.GroupRemovedFrom);
                }
                entity.MemberOfGroups.Remove(selectedEntity);
            }                        
        }

        /// <summary>
        /// Same flow as addGroupButton_Click but for a group's members, with no type filter, so
        /// both users and groups can be picked. Changes are recorded as AddedMember and undo a
        /// pending RemovedMember.
        /// </summary>
        private void addMemberButton_Click(object sender, EventArgs e)
        {
            var target = new SelectSecurityEntityTarget
            {
                MultipleSelect = true
            };
            ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, target);
            if (target.SelectedEntities == null) return;

            foreach (var selectedEntity in target.SelectedEntities)
            {
                if (entity.Members.Contains(selectedEntity) || Equals(entity, selectedEntity)) continue;

                entity.Members.Add(selectedEntity);
                if (modifiedAssociations.ContainsKey(selectedEntity.SecurityGuid))
                {
                    if (modifiedAssociations[selectedEntity.SecurityGuid].Item2 == AssociationType.RemovedMember)
                    {
                        modifiedAssociations.Remove(selectedEntity.SecurityGuid);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    modifiedAssociations[selectedEntity.SecurityGuid] = new Tuple<UISecurityEntity, AssociationType>(selectedEntity, AssociationType.AddedMember);
                }
            }
        }

        /// <summary>
        /// Mirrors removeGroupButton_Click for members: it undoes a pending AddedMember, or fetches
        /// the member's current state and records RemovedMember.
        /// </summary>
        private void removeMemberButton_Click(object sender, EventArgs e)
        {
            foreach (var selectedEntity in membersGridView.GetSelectedRows().Select(h => membersGridView.GetRow(h) as UISecurityEntity).ToArray())
            {
                if (modifiedAssociations.ContainsKey(selectedEntity.SecurityGuid))
                {
                    if (modifiedAssociations[selectedEntity.SecurityGuid].Item2 == AssociationType.AddedMember)
                    {
                        modifiedAssociations.Remove(selectedEntity.SecurityGuid);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    var securityEntityAggregate = ProfileService.FindSecurityEntities(new SecurityEntityCriteria()
                    {
                        SecurityGuid = selectedEntity.SecurityGuid
                    }).First(a => a.SecurityEntity.SecurityGuid.Equals(selectedEntity.SecurityGuid));

                    var m = new UISecurityEntity(securityEntityAggregate.SecurityEntity);
                    // Members may be null for a fetched entity, so it is copied only when present;
                    // MemberOf is copied without such a check.
                    if (securityEntityAggregate.Members != null)
                    {
                        new BindingList<UISecurityEntity>(securityEntityAggregate.Members.Select(mm => new UISecurityEntity(mm)).ToList()).ForEach(mm => m.Members.Add(mm));
                    }
                    new BindingList<UISecurityEntity>(securityEntityAggregate.MemberOf.Select(g => new UISecurityEntity(g)).ToList()).ForEach(g => m.MemberOfGroups.Add(g));
                    modifiedAssociations[m.SecurityGuid] = new Tuple<UISecurityEntity, AssociationType>(m, AssociationType.RemovedMember);
                }

                entity.Members.Remove(selectedEntity);                
            }           
        }

        /// <summary>
        /// Re-validates, locks Save while the call is running, and closes the view only after a
        /// save completes. An exception skips CloseView, but the finally block still turns Save
        /// back on.
        /// </summary>
        private async void saveButton_Click(object sender, EventArgs e)
        {
            if (!ValidateChildren()) return;

            //disable the save button while the change is being made
            saveButton.Enabled = false;

            try
            {
                // In self-manage mode only the password is sent, and only when Reset Password is
                // ticked; no other edit is saved.
                if (_selfManage)
                {
                    if (resetPasswordCheckEdit.Checked)
                    {
                        ProfileService.ChangePassword(passwordTextBox.Text);
                    }
                }
                else
                {
                    // The entity's own aggregate carries its parent group IDs; each item in
                    // MemberOfGroups is cast to Group to read GroupID.
                    var securityEntityUpdateAggregate = new SecurityEntityUpdateAggregate()
                    {
                        SecurityEntity = entity.Inner,
                        MemberOf = entity.MemberOfGroups.Select(g => (g.Inner as Group).GroupID).ToArray(),
                    };
                    // A member list is sent only for groups.
                    if (entity.Inner is Group && entity.Members != null)
                    {
                        securityEntityUpdateAggregate.Members = entity.Members.Select(en => en.SecurityGuid).ToArray();
                    }

                    var user = entity.Inner as User;
                    if (user != null)
                    {
                        // Sends the IDs of every ticked role as the full role set for the user.
                        if (allUserRoles != null)
                        {
                            long[] itemToadd = allUserRoles.Where(ur => ur.IsInRole).Select(ur => ur.RoleID).ToArray();
                            securityEntityUpdateAggregate.RoleIDs = itemToadd;
                        }

                        if (resetPasswordCheckEdit.Checked)
                        {
                            // The salt is the SecurityGuid, so a new user gets a GUID first and
                            // its stored hash matches the GUID saved with it.
                            if (user.SecurityGuid == Guid.Empty)
                                user.SecurityGuid = Guid.NewGuid();
                            var hash = ProfileService.ComputeSaltedHash(passwordTextBox.Text, user.SecurityGuid);
                            user.Password = hash;
                        }

                        // With Windows authentication off, both UPN and SID are cleared.
                        if (chkWindowsAuth.Checked)
                        {
                            user.UPN = userPrincipalNameTextBox.Text;
                            user.SID = null; //we don't set the SID property because we've already set the UPN
                        }
                        else
                        {
                            user.UPN = null;
                            user.SID = null;
                        }

                        // NoInternalAuth is the inverse of the Internal authentication checkbox.
                        user.NoInternalAuth = !chkInternalAuth.Checked;

                        //save user mfa preference
                        if (chkMFA.Checked)
                        {
                            // A ticked MFA box with an empty or unparseable MFA email gives
                            // Pending; a valid email gives Active; an unticked box gives Inactive.
                            if (!IsEmailValid(MFAEmailTextBox.Text.Trim()))
                            {
                                user.MFAStatus = (int)TMFAStatus.Pending;
                            }
                            else
                            {
                                user.MFAStatus = (int)TMFAStatus.Active;
                            }
                        }
                        else
                        {
                            user.MFAStatus = (int)TMFAStatus.Inactive;
                        }
                    }

                    // The edited entity's aggregate is added after all associated ones, so it is
                    // the last item in the batch. For example, two link changes give three
                    // aggregates, and the code reads result[2] as the saved entity.
                    var securityEntityUpdateAggregateList = createAssociatedEntityUpdateAggregates();
                    securityEntityUpdateAggregateList.Add(securityEntityUpdateAggregate);
                    // The service call runs on a worker thread via Task.Run, so the UI thread
                    // stays responsive; an empty result array gives null.
                    var securityEntityAggregate = await System.Threading.Tasks.Task.Run(() =>
                    {
                        var result = ProfileService.SaveSecurityEntities(securityEntityUpdateAggregateList.ToArray(), null);
                        return result.Length == 0 ? null : result[result.Length - 1];
                    });
                    // The returned aggregate is translated back into the entity, or the entity
                    // becomes null when the result was empty.
                    entity = securityEntityAggregate != null
                                 ? new UISecurityEntity(
                                       EntityTranslator.Translate<ISecurityEntity>(securityEntityAggregate))
                                 : null;
                }
            }
            finally 
            {
                //once save is complete, set the Save button to be enabled again, i.e. allow further saving changes
                saveButton.Enabled = true;
            }
            CloseView();
        }
        #endregion
        /// <summary>
        /// Turns every pending link change into an update aggregate for the other entity,
        /// rebuilding that entity's full member or parent list with this entity added or removed.
        /// </summary>
        private List<SecurityEntityUpdateAggregate> createAssociatedEntityUpdateAggregates()
        {
            var aggregates = new List<SecurityEntityUpdateAggregate>();
            modifiedAssociations.Distinct().ForEach(associatedEntity =>
            {
                // Writes the current time's tick count, as bytes, into each associated entity's
                // Timestamp property before it is sent.
                associatedEntity.Value.Item1.Inner.SetProperty("Timestamp", BitConverter.GetBytes(DateTime.Now.Ticks));
                var aggregate = new SecurityEntityUpdateAggregate()
                {
                    SecurityEntity = associatedEntity.Value.Item1.Inner
                };

                //logic to calculate if the member and groups has been added or removed
                if (associatedEntity.Value.Item2 == AssociationType.GroupAddedTo)
                {
                    //modify group, add member
                    aggregate.Members = associatedEntity.Value.Item1.Members.Select(member => member.SecurityGuid).ToArray();
                    // GroupAddedTo: the group's known members plus this entity. GroupRemovedFrom:
                    // the same members with this entity taken out, matched by SecurityGuid.
                    aggregate.Members = aggregate.Members.Append(entity.Inner.SecurityGuid).ToArray();
                }
                else if (associatedEntity.Value.Item2 == AssociationType.GroupRemovedFrom)
                {
                    //modify group, remove member
                    aggregate.Members = associatedEntity.Value.Item1.Members.Where(i => i.SecurityGuid != entity.SecurityGuid).Select(member => member.SecurityGuid).ToArray();                    
                }
                else if (associatedEntity.Value.Item2 == AssociationType.AddedMember)
                {
                    //modify member, add group
                    aggregate.MemberOf = associatedEntity.Value.Item1.MemberOfGroups.Select(g => (g.Inner as Group).GroupID).ToArray();
                    // AddedMember applies only while editing a group, so the cast to Group gives
                    // this group's ID to append to the member's parent list; RemovedMember filters
                    // this group out of that list.
                    aggregate.MemberOf = aggregate.MemberOf.Append((entity.Inner as Group).GroupID).ToArray();                    
                }
                else if (associatedEntity.Value.Item2 == AssociationType.RemovedMember)
                {
                    //modify member, remove group
                    aggregate.MemberOf = associatedEntity.Value.Item1.MemberOfGroups.Where(i => i.SecurityGuid != entity.SecurityGuid).Select(g => (g.Inner as Group).GroupID).ToArray();                    
                }

                aggregates.Add(aggregate);
            });
            return aggregates;
        }

        /// <summary>
        /// Closes without calling the service, so the in-memory list changes and pending
        /// associations are dropped with the view.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            CloseView();
        }     

        /// <summary>
        /// Opens the directory picker for a single user in the domain or the wider directory, and
        /// on OK writes the picked user's UPN into the field.
        /// </summary>
        private void userPrincipalNameTextBox_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (var dialog = new DirectoryObjectPickerDialog())
            {
                dialog.DefaultObjectTypes = ObjectTypes.Users;
                dialog.AllowedObjectTypes = ObjectTypes.Users;
                dialog.DefaultLocations = Locations.Domain;
                dialog.AllowedLocations = Locations.Domain | Locations.JoinedDomain | Locations.UsersContainer | Locations.EntireDirectory | Locations.GlobalCatalog | Locations.ExternallyTrustedDomains;
                dialog.MultiSelect = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    userPrincipalNameTextBox.EditValue = dialog.SelectedObject.Upn;
                }
            }
        }

        /// <summary>
        /// Only the MFA email label follows the checkbox; the MFA email box keeps the disabled
        /// state set in InitializeComponent.
        /// </summary>
        private void chkMFA_CheckedChanged(object sender, EventArgs e)
        {
            this.MFAEmailLabel.Enabled = (sender as CheckEdit).Checked;
        }

        #region Component Designer generated code

        private IContainer components;
        private XtraTabControl securityEntityTabControl;
        private XtraTabPage userTabPage;
        private XtraTabPage groupTabPage;
        private PanelControl windowsAuthPanel;
        private ButtonEdit userPrincipalNameTextBox;
        /// <summary>
        /// Bound to User at design time; OnUpdateData swaps in the actual user so the name, email
        /// and inactive fields edit it directly.
        /// </summary>
        private BindingSource userBindingSource;
        private System.Windows.Forms.Label label5;
        private LabelControl labelControl10;
        private CheckEdit chkWindowsAuth;
        private CheckEdit chkInternalAuth;
        private PanelControl internalAuthPanel;
        private PanelControl panelControl3;
        private CheckEdit resetPasswordCheckEdit;
        private LabelControl labelControl7;
        private TextEdit userNameTextBox;
        private PanelControl passwordPanelControl;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private TextEdit passwordTextBox;
        private TextEdit confirmPasswordTextBox;
        private PanelControl panelControl1;
        private LabelControl labelControl2;
        private TextEdit groupNameTextEdit;
        private SimpleButton removeGroupButton;
        private SimpleButton addGroupButton;
        private GridControl memberOfGridControl;
        private GridView memberOfGridView;
        private SimpleButton cancelButton;
        private SimpleButton saveButton;
        private XtraTabPage membershipTabPage;
        private XtraTabPage rolesTabPage;
        private LabelControl labelControl1;
        private GridControl roleGridControl;
        private BindingSource roleBindingSource;
        private GridView roleGridView;
        private GridColumn colIsInRole;
        private GridColumn colRoleName;
        private GridColumn colDescription;
        private RepositoryItemCheckEdit roleRepositoryItemCheckEdit;
        private BindingSource groupBindingSource;
        private BindingSource membershipBindingSource;
        private GridColumn colGroupName;
        private GridColumn colIcon;
        private LabelControl labelControl3;
        private GridControl membersGridControl;
        private GridView membersGridView;
        private GridColumn colIcon1;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private GridColumn colGroupName1;
        private SimpleButton removeMemberButton;
        private SimpleButton addMemberButton;
        private BindingSource membersBindingSource;
        private PersistentRepository persistentRepository1;
        private RepositoryItemButtonEdit userIconButtonEdit;
        private RepositoryItemButtonEdit groupIconButtonEdit;
        private CheckEdit inactiveCheckEdit;
        private PanelControl panelControl2;
        private ButtonEdit MFAEmailTextBox;
        private System.Windows.Forms.Label label1;
        private LabelControl MFAEmailLabel;
        private CheckEdit chkMFA;
        private LabelControl labelControl4;
        private TextEdit emailIDTextEdit;

        /// <summary>
        /// Disposes the designer container, and with it the binding sources and repository items
        /// registered in it, before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four tabs, the bottom Save and Cancel bar and their bindings. Names, emails
        /// and the inactive flag are bound to userBindingSource, the group name to
        /// groupBindingSource, and both grids use the shared icon editors from
        /// persistentRepository1. The name and email editors use a regex mask that rejects spaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SecurityEntityEditView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.securityEntityTabControl = new XtraTabControl();
            this.userTabPage = new XtraTabPage();
            this.labelControl4 = new LabelControl();
            this.emailIDTextEdit = new TextEdit();
            this.userBindingSource = new BindingSource(this.components);
            this.panelControl2 = new PanelControl();
            this.MFAEmailTextBox = new ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.MFAEmailLabel = new LabelControl();
            this.chkMFA = new CheckEdit();
            this.windowsAuthPanel = new PanelControl();
            this.userPrincipalNameTextBox = new ButtonEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.labelControl10 = new LabelControl();
            this.labelControl7 = new LabelControl();
            this.chkWindowsAuth = new CheckEdit();
            this.userNameTextBox = new TextEdit();
            this.chkInternalAuth = new CheckEdit();
            this.internalAuthPanel = new PanelControl();
            this.passwordPanelControl = new PanelControl();
            this.labelControl8 = new LabelControl();
            this.labelControl9 = new LabelControl();
            this.passwordTextBox = new TextEdit();
            this.confirmPasswordTextBox = new TextEdit();
            this.panelControl3 = new PanelControl();
            this.resetPasswordCheckEdit = new CheckEdit();
            this.groupTabPage = new XtraTabPage();
            this.removeMemberButton = new SimpleButton();
            this.addMemberButton = new SimpleButton();
            this.labelControl3 = new LabelControl();
            this.membersGridControl = new GridControl();
            this.membersBindingSource = new BindingSource(this.components);
            this.persistentRepository1 = new PersistentRepository(this.components);
            this.userIconButtonEdit = new RepositoryItemButtonEdit();
            this.groupIconButtonEdit = new RepositoryItemButtonEdit();
            this.membersGridView = new GridView();
            this.colIcon1 = new GridColumn();
            this.colGroupName1 = new GridColumn();
            this.repositoryItemButtonEdit1 = new RepositoryItemButtonEdit();
            this.labelControl2 = new LabelControl();
            this.groupNameTextEdit = new TextEdit();
            this.groupBindingSource = new BindingSource(this.components);
            this.membershipTabPage = new XtraTabPage();
            this.labelControl1 = new LabelControl();
            this.removeGroupButton = new SimpleButton();
            this.addGroupButton = new SimpleButton();
            this.memberOfGridControl = new GridControl();
            this.membershipBindingSource = new BindingSource(this.components);
            this.memberOfGridView = new GridView();
            this.colIcon = new GridColumn();
            this.colGroupName = new GridColumn();
            this.rolesTabPage = new XtraTabPage();
            this.roleGridControl = new GridControl();
            this.roleBindingSource = new BindingSource(this.components);
            this.roleGridView = new GridView();
            this.colIsInRole = new GridColumn();
            this.colRoleName = new GridColumn();
            this.colDescription = new GridColumn();
            this.roleRepositoryItemCheckEdit = new RepositoryItemCheckEdit();
            this.panelControl1 = new PanelControl();
            this.cancelButton = new SimpleButton();
            this.saveButton = new SimpleButton();
            this.inactiveCheckEdit = new CheckEdit();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.securityEntityTabControl)).BeginInit();
            this.securityEntityTabControl.SuspendLayout();
            this.userTabPage.SuspendLayout();
            ((ISupportInitialize)(this.emailIDTextEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.userBindingSource)).BeginInit();
            ((ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)(this.MFAEmailTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkMFA.Properties)).BeginInit();
            ((ISupportInitialize)(this.windowsAuthPanel)).BeginInit();
            this.windowsAuthPanel.SuspendLayout();
            ((ISupportInitialize)(this.userPrincipalNameTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkWindowsAuth.Properties)).BeginInit();
            ((ISupportInitialize)(this.userNameTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkInternalAuth.Properties)).BeginInit();
            ((ISupportInitialize)(this.internalAuthPanel)).BeginInit();
            this.internalAuthPanel.SuspendLayout();
            ((ISupportInitialize)(this.passwordPanelControl)).BeginInit();
            this.passwordPanelControl.SuspendLayout();
            ((ISupportInitialize)(this.passwordTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.confirmPasswordTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((ISupportInitialize)(this.resetPasswordCheckEdit.Properties)).BeginInit();
            this.groupTabPage.SuspendLayout();
            ((ISupportInitialize)(this.membersGridControl)).BeginInit();
            ((ISupportInitialize)(this.membersBindingSource)).BeginInit();
            ((ISupportInitialize)(this.userIconButtonEdit)).BeginInit();
            ((ISupportInitialize)(this.groupIconButtonEdit)).BeginInit();
            ((ISupportInitialize)(this.membersGridView)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((ISupportInitialize)(this.groupNameTextEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.groupBindingSource)).BeginInit();
            this.membershipTabPage.SuspendLayout();
            ((ISupportInitialize)(this.memberOfGridControl)).BeginInit();
            ((ISupportInitialize)(this.membershipBindingSource)).BeginInit();
            ((ISupportInitialize)(this.memberOfGridView)).BeginInit();
            this.rolesTabPage.SuspendLayout();
            ((ISupportInitialize)(this.roleGridControl)).BeginInit();
            ((ISupportInitialize)(this.roleBindingSource)).BeginInit();
            ((ISupportInitialize)(this.roleGridView)).BeginInit();
            ((ISupportInitialize)(this.roleRepositoryItemCheckEdit)).BeginInit();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.inactiveCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // securityEntityTabControl
            // 
            this.securityEntityTabControl.Dock = DockStyle.Fill;
            this.securityEntityTabControl.Location = new Point(5, 5);
            this.securityEntityTabControl.Name = "securityEntityTabControl";
            this.securityEntityTabControl.SelectedTabPage = this.userTabPage;
            this.securityEntityTabControl.Size = new Size(402, 394);
            this.securityEntityTabControl.TabIndex = 0;
            this.securityEntityTabControl.TabPages.AddRange(new XtraTabPage[] {
            this.userTabPage,
            this.groupTabPage,
            this.membershipTabPage,
            this.rolesTabPage});
            // 
            // userTabPage
            // 
            this.userTabPage.Controls.Add(this.labelControl4);
            this.userTabPage.Controls.Add(this.emailIDTextEdit);
            this.userTabPage.Controls.Add(this.panelControl2);
            this.userTabPage.Controls.Add(this.chkMFA);
            this.userTabPage.Controls.Add(this.windowsAuthPanel);
            this.userTabPage.Controls.Add(this.labelControl7);
            this.userTabPage.Controls.Add(this.chkWindowsAuth);
            this.userTabPage.Controls.Add(this.userNameTextBox);
            this.userTabPage.Controls.Add(this.chkInternalAuth);
            this.userTabPage.Controls.Add(this.internalAuthPanel);
            this.userTabPage.Name = "userTabPage";
            this.userTabPage.Size = new Size(396, 366);
            this.userTabPage.Text = "User";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(22, 44);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(42, 13);
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "Email ID:";
            // 
            // emailIDTextEdit
            // 
            this.emailIDTextEdit.DataBindings.Add(new Binding("EditValue", this.userBindingSource, "EmailID", true, DataSourceUpdateMode.OnPropertyChanged));
            this.emailIDTextEdit.Location = new Point(138, 41);
            this.emailIDTextEdit.Name = "emailIDTextEdit";
            this.emailIDTextEdit.Properties.Mask.EditMask = "[^ ]+";
            this.emailIDTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.emailIDTextEdit.Size = new Size(228, 20);
            this.emailIDTextEdit.TabIndex = 1;
            // 
            // userBindingSource
            // 
            this.userBindingSource.DataSource = typeof(User);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.MFAEmailTextBox);
            this.panelControl2.Controls.Add(this.label1);
            this.panelControl2.Controls.Add(this.MFAEmailLabel);
            this.panelControl2.Location = new Point(20, 303);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(367, 54);
            this.panelControl2.TabIndex = 9;
            // 
            // MFAEmailTextBox
            // 
            this.MFAEmailTextBox.Enabled = false;
            this.MFAEmailTextBox.Location = new Point(116, 7);
            this.MFAEmailTextBox.Name = "MFAEmailTextBox";
            this.MFAEmailTextBox.Size = new Size(228, 20);
            this.MFAEmailTextBox.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Location = new Point(113, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(243, 17);
            this.label1.TabIndex = 9;
            this.label1.Text = "Email address to get authentication code.";
            // 
            // MFAEmailLabel
            // 
            this.MFAEmailLabel.Enabled = false;
            this.MFAEmailLabel.Location = new Point(50, 10);
            this.MFAEmailLabel.Name = "MFAEmailLabel";
            this.MFAEmailLabel.Size = new Size(52, 13);
            this.MFAEmailLabel.TabIndex = 5;
            this.MFAEmailLabel.Text = "MFA Email:";
            // 
            // chkMFA
            // 
            this.chkMFA.Location = new Point(18, 278);
            this.chkMFA.Name = "chkMFA";
            this.chkMFA.Properties.Caption = "Multi-Factor Authentication";
            this.chkMFA.Size = new Size(171, 19);
            this.chkMFA.TabIndex = 8;
            this.chkMFA.CheckedChanged += new EventHandler(this.chkMFA_CheckedChanged);
            // 
            // windowsAuthPanel
            // 
            this.windowsAuthPanel.Controls.Add(this.userPrincipalNameTextBox);
            this.windowsAuthPanel.Controls.Add(this.label5);
            this.windowsAuthPanel.Controls.Add(this.labelControl10);
            this.windowsAuthPanel.Location = new Point(20, 207);
            this.windowsAuthPanel.Name = "windowsAuthPanel";
            this.windowsAuthPanel.Size = new Size(367, 63);
            this.windowsAuthPanel.TabIndex = 7;
            // 
            // userPrincipalNameTextBox
            // 
            this.userPrincipalNameTextBox.Location = new Point(116, 7);
            this.userPrincipalNameTextBox.Name = "userPrincipalNameTextBox";
            this.userPrincipalNameTextBox.Size = new Size(228, 20);
            this.userPrincipalNameTextBox.TabIndex = 10;
            this.userPrincipalNameTextBox.ButtonClick += new ButtonPressedEventHandler(this.userPrincipalNameTextBox_ButtonClick);
            // 
            // label5
            // 
            this.label5.Location = new Point(113, 30);
            this.label5.Name = "label5";
            this.label5.Size = new Size(243, 30);
            this.label5.TabIndex = 9;
            this.label5.Text = "Select the Microsoft Windows user associated with this employee.";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new Point(13, 10);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new Size(97, 13);
            this.labelControl10.TabIndex = 5;
            this.labelControl10.Text = "User principal name:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new Point(22, 18);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(55, 13);
            this.labelControl7.TabIndex = 3;
            this.labelControl7.Text = "User name:";
            // 
            // chkWindowsAuth
            // 
            this.chkWindowsAuth.Location = new Point(18, 182);
            this.chkWindowsAuth.Name = "chkWindowsAuth";
            this.chkWindowsAuth.Properties.Caption = "&Windows authentication";
            this.chkWindowsAuth.Size = new Size(144, 19);
            this.chkWindowsAuth.TabIndex = 6;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.DataBindings.Add(new Binding("EditValue", this.userBindingSource, "UserName", true, DataSourceUpdateMode.OnPropertyChanged));
            this.userNameTextBox.Location = new Point(138, 15);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Properties.Mask.EditMask = "[^ ]+";
            this.userNameTextBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.userNameTextBox.Size = new Size(228, 20);
            this.userNameTextBox.TabIndex = 0;
            // 
            // chkInternalAuth
            // 
            this.chkInternalAuth.Location = new Point(18, 70);
            this.chkInternalAuth.Name = "chkInternalAuth";
            this.chkInternalAuth.Properties.Caption = "&Internal authentication";
            this.chkInternalAuth.Size = new Size(137, 19);
            this.chkInternalAuth.TabIndex = 4;
            // 
            // internalAuthPanel
            // 
            this.internalAuthPanel.Controls.Add(this.passwordPanelControl);
            this.internalAuthPanel.Controls.Add(this.panelControl3);
            this.internalAuthPanel.Location = new Point(20, 95);
            this.internalAuthPanel.Name = "internalAuthPanel";
            this.internalAuthPanel.Size = new Size(367, 81);
            this.internalAuthPanel.TabIndex = 5;
            // 
            // passwordPanelControl
            // 
            this.passwordPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.passwordPanelControl.Controls.Add(this.labelControl8);
            this.passwordPanelControl.Controls.Add(this.labelControl9);
            this.passwordPanelControl.Controls.Add(this.passwordTextBox);
            this.passwordPanelControl.Controls.Add(this.confirmPasswordTextBox);
            this.passwordPanelControl.Dock = DockStyle.Fill;
            this.passwordPanelControl.Location = new Point(2, 25);
            this.passwordPanelControl.Name = "passwordPanelControl";
            this.passwordPanelControl.Size = new Size(363, 54);
            this.passwordPanelControl.TabIndex = 4;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new Point(50, 1);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(50, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "Password:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new Point(10, 27);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new Size(90, 13);
            this.labelControl9.TabIndex = 5;
            this.labelControl9.Text = "Confirm password:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new Point(116, 0);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Properties.PasswordChar = '*';
            this.passwordTextBox.Size = new Size(228, 20);
            this.passwordTextBox.TabIndex = 1;
            // 
            // confirmPasswordTextBox
            // 
            this.confirmPasswordTextBox.Location = new Point(116, 26);
            this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            this.confirmPasswordTextBox.Properties.PasswordChar = '*';
            this.confirmPasswordTextBox.Size = new Size(228, 20);
            this.confirmPasswordTextBox.TabIndex = 2;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.resetPasswordCheckEdit);
            this.panelControl3.Dock = DockStyle.Top;
            this.panelControl3.Location = new Point(2, 2);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(363, 23);
            this.panelControl3.TabIndex = 7;
            // 
            // resetPasswordCheckEdit
            // 
            this.resetPasswordCheckEdit.Location = new Point(114, 2);
            this.resetPasswordCheckEdit.Name = "resetPasswordCheckEdit";
            this.resetPasswordCheckEdit.Properties.Caption = "Reset Password";
            this.resetPasswordCheckEdit.Size = new Size(161, 19);
            this.resetPasswordCheckEdit.TabIndex = 0;
            this.resetPasswordCheckEdit.CheckedChanged += new EventHandler(this.resetPasswordCheckEdit_CheckedChanged);
            // 
            // groupTabPage
            // 
            this.groupTabPage.Controls.Add(this.removeMemberButton);
            this.groupTabPage.Controls.Add(this.addMemberButton);
            this.groupTabPage.Controls.Add(this.labelControl3);
            this.groupTabPage.Controls.Add(this.membersGridControl);
            this.groupTabPage.Controls.Add(this.labelControl2);
            this.groupTabPage.Controls.Add(this.groupNameTextEdit);
            this.groupTabPage.Name = "groupTabPage";
            this.groupTabPage.Size = new Size(396, 366);
            this.groupTabPage.Text = "Group";
            // 
            // removeMemberButton
            // 
            this.removeMemberButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.removeMemberButton.Location = new Point(302, 234);
            this.removeMemberButton.Name = "removeMemberButton";
            this.removeMemberButton.Size = new Size(75, 23);
            this.removeMemberButton.TabIndex = 23;
            this.removeMemberButton.Text = "Remove";
            this.removeMemberButton.Click += new EventHandler(this.removeMemberButton_Click);
            // 
            // addMemberButton
            // 
            this.addMemberButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addMemberButton.Location = new Point(221, 234);
            this.addMemberButton.Name = "addMemberButton";
            this.addMemberButton.Size = new Size(75, 23);
            this.addMemberButton.TabIndex = 22;
            this.addMemberButton.Text = "Add...";
            this.addMemberButton.Click += new EventHandler(this.addMemberButton_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(22, 50);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(47, 13);
            this.labelControl3.TabIndex = 21;
            this.labelControl3.Text = "Members:";
            // 
            // membersGridControl
            // 
            this.membersGridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.membersGridControl.DataSource = this.membersBindingSource;
            this.membersGridControl.ExternalRepository = this.persistentRepository1;
            this.membersGridControl.Location = new Point(20, 69);
            this.membersGridControl.MainView = this.membersGridView;
            this.membersGridControl.Name = "membersGridControl";
            this.membersGridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.membersGridControl.Size = new Size(357, 159);
            this.membersGridControl.TabIndex = 20;
            this.membersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.membersGridView});
            // 
            // membersBindingSource
            // 
            this.membersBindingSource.DataSource = typeof(UISecurityEntity);
            // 
            // persistentRepository1
            // 
            this.persistentRepository1.Items.AddRange(new RepositoryItem[] {
            this.userIconButtonEdit,
            this.groupIconButtonEdit});
            // 
            // userIconButtonEdit
            // 
            this.userIconButtonEdit.AutoHeight = false;
            editorButtonImageOptions1.Image = ((Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.userIconButtonEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.userIconButtonEdit.Name = "userIconButtonEdit";
            this.userIconButtonEdit.ReadOnly = true;
            this.userIconButtonEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // groupIconButtonEdit
            // 
            editorButtonImageOptions2.Image = ((Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            this.groupIconButtonEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.groupIconButtonEdit.Name = "groupIconButtonEdit";
            this.groupIconButtonEdit.ReadOnly = true;
            this.groupIconButtonEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // membersGridView
            // 
            this.membersGridView.Columns.AddRange(new GridColumn[] {
            this.colIcon1,
            this.colGroupName1});
            this.membersGridView.FocusRectStyle = DrawFocusRectStyle.None;
            this.membersGridView.GridControl = this.membersGridControl;
            this.membersGridView.Name = "membersGridView";
            this.membersGridView.OptionsCustomization.AllowFilter = false;
            this.membersGridView.OptionsDetail.EnableMasterViewMode = false;
            this.membersGridView.OptionsDetail.ShowDetailTabs = false;
            this.membersGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.membersGridView.OptionsFilter.AllowMRUFilterList = false;
            this.membersGridView.OptionsMenu.EnableColumnMenu = false;
            this.membersGridView.OptionsMenu.EnableFooterMenu = false;
            this.membersGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.membersGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.membersGridView.OptionsSelection.MultiSelect = true;
            this.membersGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.membersGridView.OptionsView.ShowColumnHeaders = false;
            this.membersGridView.OptionsView.ShowDetailButtons = false;
            this.membersGridView.OptionsView.ShowGroupPanel = false;
            this.membersGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.membersGridView.OptionsView.ShowIndicator = false;
            this.membersGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.membersGridView.RowHeight = 24;
            this.membersGridView.CustomRowCellEdit += new CustomRowCellEditEventHandler(this.membersGridView_CustomRowCellEdit);
            // 
            // colIcon1
            // 
            this.colIcon1.ColumnEdit = this.groupIconButtonEdit;
            this.colIcon1.Name = "colIcon1";
            this.colIcon1.OptionsColumn.FixedWidth = true;
            this.colIcon1.Visible = true;
            this.colIcon1.VisibleIndex = 0;
            this.colIcon1.Width = 24;
            // 
            // colGroupName1
            // 
            this.colGroupName1.FieldName = "Name";
            this.colGroupName1.Name = "colGroupName1";
            this.colGroupName1.OptionsColumn.AllowEdit = false;
            this.colGroupName1.Visible = true;
            this.colGroupName1.VisibleIndex = 1;
            this.colGroupName1.Width = 280;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(22, 18);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(62, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Group name:";
            // 
            // groupNameTextEdit
            // 
            this.groupNameTextEdit.DataBindings.Add(new Binding("EditValue", this.groupBindingSource, "GroupName", true));
            this.groupNameTextEdit.Location = new Point(138, 15);
            this.groupNameTextEdit.Name = "groupNameTextEdit";
            this.groupNameTextEdit.Size = new Size(228, 20);
            this.groupNameTextEdit.TabIndex = 4;
            // 
            // groupBindingSource
            // 
            this.groupBindingSource.DataSource = typeof(Group);
            // 
            // membershipTabPage
            // 
            this.membershipTabPage.Controls.Add(this.labelControl1);
            this.membershipTabPage.Controls.Add(this.removeGroupButton);
            this.membershipTabPage.Controls.Add(this.addGroupButton);
            this.membershipTabPage.Controls.Add(this.memberOfGridControl);
            this.membershipTabPage.Name = "membershipTabPage";
            this.membershipTabPage.Size = new Size(396, 366);
            this.membershipTabPage.Text = "Membership";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(20, 17);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(55, 13);
            this.labelControl1.TabIndex = 19;
            this.labelControl1.Text = "Member of:";
            // 
            // removeGroupButton
            // 
            this.removeGroupButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.removeGroupButton.Location = new Point(302, 235);
            this.removeGroupButton.Name = "removeGroupButton";
            this.removeGroupButton.Size = new Size(75, 23);
            this.removeGroupButton.TabIndex = 18;
            this.removeGroupButton.Text = "Remove";
            this.removeGroupButton.Click += new EventHandler(this.removeGroupButton_Click);
            // 
            // addGroupButton
            // 
            this.addGroupButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addGroupButton.Location = new Point(221, 235);
            this.addGroupButton.Name = "addGroupButton";
            this.addGroupButton.Size = new Size(75, 23);
            this.addGroupButton.TabIndex = 17;
            this.addGroupButton.Text = "Add...";
            this.addGroupButton.Click += new EventHandler(this.addGroupButton_Click);
            // 
            // memberOfGridControl
            // 
            this.memberOfGridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.memberOfGridControl.DataSource = this.membershipBindingSource;
            this.memberOfGridControl.ExternalRepository = this.persistentRepository1;
            this.memberOfGridControl.Location = new Point(20, 36);
            this.memberOfGridControl.MainView = this.memberOfGridView;
            this.memberOfGridControl.Name = "memberOfGridControl";
            this.memberOfGridControl.Size = new Size(357, 193);
            this.memberOfGridControl.TabIndex = 16;
            this.memberOfGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.memberOfGridView});
            // 
            // membershipBindingSource
            // 
            this.membershipBindingSource.DataSource = typeof(UISecurityEntity);
            // 
            // memberOfGridView
            // 
            this.memberOfGridView.Columns.AddRange(new GridColumn[] {
            this.colIcon,
            this.colGroupName});
            this.memberOfGridView.FocusRectStyle = DrawFocusRectStyle.None;
            this.memberOfGridView.GridControl = this.memberOfGridControl;
            this.memberOfGridView.Name = "memberOfGridView";
            this.memberOfGridView.OptionsBehavior.Editable = false;
            this.memberOfGridView.OptionsCustomization.AllowFilter = false;
            this.memberOfGridView.OptionsDetail.EnableMasterViewMode = false;
            this.memberOfGridView.OptionsDetail.ShowDetailTabs = false;
            this.memberOfGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.memberOfGridView.OptionsFilter.AllowMRUFilterList = false;
            this.memberOfGridView.OptionsMenu.EnableColumnMenu = false;
            this.memberOfGridView.OptionsMenu.EnableFooterMenu = false;
            this.memberOfGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.memberOfGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.memberOfGridView.OptionsSelection.MultiSelect = true;
            this.memberOfGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.memberOfGridView.OptionsView.ShowColumnHeaders = false;
            this.memberOfGridView.OptionsView.ShowDetailButtons = false;
            this.memberOfGridView.OptionsView.ShowGroupPanel = false;
            this.memberOfGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.memberOfGridView.OptionsView.ShowIndicator = false;
            this.memberOfGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.memberOfGridView.RowHeight = 24;
            // 
            // colIcon
            // 
            this.colIcon.ColumnEdit = this.groupIconButtonEdit;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 25;
            // 
            // colGroupName
            // 
            this.colGroupName.FieldName = "Name";
            this.colGroupName.Name = "colGroupName";
            this.colGroupName.OptionsColumn.AllowEdit = false;
            this.colGroupName.Visible = true;
            this.colGroupName.VisibleIndex = 1;
            this.colGroupName.Width = 330;
            // 
            // rolesTabPage
            // 
            this.rolesTabPage.Controls.Add(this.roleGridControl);
            this.rolesTabPage.Name = "rolesTabPage";
            this.rolesTabPage.Size = new Size(396, 366);
            this.rolesTabPage.Text = "Roles";
            // 
            // roleGridControl
            // 
            this.roleGridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.roleGridControl.DataSource = this.roleBindingSource;
            this.roleGridControl.Location = new Point(17, 16);
            this.roleGridControl.MainView = this.roleGridView;
            this.roleGridControl.Name = "roleGridControl";
            this.roleGridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.roleRepositoryItemCheckEdit});
            this.roleGridControl.Size = new Size(370, 237);
            this.roleGridControl.TabIndex = 1;
            this.roleGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.roleGridView});
            // 
            // roleBindingSource
            // 
            this.roleBindingSource.AllowNew = false;
            // 
            // roleGridView
            // 
            this.roleGridView.Columns.AddRange(new GridColumn[] {
            this.colIsInRole,
            this.colRoleName,
            this.colDescription});
            this.roleGridView.GridControl = this.roleGridControl;
            this.roleGridView.Name = "roleGridView";
            this.roleGridView.OptionsDetail.EnableMasterViewMode = false;
            this.roleGridView.OptionsView.ShowGroupPanel = false;
            this.roleGridView.OptionsView.ShowIndicator = false;
            // 
            // colIsInRole
            // 
            this.colIsInRole.Caption = "RoleName";
            this.colIsInRole.FieldName = "IsInRole";
            this.colIsInRole.Name = "colIsInRole";
            this.colIsInRole.OptionsColumn.FixedWidth = true;
            this.colIsInRole.OptionsColumn.ShowCaption = false;
            this.colIsInRole.Visible = true;
            this.colIsInRole.VisibleIndex = 0;
            this.colIsInRole.Width = 32;
            // 
            // colRoleName
            // 
            this.colRoleName.AppearanceCell.Options.UseTextOptions = true;
            this.colRoleName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colRoleName.Caption = "Role name";
            this.colRoleName.FieldName = "RoleName";
            this.colRoleName.Name = "colRoleName";
            this.colRoleName.OptionsColumn.AllowEdit = false;
            this.colRoleName.OptionsColumn.FixedWidth = true;
            this.colRoleName.Visible = true;
            this.colRoleName.VisibleIndex = 1;
            this.colRoleName.Width = 146;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 394;
            // 
            // roleRepositoryItemCheckEdit
            // 
            this.roleRepositoryItemCheckEdit.Appearance.Options.UseTextOptions = true;
            this.roleRepositoryItemCheckEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.roleRepositoryItemCheckEdit.AutoHeight = false;
            this.roleRepositoryItemCheckEdit.Caption = "Check";
            this.roleRepositoryItemCheckEdit.Name = "roleRepositoryItemCheckEdit";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cancelButton);
            this.panelControl1.Controls.Add(this.saveButton);
            this.panelControl1.Controls.Add(this.inactiveCheckEdit);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(5, 399);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(402, 40);
            this.panelControl1.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new Point(322, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveButton.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.saveButton.Appearance.Options.UseFont = true;
            this.saveButton.Location = new Point(241, 8);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // inactiveCheckEdit
            // 
            this.inactiveCheckEdit.DataBindings.Add(new Binding("EditValue", this.userBindingSource, "Inactive", true));
            this.inactiveCheckEdit.Location = new Point(19, 10);
            this.inactiveCheckEdit.Name = "inactiveCheckEdit";
            this.inactiveCheckEdit.Properties.Caption = "&Inactive";
            this.inactiveCheckEdit.Size = new Size(77, 19);
            this.inactiveCheckEdit.TabIndex = 0;
            // 
            // SecurityEntityEditView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.securityEntityTabControl);
            this.Controls.Add(this.panelControl1);
            this.MinimumSize = new Size(412, 424);
            this.Name = "SecurityEntityEditView";
            this.Padding = new Padding(5);
            this.Size = new Size(412, 444);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.securityEntityTabControl)).EndInit();
            this.securityEntityTabControl.ResumeLayout(false);
            this.userTabPage.ResumeLayout(false);
            this.userTabPage.PerformLayout();
            ((ISupportInitialize)(this.emailIDTextEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.userBindingSource)).EndInit();
            ((ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((ISupportInitialize)(this.MFAEmailTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.chkMFA.Properties)).EndInit();
            ((ISupportInitialize)(this.windowsAuthPanel)).EndInit();
            this.windowsAuthPanel.ResumeLayout(false);
            this.windowsAuthPanel.PerformLayout();
            ((ISupportInitialize)(this.userPrincipalNameTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.chkWindowsAuth.Properties)).EndInit();
            ((ISupportInitialize)(this.userNameTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.chkInternalAuth.Properties)).EndInit();
            ((ISupportInitialize)(this.internalAuthPanel)).EndInit();
            this.internalAuthPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.passwordPanelControl)).EndInit();
            this.passwordPanelControl.ResumeLayout(false);
            this.passwordPanelControl.PerformLayout();
            ((ISupportInitialize)(this.passwordTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.confirmPasswordTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((ISupportInitialize)(this.resetPasswordCheckEdit.Properties)).EndInit();
            this.groupTabPage.ResumeLayout(false);
            this.groupTabPage.PerformLayout();
            ((ISupportInitialize)(this.membersGridControl)).EndInit();
            ((ISupportInitialize)(this.membersBindingSource)).EndInit();
            ((ISupportInitialize)(this.userIconButtonEdit)).EndInit();
            ((ISupportInitialize)(this.groupIconButtonEdit)).EndInit();
            ((ISupportInitialize)(this.membersGridView)).EndInit();
            ((ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((ISupportInitialize)(this.groupNameTextEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.groupBindingSource)).EndInit();
            this.membershipTabPage.ResumeLayout(false);
            this.membershipTabPage.PerformLayout();
            ((ISupportInitialize)(this.memberOfGridControl)).EndInit();
            ((ISupportInitialize)(this.membershipBindingSource)).EndInit();
            ((ISupportInitialize)(this.memberOfGridView)).EndInit();
            this.rolesTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.roleGridControl)).EndInit();
            ((ISupportInitialize)(this.roleBindingSource)).EndInit();
            ((ISupportInitialize)(this.roleGridView)).EndInit();
            ((ISupportInitialize)(this.roleRepositoryItemCheckEdit)).EndInit();
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.inactiveCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
