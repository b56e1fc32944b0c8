/*
 * Options tab that shows iManage integration settings in WinForms and DevExpress editors and
 * writes them back through a session object. LoadSettings resolves that session into iManSession,
 * and SaveSettings, the credential test and the cache reload all use it, so LoadSettings has to
 * run first or those paths hit a null field. Template and ownership pickers are filled and enabled
 * only when the session holds a user token; otherwise they stay disabled. Editor change events
 * enable the host options form's third button, and clicking the visible-fields box opens a picker
 * dialog whose choices are joined back into that box.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.Options;
using CMS.Ui.Util;
using DevExpress.XtraEditors.Repository;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Consts;
using nVentive.Umbrella.Extensions;

#endregion

namespace iManage.Jalravel.Client.Views
{
  public class iManageConfigurationConfigTab : AiManageOptionsTab
  {
    /// <summary>
    /// Returned by IsDirty and reset to false by EnableDirtyCheck; no line shown here sets it to
    /// true.
    /// </summary>
    private bool isDirty;
    /// <summary>
    /// Value last read from the visible-fields config key in LoadSettings; starts empty so the text
    /// box stays blank until a stored value exists.
    /// </summary>
    private string documentVisibleFields = "";
    /// <summary>
    /// Assigned only in LoadSettings, and stays null until then.
    /// </summary>
    private IiManageInterface iManSession;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label adminUserLabel;
    private System.Windows.Forms.TextBox adminUserTextBox;
    private System.Windows.Forms.TextBox adminPasswordTextBox;
    private System.Windows.Forms.Label adminPasswordLabel;
    private System.Windows.Forms.Label loginLabel;
    private System.Windows.Forms.CheckBox combineClientAndEntityCheckBox;
    private System.Windows.Forms.Label clientTemplateLabel;
    private System.Windows.Forms.Label entityTemplateLabel;
    private System.Windows.Forms.Label libraryTemplateLabel;
    private DevExpress.XtraEditors.LookUpEdit clientTemplateLookUpEdit;
    private DevExpress.XtraEditors.LookUpEdit entityTemplateLookUpEdit;
    private DevExpress.XtraEditors.SimpleButton testiManageAdminButton;
    private System.Windows.Forms.CheckBox clientWorkspaceCreationCheckBox;
    private System.Windows.Forms.CheckBox matterWorkspaceCreationCheckBox;
    private DevExpress.XtraEditors.SimpleButton refreshCacheButton;
    private DevExpress.XtraEditors.LookUpEdit prospectTemplateLookUpEdit;
    private DevExpress.XtraEditors.LookUpEdit conflictCheckTemplateLookUpEdit;
    private System.Windows.Forms.Label label5;
    private DevExpress.XtraEditors.SearchLookUpEdit workspaceOwnershipLookUpEdit;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.NumericUpDown refreshTokenNumericUpDown;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox documentVisibleTextBox;
    private System.Windows.Forms.Label label4;

    /// <summary>
    /// Builds the controls only; nothing is read from configuration until LoadSettings runs.
    /// </summary>
    public iManageConfigurationConfigTab()
    {
      InitializeComponent();
    }

    public override string TabName =>
      "Configuration";

    #region IOptionTab Members

    public event DirtyEventHandler DirtyEventHandler;

    /// <summary>
    /// Marks the tab as a super-user page for the options host.
    /// </summary>
    public OptionsTabType GetOptionsTabType()
    {
      return OptionsTabType.SuperUser;
    }

    public string GetTabDescription()
    {
      return "Configuration";
    }

    public string GetTabName()
    {
      return "Configuration";
    }

    public string GetTabTooltip()
    {
      return "Settings Configuration";
    }

    /// <summary>
    /// Does no setup and always reports success; the real loading happens in LoadSettings.
    /// </summary>
    public bool Initialise()
    {
      return true;
    }

    #endregion

    #region Dirty Checking

    /// <summary>
    /// Only the admin user, admin password and visible-fields boxes feed setDirty; every other
    /// editor only enables the apply button. C# events keep each subscription, so calling this
    /// twice without DisableDirtyCheck runs every handler twice per change.
    /// </summary>
    public override void EnableDirtyCheck()
    {
      isDirty = false;

      adminPasswordTextBox.TextChanged += setDirty;
      adminUserTextBox.TextChanged += setDirty;
      documentVisibleTextBox.TextChanged += setDirty;
      adminPasswordTextBox.TextChanged += EnableApplyButton;
      adminUserTextBox.TextChanged += EnableApplyButton;
      clientWorkspaceCreationCheckBox.CheckedChanged += EnableApplyButton;
      matterWorkspaceCreationCheckBox.CheckedChanged += EnableApplyButton;
      combineClientAndEntityCheckBox.CheckedChanged += EnableApplyButton;
      clientTemplateLookUpEdit.TextChanged += EnableApplyButton;
      entityTemplateLookUpEdit.TextChanged += EnableApplyButton;
      prospectTemplateLookUpEdit.TextChanged += EnableApplyButton;
      conflictCheckTemplateLookUpEdit.TextChanged += EnableApplyButton;
      workspaceOwnershipLookUpEdit.TextChanged += EnableApplyButton;
      refreshTokenNumericUpDown.ValueChanged += EnableApplyButton;
      documentVisibleTextBox.TextChanged += EnableApplyButton;
    }

    /// <summary>
    /// Removes just the two admin-box setDirty subscriptions; the visible-fields setDirty handler
    /// and all EnableApplyButton subscriptions stay attached.
    /// </summary>
    public override void DisableDirtyCheck()
    {
      adminPasswordTextBox.TextChanged -= setDirty;
      adminUserTextBox.TextChanged -= setDirty;
    }

    /// <summary>
    /// Acts only when the tab sits inside a CMSOptionsForm; hosted anywhere else, a change has no
    /// visible effect.
    /// </summary>
    public override void EnableApplyButton(object sender, EventArgs e)
    {
      if (ParentForm != null && ParentForm is CMS.Ui.Options.Form.CMSOptionsForm)
        (ParentForm as CMS.Ui.Options.Form.CMSOptionsForm).ButtonControl.GetButton3().Enabled = true;
    }

    #endregion

    /// <summary>
    /// Loading settings
    /// </summary>
    public override void LoadSettings()
    {
      // Any failure is logged and swallowed, so editors keep whatever values were set before the
      // exception.
      try
      {
        iManSession = SessionResolver.Resolve<IiManageInterface>("iManageMgmtSession");

        // Computed from the text present before the stored credentials are loaded; the TextChanged
        // handler wired in InitializeComponent recomputes it when the lines below fill the boxes.
        testiManageAdminButton.Enabled = (adminUserTextBox.Text != string.Empty && adminPasswordTextBox.Text != string.Empty);

        clientWorkspaceCreationCheckBox.Checked = iManSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_WORKSPACE_CLIENT_CREATE, false);
        matterWorkspaceCreationCheckBox.Checked = iManSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_WORKSPACE_MATTER_CREATE, false);
        combineClientAndEntityCheckBox.Checked = iManSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_COMBINE_CLIENT_ENTITY_WORKSPACES, false);

        string adminUser = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINUSER, "");
        // The stored password is kept encrypted and is decrypted through the session only for
        // display.
        string encryptedPassword = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINPASSWORD, "");
        documentVisibleFields = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, "");

        // Empty stored values leave the boxes as they are instead of clearing them.
        if (adminUser != String.Empty)
          adminUserTextBox.Text = adminUser;
        if (encryptedPassword != String.Empty)
        {
          string val = iManSession.Decrypt(encryptedPassword);
          adminPasswordTextBox.Text = val;
        }
        if (documentVisibleFields != String.Empty)
          documentVisibleTextBox.Text = documentVisibleFields;

        // A null token leaves the template and ownership editors disabled and unbound, and also
        // skips loading the token-renewal interval.
        if (iManSession.GetUseriManageToken() != null)
        {
          clientTemplateLookUpEdit.Enabled = true;
          entityTemplateLookUpEdit.Enabled = true;
          prospectTemplateLookUpEdit.Enabled = true;
          conflictCheckTemplateLookUpEdit.Enabled = true;
          workspaceOwnershipLookUpEdit.Enabled = true;

          // Maps template Id to Name; ToDictionary throws on a repeated Id, which the outer catch
          // logs, leaving every lookup without a data source.
          var templates = iManSession.GetCachediManageTemplates().Select(t => new { t.Id, t.Name }).ToDictionary(t => t.Id, t => t.Name);
          var users = new Dictionary<string, string>();
          var iUsers = iManSession.GetUsers();
          // The two ownership keys map to themselves, so they save as the same text they show.
          // Dictionary.Add throws if a later key repeats one already present.
          users.Add(iManageConfigurationKeys.IMANAGE_OWNERSHIP_ADMINUSER, iManageConfigurationKeys.IMANAGE_OWNERSHIP_ADMINUSER);
          users.Add(iManageConfigurationKeys.IMANAGE_OWNERSHIP_LOCALUSER, iManageConfigurationKeys.IMANAGE_OWNERSHIP_LOCALUSER);
          users.AddRange(iUsers.ToDictionary(u => u.Id, u => u.FullName));
          users.Add("Use Template Author", "Use Template Author");

          workspaceOwnershipLookUpEdit.Properties.DataSource = users;

          // Appended after the cached templates, so "Default" is a real selectable entry besides
          // being the NullText shown when nothing is chosen.
          templates.Add("Default", "Default");

          // One dictionary instance backs all four template lookups.
          clientTemplateLookUpEdit.Properties.DataSource = templates;
          entityTemplateLookUpEdit.Properties.DataSource = templates;
          prospectTemplateLookUpEdit.Properties.DataSource = templates;
          conflictCheckTemplateLookUpEdit.Properties.DataSource = templates;

          // Each stored template is applied only when non-empty; otherwise the lookup shows its
          // NullText "Default".
          string clientTemplate = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_CLIENT_TEMPLATE, "");
          if (clientTemplate != String.Empty)
            clientTemplateLookUpEdit.EditValue = clientTemplate;

          string entityTemplate = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_ENTITY_TEMPLATE, "");
          if (entityTemplate != String.Empty)
            entityTemplateLookUpEdit.EditValue = entityTemplate;

          string prospectTemplate = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_PROSPECT_TEMPLATE, "");
          if (prospectTemplate != String.Empty)
            prospectTemplateLookUpEdit.EditValue = prospectTemplate;

          string conflictCheckTemplate = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_CONFLICTCHECK_TEMPLATE, "");
          if (conflictCheckTemplate != String.Empty)
            conflictCheckTemplateLookUpEdit.EditValue = conflictCheckTemplate;

          string workspaceOwnership = iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_WORKSPACE_OWNERSHIP, "");
          if (workspaceOwnership != String.Empty)
            workspaceOwnershipLookUpEdit.EditValue = workspaceOwnership;

          // Defaults to 10 when unset. The designer range is 0 to 10000, and a stored value
          // outside it makes the Value setter throw, which the outer catch logs.
          var sessionExpiry = iManSession.GetImanageConfigInt(iManageConfigurationKeys.IMANAGE_SESSION_TOKEN_EXPIRY, 10);
          refreshTokenNumericUpDown.Value = sessionExpiry;
        }
        else
        {
          clientTemplateLookUpEdit.Enabled = false;
          entityTemplateLookUpEdit.Enabled = false;
          prospectTemplateLookUpEdit.Enabled = false;
          conflictCheckTemplateLookUpEdit.Enabled = false;
          workspaceOwnershipLookUpEdit.Enabled = false;
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    /// <summary>
    /// Returns one list item per attribute model that has both an SQL class and a UI control and
    /// whose class name does not contain the one-to-many factory text; a missing model or a null
    /// attribute list gives an empty list.
    /// </summary>
    private List<DDAttributeListItem> GetObjectTypeProperties(string modelid)
    {
      var model = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(modelid);
      var objects = new List<DDAttributeListItem>();
      if (model != null)
      {
        if (model.AttributeModels != null)
          foreach (var mdl in model.AttributeModels)
          {
            //some attributes are missing UI controls so here I'm excluding them from the list
            if (mdl.SqlClass != null && mdl.UiControl != null && !mdl.SqlClass.ClassName.ToLower().Contains("onetomanysqltypefactory"))
              objects.Add(new DDAttributeListItem(mdl));
          }
      }
      return objects;
    }

    public bool IsDirty()
    {
      return isDirty;
    }

    /// <summary>
    /// Saving Settings
    /// </summary>
    public override void SaveSettings()
    {
      // Credentials are stored only as a pair. With a user name but an empty password, both keys
      // are written as empty and the admin cache is reset.
      if (adminUserTextBox.Text != string.Empty && adminPasswordTextBox.Text != string.Empty)
      {
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINUSER, adminUserTextBox.Text);
        // Encrypted through the session before storing, matching the Decrypt call in LoadSettings.
        string password = iManSession.Encrypt(adminPasswordTextBox.Text);
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINPASSWORD, password);
      }
      else
      {
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINUSER, string.Empty);
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINPASSWORD, string.Empty);
        iManSession.ResetAdminUseriManageCache();
      }

      // A single space is stored instead of an empty string. It does not equal string.Empty, so
      // the reload button's check skips UpdateVisibleFields, and LoadSettings shows the space as a
      // stored value.
      if(documentVisibleTextBox.Text==string.Empty)
        documentVisibleTextBox.Text = " ";
      
      iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, documentVisibleTextBox.Text);
      iManSession.SetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_WORKSPACE_CLIENT_CREATE, clientWorkspaceCreationCheckBox.Checked);
      iManSession.SetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_WORKSPACE_MATTER_CREATE, matterWorkspaceCreationCheckBox.Checked);
      iManSession.SetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_COMBINE_CLIENT_ENTITY_WORKSPACES, combineClientAndEntityCheckBox.Checked);

      // A lookup left null or empty writes nothing, so the previously stored template stays in
      // configuration.
      if (clientTemplateLookUpEdit.EditValue != null && clientTemplateLookUpEdit.EditValue.ToString() != string.Empty)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_CLIENT_TEMPLATE, clientTemplateLookUpEdit.EditValue.ToString());

      if (entityTemplateLookUpEdit.EditValue != null && entityTemplateLookUpEdit.EditValue.ToString() != string.Empty)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ENTITY_TEMPLATE, entityTemplateLookUpEdit.EditValue.ToString());

      if (prospectTemplateLookUpEdit.EditValue != null && prospectTemplateLookUpEdit.EditValue.ToString() != string.Empty)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_PROSPECT_TEMPLATE, prospectTemplateLookUpEdit.EditValue.ToString());

      if (conflictCheckTemplateLookUpEdit.EditValue != null && conflictCheckTemplateLookUpEdit.EditValue.ToString() != string.Empty)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_CONFLICTCHECK_TEMPLATE, conflictCheckTemplateLookUpEdit.EditValue.ToString());

      if (workspaceOwnershipLookUpEdit.EditValue != null && workspaceOwnershipLookUpEdit.EditValue.ToString() != string.Empty)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_WORKSPACE_OWNERSHIP, workspaceOwnershipLookUpEdit.EditValue.ToString());

      // Stored as decimal text, for example 15 becomes "15", and read back with
      // GetImanageConfigInt; a value of 0 is not written and the earlier interval stays.
      if (refreshTokenNumericUpDown.Value > 0)
        iManSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_SESSION_TOKEN_EXPIRY, refreshTokenNumericUpDown.Value.ToString());
    }

    /// <summary>
    /// Tests the typed, unsaved credentials. The URL comes from the cloud URL key when the cloud
    /// flag is set and from the host key otherwise. If any of user, password or URL is empty,
    /// nothing happens and no message is shown.
    /// </summary>
    private void TestiManageAdminButton_Click(object sender, EventArgs e)
    {
      string adminUser = adminUserTextBox.Text;
      string password = adminPasswordTextBox.Text;

      string url = iManSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_LOGINCLOUD, false)
        ? iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_CLOUDURL, "")
        : iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_HOSTANME, "");

      var error = string.Empty;

      if (!string.IsNullOrEmpty(adminUser) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(url))
      {
        try
        {
          // Authenticates against the session's current config using the credentials typed in this
          // tab.
          var iAuth = iManageAuthentication.GetAuth(iManSession.GetiManageConfig(), adminUser, password, ref error);
          if (!string.IsNullOrEmpty(iAuth.access_token))
          {
            // A successful login stores the new access and refresh tokens in the session even
            // though the credentials themselves are not yet saved.
            iManSession.UpdateAdminUseriManageToken(iAuth.access_token, iAuth.refresh_token, iAuth.expires_in);
            MessageBox.Show("Succeeded", "iManage Admin Login", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          else
          {
            MessageBox.Show(
              $"Unsucceeded. Please check the credentials and Uri endpoints.", "iManage Admin Login",
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        catch (Exception ex)
        {
          // The error is shown to the user and also written to both the CMS logger and the iManage
          // logger.
          MessageBox.Show($"Error : {ex.Message}", "iManage Admin Login",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);

          CMSLogger.Logger.Error(string.Format("Failed to Test iManage Admin login: {0} . {1}", ex.Message, ex.StackTrace));
          iManage.Jalravel.Interface.ImanageLoggerHelper.Instance.LogError(
            string.Format("Failed to Test iManage Admin login: {0} . {1}", ex.Message, ex.StackTrace));
        }
      }
    }

    /// <summary>
    /// Shared by both admin boxes; the test button is usable only while both hold text.
    /// </summary>
    private void adminTextBox_TextChanged(object sender, EventArgs e)
    {
      testiManageAdminButton.Enabled = (adminUserTextBox.Text != string.Empty && adminPasswordTextBox.Text != string.Empty);
    }

    /// <summary>
    /// Refreshes classes, then visible fields only when none are stored, then captions and
    /// templates. It has no exception handling. The template lookups are rebound only by
    /// LoadSettings, so newly cached templates appear only after the settings are loaded again.
    /// </summary>
    private void refreshCacheButton_Click(object sender, EventArgs e)
    {
      iManSession.UpdateiManageClasses();

      if (iManSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, string.Empty)==string.Empty)
        iManSession.UpdateVisibleFields();

      iManSession.UpdateiManageCaptions();
      iManSession.UpdateiManageTemplates();

      MessageBox.Show("Done", "Reload iManage Cache", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Choosing the admin-user ownership while either credential box is empty shows a message and
    /// clears the choice. Setting EditValue to null raises this event again, but the null check
    /// stops it there, and the editor then shows "Local User".
    /// </summary>
    private void workspaceOwnershipLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      if (workspaceOwnershipLookUpEdit.EditValue != null && workspaceOwnershipLookUpEdit.EditValue.ToString() == iManageConfigurationKeys.IMANAGE_OWNERSHIP_ADMINUSER &&
        (adminUserTextBox.Text == string.Empty || adminPasswordTextBox.Text == string.Empty))
      {
        MessageBox.Show("The Admin User name or password is empty. Please set them before changing the ownership to Admin User.", "Workspace Ownership", MessageBoxButtons.OK, MessageBoxIcon.Information);
        workspaceOwnershipLookUpEdit.EditValue = null;
      }
    }

    /// <summary>
    /// The dialog starts from the current text. Cancel leaves it unchanged; otherwise the keys
    /// whose value is true are joined with ";", so {A:true, B:false, C:true} becomes "A;C". An
    /// empty field set also leaves the text as it was.
    /// </summary>
    private void visibleFieldsLookUpEdit_OnClick(object sender, EventArgs e)
    {
      var form = new iManageVisibleFieldsForm(documentVisibleTextBox.Text);
      form.StartPosition = FormStartPosition.CenterParent;
      form.Text = "Hide/Show Properties";
      
      if (form.ShowDialog() == DialogResult.Cancel)
        return;

      if (form.Fields.Count > 0)
      {
        var visibleFields = String.Join(";", form.Fields.Where(f => f.Value).Select(f => f.Key).ToList());

        // Changing the text raises TextChanged, so the dirty and apply-button handlers fire when
        // dirty checking is enabled.
        documentVisibleTextBox.Text = visibleFields;
      }
    }

    /// <summary>
    /// Disposes the container only on an explicit dispose, then lets the base class release the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Builds and lays out the controls and wires the admin TextChanged, button Click,
    /// visible-fields Click and ownership EditValueChanged handlers. The test button starts
    /// disabled, the renewal interval starts at 10 within a 0 to 10000 range, template lookups show
    /// "Default" and ownership shows "Local User" when no value is set.
    /// </summary>
    private void InitializeComponent()
    {
      adminUserLabel = new System.Windows.Forms.Label();
      adminUserTextBox = new System.Windows.Forms.TextBox();
      adminPasswordTextBox = new System.Windows.Forms.TextBox();
      adminPasswordLabel = new System.Windows.Forms.Label();
      loginLabel = new System.Windows.Forms.Label();
      combineClientAndEntityCheckBox = new System.Windows.Forms.CheckBox();
      clientTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      entityTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      clientTemplateLabel = new System.Windows.Forms.Label();
      entityTemplateLabel = new System.Windows.Forms.Label();
      libraryTemplateLabel = new System.Windows.Forms.Label();
      testiManageAdminButton = new DevExpress.XtraEditors.SimpleButton();
      clientWorkspaceCreationCheckBox = new System.Windows.Forms.CheckBox();
      matterWorkspaceCreationCheckBox = new System.Windows.Forms.CheckBox();
      refreshCacheButton = new DevExpress.XtraEditors.SimpleButton();
      prospectTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      conflictCheckTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      label5 = new System.Windows.Forms.Label();
      workspaceOwnershipLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
      label3 = new System.Windows.Forms.Label();
      refreshTokenNumericUpDown = new System.Windows.Forms.NumericUpDown();
      labelControl1 = new DevExpress.XtraEditors.LabelControl();
      labelControl2 = new DevExpress.XtraEditors.LabelControl();
      label1 = new System.Windows.Forms.Label();
      documentVisibleTextBox = new System.Windows.Forms.TextBox();
      label4 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)clientTemplateLookUpEdit.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)entityTemplateLookUpEdit.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)prospectTemplateLookUpEdit.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)conflictCheckTemplateLookUpEdit.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)workspaceOwnershipLookUpEdit.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize)refreshTokenNumericUpDown).BeginInit();
      SuspendLayout();
      // 
      // adminUserLabel
      // 
      adminUserLabel.AutoSize = true;
      adminUserLabel.Location = new System.Drawing.Point(17, 15);
      adminUserLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      adminUserLabel.Name = "adminUserLabel";
      adminUserLabel.Size = new System.Drawing.Size(77, 16);
      adminUserLabel.TabIndex = 11;
      adminUserLabel.Text = "Admin User";
      // 
      // adminUserTextBox
      // 
      adminUserTextBox.Location = new System.Drawing.Point(213, 12);
      adminUserTextBox.Margin = new System.Windows.Forms.Padding(4);
      adminUserTextBox.Name = "adminUserTextBox";
      adminUserTextBox.Size = new System.Drawing.Size(413, 22);
      adminUserTextBox.TabIndex = 1;
      adminUserTextBox.TextChanged += adminTextBox_TextChanged;
      // 
      // adminPasswordTextBox
      // 
      adminPasswordTextBox.Location = new System.Drawing.Point(213, 53);
      adminPasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
      adminPasswordTextBox.Name = "adminPasswordTextBox";
      adminPasswordTextBox.PasswordChar = '*';
      adminPasswordTextBox.Size = new System.Drawing.Size(413, 22);
      adminPasswordTextBox.TabIndex = 2;
      adminPasswordTextBox.Text = "";
      adminPasswordTextBox.TextChanged += adminTextBox_TextChanged;
      // 
      // adminPasswordLabel
      // 
      adminPasswordLabel.AutoSize = true;
      adminPasswordLabel.Location = new System.Drawing.Point(17, 57);
      adminPasswordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      adminPasswordLabel.Name = "adminPasswordLabel";
      adminPasswordLabel.Size = new System.Drawing.Size(108, 16);
      adminPasswordLabel.TabIndex = 15;
      adminPasswordLabel.Text = "Admin Password";
      // 
      // loginLabel
      // 
      loginLabel.AutoSize = true;
      loginLabel.Location = new System.Drawing.Point(327, 104);
      loginLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      loginLabel.Name = "loginLabel";
      loginLabel.Size = new System.Drawing.Size(368, 16);
      loginLabel.TabIndex = 11;
      loginLabel.Text = "You will need to log out and log in again to apply the changes";
      // 
      // combineClientAndEntityCheckBox
      // 
      combineClientAndEntityCheckBox.AutoSize = true;
      combineClientAndEntityCheckBox.Location = new System.Drawing.Point(213, 328);
      combineClientAndEntityCheckBox.Margin = new System.Windows.Forms.Padding(4);
      combineClientAndEntityCheckBox.Name = "combineClientAndEntityCheckBox";
      combineClientAndEntityCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      combineClientAndEntityCheckBox.Size = new System.Drawing.Size(253, 20);
      combineClientAndEntityCheckBox.TabIndex = 8;
      combineClientAndEntityCheckBox.Text = "Combine client and entity workspaces";
      combineClientAndEntityCheckBox.UseVisualStyleBackColor = true;
      // 
      // clientTemplateLookUpEdit
      // 
      clientTemplateLookUpEdit.Location = new System.Drawing.Point(213, 366);
      clientTemplateLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      clientTemplateLookUpEdit.Name = "clientTemplateLookUpEdit";
      clientTemplateLookUpEdit.Properties.NullText = "Default";
      clientTemplateLookUpEdit.Size = new System.Drawing.Size(415, 22);
      clientTemplateLookUpEdit.TabIndex = 9;
      // 
      // entityTemplateLookUpEdit
      // 
      entityTemplateLookUpEdit.Location = new System.Drawing.Point(213, 406);
      entityTemplateLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      entityTemplateLookUpEdit.Name = "entityTemplateLookUpEdit";
      entityTemplateLookUpEdit.Properties.NullText = "Default";
      entityTemplateLookUpEdit.Properties.ShowFooter = false;
      entityTemplateLookUpEdit.Properties.ShowHeader = false;
      entityTemplateLookUpEdit.Size = new System.Drawing.Size(415, 22);
      entityTemplateLookUpEdit.TabIndex = 10;
      // 
      // clientTemplateLabel
      // 
      clientTemplateLabel.AutoSize = true;
      clientTemplateLabel.Location = new System.Drawing.Point(17, 369);
      clientTemplateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      clientTemplateLabel.Name = "clientTemplateLabel";
      clientTemplateLabel.Size = new System.Drawing.Size(101, 16);
      clientTemplateLabel.TabIndex = 15;
      clientTemplateLabel.Text = "Client Template";
      // 
      // entityTemplateLabel
      // 
      entityTemplateLabel.AutoSize = true;
      entityTemplateLabel.Location = new System.Drawing.Point(17, 412);
      entityTemplateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      entityTemplateLabel.Name = "entityTemplateLabel";
      entityTemplateLabel.Size = new System.Drawing.Size(100, 16);
      entityTemplateLabel.TabIndex = 15;
      entityTemplateLabel.Text = "Entity Template";
      // 
      // libraryTemplateLabel
      // 
      libraryTemplateLabel.Location = new System.Drawing.Point(0, 0);
      libraryTemplateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      libraryTemplateLabel.Name = "libraryTemplateLabel";
      libraryTemplateLabel.Size = new System.Drawing.Size(133, 28);
      libraryTemplateLabel.TabIndex = 19;
      // 
      // testiManageAdminButton
      // 
      testiManageAdminButton.Enabled = false;
      testiManageAdminButton.Location = new System.Drawing.Point(213, 96);
      testiManageAdminButton.Name = "testiManageAdminButton";
      testiManageAdminButton.Size = new System.Drawing.Size(107, 31);
      testiManageAdminButton.TabIndex = 3;
      testiManageAdminButton.Text = "Test credentials";
      testiManageAdminButton.Click += TestiManageAdminButton_Click;
      // 
      // clientWorkspaceCreationCheckBox
      // 
      clientWorkspaceCreationCheckBox.AutoSize = true;
      clientWorkspaceCreationCheckBox.Location = new System.Drawing.Point(213, 242);
      clientWorkspaceCreationCheckBox.Margin = new System.Windows.Forms.Padding(4);
      clientWorkspaceCreationCheckBox.Name = "clientWorkspaceCreationCheckBox";
      clientWorkspaceCreationCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      clientWorkspaceCreationCheckBox.Size = new System.Drawing.Size(239, 20);
      clientWorkspaceCreationCheckBox.TabIndex = 6;
      clientWorkspaceCreationCheckBox.Text = "Client Workspace creation enabled";
      clientWorkspaceCreationCheckBox.UseVisualStyleBackColor = true;
      // 
      // matterWorkspaceCreationCheckBox
      // 
      matterWorkspaceCreationCheckBox.AutoSize = true;
      matterWorkspaceCreationCheckBox.Location = new System.Drawing.Point(213, 284);
      matterWorkspaceCreationCheckBox.Margin = new System.Windows.Forms.Padding(4);
      matterWorkspaceCreationCheckBox.Name = "matterWorkspaceCreationCheckBox";
      matterWorkspaceCreationCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      matterWorkspaceCreationCheckBox.Size = new System.Drawing.Size(243, 20);
      matterWorkspaceCreationCheckBox.TabIndex = 7;
      matterWorkspaceCreationCheckBox.Text = "Matter Workspace creation enabled";
      matterWorkspaceCreationCheckBox.UseVisualStyleBackColor = true;
      // 
      // refreshCacheButton
      // 
      refreshCacheButton.Location = new System.Drawing.Point(213, 566);
      refreshCacheButton.Name = "refreshCacheButton";
      refreshCacheButton.Size = new System.Drawing.Size(160, 31);
      refreshCacheButton.TabIndex = 14;
      refreshCacheButton.Text = "Reload iManage Cache";
      refreshCacheButton.Click += refreshCacheButton_Click;
      // 
      // prospectTemplateLookUpEdit
      // 
      prospectTemplateLookUpEdit.Location = new System.Drawing.Point(213, 446);
      prospectTemplateLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      prospectTemplateLookUpEdit.Name = "prospectTemplateLookUpEdit";
      prospectTemplateLookUpEdit.Properties.NullText = "Default";
      prospectTemplateLookUpEdit.Properties.ShowFooter = false;
      prospectTemplateLookUpEdit.Properties.ShowHeader = false;
      prospectTemplateLookUpEdit.Size = new System.Drawing.Size(414, 22);
      prospectTemplateLookUpEdit.TabIndex = 11;
      // 
      // conflictCheckTemplateLookUpEdit
      // 
      conflictCheckTemplateLookUpEdit.Location = new System.Drawing.Point(213, 486);
      conflictCheckTemplateLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      conflictCheckTemplateLookUpEdit.Name = "conflictCheckTemplateLookUpEdit";
      conflictCheckTemplateLookUpEdit.Properties.NullText = "Default";
      conflictCheckTemplateLookUpEdit.Properties.ShowFooter = false;
      conflictCheckTemplateLookUpEdit.Properties.ShowHeader = false;
      conflictCheckTemplateLookUpEdit.Size = new System.Drawing.Size(415, 22);
      conflictCheckTemplateLookUpEdit.TabIndex = 12;
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(17, 489);
      label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(152, 16);
      label5.TabIndex = 26;
      label5.Text = "Conflict Check Template";
      // 
      // workspaceOwnershipLookUpEdit
      // 
      workspaceOwnershipLookUpEdit.Location = new System.Drawing.Point(213, 195);
      workspaceOwnershipLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      workspaceOwnershipLookUpEdit.Name = "workspaceOwnershipLookUpEdit";
      workspaceOwnershipLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      workspaceOwnershipLookUpEdit.Properties.NullText = "Local User";
      workspaceOwnershipLookUpEdit.Properties.ShowFooter = false;
      workspaceOwnershipLookUpEdit.Size = new System.Drawing.Size(415, 22);
      workspaceOwnershipLookUpEdit.TabIndex = 5;
      workspaceOwnershipLookUpEdit.EditValueChanged += workspaceOwnershipLookUpEdit_EditValueChanged;
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(17, 198);
      label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(143, 16);
      label3.TabIndex = 28;
      label3.Text = "Workspace Ownership";
      // 
      // refreshTokenNumericUpDown
      // 
      refreshTokenNumericUpDown.Location = new System.Drawing.Point(213, 155);
      refreshTokenNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      refreshTokenNumericUpDown.Name = "refreshTokenNumericUpDown";
      refreshTokenNumericUpDown.Size = new System.Drawing.Size(55, 22);
      refreshTokenNumericUpDown.TabIndex = 4;
      refreshTokenNumericUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
      // 
      // labelControl1
      // 
      labelControl1.Location = new System.Drawing.Point(17, 157);
      labelControl1.Name = "labelControl1";
      labelControl1.Size = new System.Drawing.Size(143, 16);
      labelControl1.TabIndex = 31;
      labelControl1.Text = "Renew Auth Token every";
      // 
      // labelControl2
      // 
      labelControl2.Location = new System.Drawing.Point(275, 157);
      labelControl2.Name = "labelControl2";
      labelControl2.Size = new System.Drawing.Size(45, 16);
      labelControl2.TabIndex = 32;
      labelControl2.Text = "minutes";
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(17, 529);
      label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(152, 16);
      label1.TabIndex = 33;
      label1.Text = "Document Visible Fields";
      // 
      // documentVisibleTextBox
      // 
      documentVisibleTextBox.Location = new System.Drawing.Point(213, 526);
      documentVisibleTextBox.Name = "documentVisibleTextBox";
      documentVisibleTextBox.Size = new System.Drawing.Size(415, 22);
      documentVisibleTextBox.TabIndex = 13;
      documentVisibleTextBox.Click += visibleFieldsLookUpEdit_OnClick;
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(17, 449);
      label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(122, 16);
      label4.TabIndex = 24;
      label4.Text = "Prospect Template";
      // 
      // iManageConfigurationConfigTab
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      AutoScroll = true;
      Controls.Add(documentVisibleTextBox);
      Controls.Add(label1);
      Controls.Add(labelControl2);
      Controls.Add(labelControl1);
      Controls.Add(refreshTokenNumericUpDown);
      Controls.Add(workspaceOwnershipLookUpEdit);
      Controls.Add(label3);
      Controls.Add(conflictCheckTemplateLookUpEdit);
      Controls.Add(label5);
      Controls.Add(prospectTemplateLookUpEdit);
      Controls.Add(label4);
      Controls.Add(refreshCacheButton);
      Controls.Add(matterWorkspaceCreationCheckBox);
      Controls.Add(clientWorkspaceCreationCheckBox);
      Controls.Add(testiManageAdminButton);
      Controls.Add(adminPasswordTextBox);
      Controls.Add(adminPasswordLabel);
      Controls.Add(adminUserTextBox);
      Controls.Add(adminUserLabel);
      Controls.Add(loginLabel);
      Controls.Add(combineClientAndEntityCheckBox);
      Controls.Add(clientTemplateLookUpEdit);
      Controls.Add(clientTemplateLabel);
      Controls.Add(entityTemplateLookUpEdit);
      Controls.Add(entityTemplateLabel);
      Controls.Add(libraryTemplateLabel);
      Margin = new System.Windows.Forms.Padding(4);
      Name = "iManageConfigurationConfigTab";
      Size = new System.Drawing.Size(752, 692);
      ((System.ComponentModel.ISupportInitialize)clientTemplateLookUpEdit.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)entityTemplateLookUpEdit.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)prospectTemplateLookUpEdit.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)conflictCheckTemplateLookUpEdit.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)workspaceOwnershipLookUpEdit.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize)refreshTokenNumericUpDown).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
