/*
 * Dialog that edits an access control list role by role: a sorted list of roles on top and a
 * two-column grid below with one Allow checkbox per permission type from CrudTypes.Types. The
 * caller fills it through ISecurityEditView, calling LoadRoles before LoadAccessControlList,
 * because loading the list selects the first role and that selection fills the grid from the
 * stored list. Checkbox edits rebuild the stored list for the selected role and enable Save. The
 * Save button passes the current list to the Save event and disables itself again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Controls.Dialog;
using SourceGrid;

namespace CMS.Security.Ui.Forms {


  public class SecurityEditForm : CMSTitleForm, ISecurityEditView {


    #region members

    private Panel _panelEdit;
    private Panel _panelRoles;
    private ListBox _rolesListBox = null;
    private GroupBox _groupBoxRoles;

    private GroupBox _groupBoxPermissions;
    private Grid _permissionsGrid = null;

    /// <summary>
    /// Holds the list being edited; each edit replaces it with a new AccessControlList instead of
    /// changing it in place, and it stays null until LoadAccessControlList runs.
    /// </summary>
    private AccessControlList _acl = null;
    private object _aclLocker = new object();

    private Button _saveButton = null;
    #endregion

    #region ctors

    public SecurityEditForm() {
      InitializeComponent();
      CustomInitializeComponent();
    }

    #endregion

    #region ISecurityEditView implementation

    [field: NonSerialized]
    public event Action<AccessControlList> Save;

    #endregion

    #region CMS

    /// <summary>
    /// Builds the controls the designer code does not: the roles list box, the permissions grid
    /// with its header row and one row per permission type, and the Save and Close buttons taken
    /// from the inherited button control.
    /// </summary>
    private void CustomInitializeComponent () {

      this.Text = "Edit Permissions";

      titlePanel.Title = "Edit Permissions";
      titlePanel.Description = "Edit security permissions for this entity.";

      this.FormBorderStyle = FormBorderStyle.Sizable;

      //
      // Roles ListBox
      //
      {
        _rolesListBox = new ListBox();
        _rolesListBox.Dock = DockStyle.Fill;
        _groupBoxRoles.Controls.Add(_rolesListBox);
        _rolesListBox.SelectedIndexChanged += new EventHandler(OnRolesListSelectedIndexChanged);
      }

      //
      // Permissions Grid
      //   
      {
        _permissionsGrid = new Grid();

        _permissionsGrid.FixedRows = 1;
        _permissionsGrid.Dock = DockStyle.Fill;

        // Insert Header
        _permissionsGrid.Rows.Insert(0);

        //
        // Define first column
        //       
        _permissionsGrid.Columns.Insert(0);              
        _permissionsGrid[0, 0] = new SourceGrid.Cells.ColumnHeader("Permissions");
        _permissionsGrid[0, 0].View = SourceGrid.Cells.Views.ColumnHeader.Default;
        _permissionsGrid.Columns[0].Width = _permissionsGrid.Width / 2;
        _permissionsGrid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.EnableAutoSize | SourceGrid.AutoSizeMode.EnableStretch;

        //
        // Define second column       
        //       
        _permissionsGrid.Columns.Insert(1);

        SourceGrid.Cells.ColumnHeader header3 = new SourceGrid.Cells.ColumnHeader("Allow");
        _permissionsGrid[0, 1] = header3;
        _permissionsGrid.Columns[1].Width = _permissionsGrid.Width / 2;
        _permissionsGrid.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.EnableAutoSize | SourceGrid.AutoSizeMode.EnableStretch;

        //
        // configure grid contents
        //
        int i = 1;
        // Row 0 is the header, so permission rows start at 1; each row keeps the permission name
        // in its first cell's Tag, which OnPermissionsEdited reads back.
        foreach ( string permissionType in CrudTypes.Types ) {

          _permissionsGrid.Rows.Insert(i);
          _permissionsGrid[i, 0] = new SourceGrid.Cells.Cell(permissionType);
          _permissionsGrid[i, 0].Tag = permissionType;
          _permissionsGrid[i, 1] = new SourceGrid.Cells.CheckBox();
          _permissionsGrid[i, 1].Editor.Validated += new SourceGrid.CellContextEventHandler(OnPermissionsEdited);
          i++;

        }

        // After the loop the grid is set to five rows, the header plus four, and two columns.
        _permissionsGrid.Redim(5, 2);
          

        _groupBoxPermissions.BackColor = System.Drawing.Color.White;
        _groupBoxPermissions.Controls.Add(_permissionsGrid);

      }

      //
      // OK Button - use button2 from Title Panel
      //     
      {
        _saveButton = this.buttonControl.GetButton2();
        _saveButton.Visible = true;
        _saveButton.Text = "Save";
        _saveButton.Click += new EventHandler(OnSaveClicked);
        // Starts disabled; only a checkbox edit turns it on.
        _saveButton.Enabled = false;
      }


      //
      // Cancel Button - use button3 from Title Panel
      //
      {
        Button cancelButton = buttonControl.GetButton3();        
        cancelButton.Visible = true;
        cancelButton.Text = "Close";
        // Registered as the form's CancelButton, so the Escape key clicks it.
        this.CancelButton = cancelButton;
      }

    }

    /// <summary>
    /// When permissions list is changed, need to ensure
    /// the access control list is also updated.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnPermissionsEdited ( object sender, CellContextEventArgs e ) {

      try {

        // Enabled before any checks, so it turns on even when no role is selected and the method
        // returns early.
        _saveButton.Enabled = true;

        UserRoleListBoxItem userRoleListBoxItem = _rolesListBox.SelectedItem as UserRoleListBoxItem;
        if (userRoleListBoxItem == null) {
          return;
        }

        AccessControlEntry ace = null;
        foreach (AccessControlEntry a in _acl.Entries) {
          if (a.UserRoleId == userRoleListBoxItem.UserRole.ID) {
            ace = a;
            break;
          }
        }

        IList<string> permissions = new List<string>();
        // Every checkbox row is read, not just the edited one, so the role's new entry holds the
        // full set of checked permissions.
        for (int i = 1; i < _permissionsGrid.Rows.Count; i++) {

          string permission = _permissionsGrid[i, 0].Tag as string;

          bool permissionEnabled = (bool)_permissionsGrid[i, 1].Value;

          if (permissionEnabled) {
            permissions.Add(permission);
          }

        }

        // Example: if role 7 has no entry and only Read is checked, the new list is the old
        // entries plus (7, [Read]); if role 7 already has an entry, only that entry is swapped for
        // one with the new permissions, and the others keep their order.
        if (ace == null) {

          List<AccessControlEntry> aceList = new List<AccessControlEntry>(_acl.Entries);
          AccessControlEntry ace2 = new AccessControlEntry(userRoleListBoxItem.UserRole.ID, permissions);
          aceList.Add(ace2);
          _acl = new AccessControlList(new List<AccessControlEntry>(aceList));
        } else {
          List<AccessControlEntry> aceList = new List<AccessControlEntry>();
          foreach (AccessControlEntry a in _acl.Entries) {
            if (a.UserRoleId == ace.UserRoleId) {
              aceList.Add(new AccessControlEntry(ace.UserRoleId, permissions));
            } else {
              aceList.Add(a);
            }
          }
          _acl = new AccessControlList(aceList);
        }


      } catch (Exception ex) {
        // Errors are only logged, so a failed edit leaves the previous list in place with Save
        // enabled.
        CMSLogger.Logger.Error(ex);
      }

    }
    #endregion

    #region ISecurityEditView implementation

    /// <summary>
    /// Empties the role list and unchecks every permission row, leaving the header and the stored
    /// list untouched.
    /// </summary>
    public void Clear () {

      try {

        _rolesListBox.Items.Clear();
        for (int i = 1; i < _permissionsGrid.Rows.Count; i++) {
          _permissionsGrid[i, 1].Value = false;
        }

      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }

    }

    public void CloseView () {
      this.Close();
    }

    public void LoadRoles ( ArrayList userRoles ) {

      try {

        // Sorts the caller's ArrayList in place by role name; null entries sort first and are then
        // skipped.
        userRoles.Sort(new UserRoleNameComparer ());

        foreach (IUserRoleInfo userRoleInfo in userRoles) {
          if (userRoleInfo == null) {
            continue;
          }
          _rolesListBox.Items.Add(new UserRoleListBoxItem(userRoleInfo));
        }

      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }

    }

    public void LoadAccessControlList ( AccessControlList accessControlList ) {

      // The null check sits outside the try, so this exception reaches the caller while later
      // failures are only logged.
      if (accessControlList == null) {
        throw new ArgumentNullException("accessControlList");
      }

      try {
        _acl = accessControlList;
        if (_rolesListBox.Items.Count > 0) {
          // Selecting the first role fires OnRolesListSelectedIndexChanged, which reads _acl, so
          // the assignment above must come first.
          _rolesListBox.SelectedIndex = 0;
        }
        // Reset after the grid is filled, so a newly loaded list starts with Save off.
        _saveButton.Enabled = false;

      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }

    }




    #endregion




    #region events and event handlers

    /// <summary>
    /// Evt fired after form is created.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnHandleCreated(EventArgs e) {

      base.OnHandleCreated(e);

      // Code below is necessary because the grid does not resize its elements when form opens
      _permissionsGrid.Columns[0].Width = (_permissionsGrid.Width / 2) - 1;
      // For a grid 300 pixels wide, each column becomes 149.
      _permissionsGrid.Columns[1].Width = (_permissionsGrid.Width / 2) - 1;
      
    }

    private void OnSaveClicked ( object sender, EventArgs e ) {

      // With no subscriber nothing happens and the button stays enabled.
      if (this.Save == null) {
        return;
      }

      try {

        Save(_acl);
        // Only disabled after Save returns; if a handler throws, the error is logged and the
        // button stays on.
        _saveButton.Enabled = false;

      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }

    }

    private void OnRolesListSelectedIndexChanged ( object sender, EventArgs e ) {

      try {

        UserRoleListBoxItem userRoleListBoxItem = _rolesListBox.SelectedItem as UserRoleListBoxItem;
        if (userRoleListBoxItem == null) {
          return;
        }

        // if selected role is administrator, then do not allow permission editting
        bool readOnly = true;
        // The match is case-insensitive; for that role the grid is disabled, and for every other
        // role it is enabled.
        if (string.Compare(userRoleListBoxItem.UserRole.Name, "Administrator", true) == 0) {
          readOnly = false;
        }

        for (int i = 1; i < _permissionsGrid.Rows.Count; i++) {
          // Every box is cleared first, so a role with no entry shows all permissions unchecked.
          _permissionsGrid[i, 1].Value = false;
          _permissionsGrid.Enabled = readOnly;
        }

        AccessControlEntry ace = null;
        foreach (AccessControlEntry a in _acl.Entries) {
          if (a.UserRoleId == userRoleListBoxItem.UserRole.ID) {
            ace = a;
            break;
          }
        }

        int j = 1;
        // Row j matches the order rows were added in CustomInitializeComponent, which walked the
        // same CrudTypes.Types sequence.
        foreach (string permissionType in CrudTypes.Types) {

          // Each permission is tested on its own by passing a one-element array.
          bool permissionEnabled = (ace != null) && ace.HasPermission(new string [] {permissionType});          
          _permissionsGrid[j, 1].Value = permissionEnabled;
          j++;

        }


      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }

    }

    #endregion

    #region framework stuff

    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent() {
      this._panelRoles = new System.Windows.Forms.Panel();
      this._panelEdit = new System.Windows.Forms.Panel();
      this._groupBoxRoles = new System.Windows.Forms.GroupBox();
      this._groupBoxPermissions = new System.Windows.Forms.GroupBox();
      this.dialogPanel.SuspendLayout();
      this._panelRoles.SuspendLayout();
      this._panelEdit.SuspendLayout();
      this.SuspendLayout();
      // 
      // titlePanel
      // 
      this.titlePanel.Size = new System.Drawing.Size(643, 72);
      // 
      // buttonControl
      // 
      this.buttonControl.Location = new System.Drawing.Point(0, 362);
      this.buttonControl.Size = new System.Drawing.Size(643, 55);
      // 
      // dialogPanel
      // 
      this.dialogPanel.Controls.Add(this._panelEdit);
      this.dialogPanel.Controls.Add(this._panelRoles);
      this.dialogPanel.Size = new System.Drawing.Size(643, 290);
      // 
      // _panelRoles
      // 
      this._panelRoles.Controls.Add(this._groupBoxRoles);
      this._panelRoles.Dock = System.Windows.Forms.DockStyle.Top;
      this._panelRoles.Location = new System.Drawing.Point(0, 0);
      this._panelRoles.Name = "_panelRoles";
      this._panelRoles.Size = new System.Drawing.Size(643, 131);
      this._panelRoles.TabIndex = 0;
      // 
      // _panelEdit
      // 
      this._panelEdit.Controls.Add(this._groupBoxPermissions);
      this._panelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this._panelEdit.Location = new System.Drawing.Point(0, 131);
      this._panelEdit.Name = "_panelEdit";
      this._panelEdit.Size = new System.Drawing.Size(643, 159);
      this._panelEdit.TabIndex = 1;
      // 
      // _groupBoxRoles
      // 
      this._groupBoxRoles.Dock = System.Windows.Forms.DockStyle.Fill;
      this._groupBoxRoles.Location = new System.Drawing.Point(0, 0);
      this._groupBoxRoles.Name = "_groubBoxRoles";
      this._groupBoxRoles.Size = new System.Drawing.Size(643, 131);
      this._groupBoxRoles.TabIndex = 0;
      this._groupBoxRoles.TabStop = false;
      this._groupBoxRoles.Text = "Roles";
      // 
      // _groupBoxPermissions
      // 
      this._groupBoxPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
      this._groupBoxPermissions.Location = new System.Drawing.Point(0, 0);
      this._groupBoxPermissions.Name = "_groupBoxPermissions";
      this._groupBoxPermissions.Size = new System.Drawing.Size(643, 159);
      this._groupBoxPermissions.TabIndex = 0;
      this._groupBoxPermissions.TabStop = false;
      this._groupBoxPermissions.Text = "";
      // 
      // SecurityEditForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(643, 417);
      this.Name = "SecurityEditForm";
      this.Text = "SecurityEditForm";
      this.dialogPanel.ResumeLayout(false);
      this._panelRoles.ResumeLayout(false);
      this._panelEdit.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
    #region classed
    
    private class UserRoleListBoxItem {
      public IUserRoleInfo UserRole {
        get;
        private set;
      }

      public UserRoleListBoxItem ( IUserRoleInfo userRoleInfo ) {
        UserRole = userRoleInfo;
      }

      /// <summary>
      /// The ListBox shows this text, so each role appears by name, and a null role appears as an
      /// empty line.
      /// </summary>
      public override string ToString() {
        return (UserRole == null) ? string.Empty : UserRole.Name;      
      }
    }

    private class UserRoleNameComparer : IComparer {

      public int Compare ( object x, object y ) {

        IUserRoleInfo roleInfoX = x as IUserRoleInfo;
        IUserRoleInfo roleInfoY = y as IUserRoleInfo;

        // Nulls compare equal to each other and sort before any role; roles otherwise order by
        // Name using string.CompareTo.
        if (roleInfoX == null && roleInfoY == null) {
          return 0;
        } else if (roleInfoX == null) {
          return -1;
        } else if (roleInfoY == null) {
          return 1;
        } else {
          return roleInfoX.Name.CompareTo(roleInfoY.Name);
        }

      }

    }

    #endregion



  }

}
