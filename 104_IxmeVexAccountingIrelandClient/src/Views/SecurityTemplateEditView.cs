/*
 * Edits one security template aggregate inside a dialog-style view. Callers set the AllowEdit,
 * CreateTemplate, SetType and AllowRemovable flags and SecurityTemplate before the view loads,
 * because OnLoad is where the template's fields are copied into the editors and those flags enable
 * or disable each control. Save validates the editors, then either builds a new aggregate or
 * updates the existing one in place, sets DialogResult and closes the view. Permissions does the
 * same validation and then hands the aggregate to the presenter, which opens the ACL editor with
 * the client or matter attribute lists. The presenter must be injected before ClientAttributes or
 * CaseAttributes are set, since those setters write straight into its lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Security;

namespace IxmeVex.Accounting.Ireland.Client.Views {
    [SmartPart]
    public partial class SecurityTemplateEditView : BaseView, ISecurityTemplateEditView {
        SecurityTemplateEditViewPresenter _presenter;
        DialogResult _dialogResult;
        /// <summary>
        /// Null means a new template. Once Save or Permissions builds one, every later click takes
        /// the update path.
        /// </summary>
        SecurityTemplateACLAggregate _securityTemplate;
        /// <summary>
        /// These flags are only read in OnLoad and in the handlers, so they need to be set before
        /// the view loads.
        /// </summary>
        bool _allowEdit = false;
        bool _createTemplate = false;
        bool _setType = false;
        bool _allowRemovable = false;
        bool _canModifyAll = false;

        #region BaseView Implementation

        public DialogResult DialogResult {
            get {
                return _dialogResult;
            }
        }

        public SecurityTemplateACLAggregate SecurityTemplate {
            get { return _securityTemplate; }
            set { _securityTemplate = value; }
        }

        public List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry> ClientAttributes {
            set {
                _presenter.clientAttributes = value;
            }
        }

        public List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry> CaseAttributes {
            set {
                _presenter.caseAttributes = value;
            }
        }

        public bool AllowEdit {
            set {
                _allowEdit = value;
            }
        }

        public bool CreateTemplate {
            set {
                _createTemplate = value;
            }
        }

        public bool SetType {
            set {
                _setType = value;
            }
        }

        public bool AllowRemovable {
            set {
                _allowRemovable = value;
            }
        }

        #endregion

        #region Constructors

        public SecurityTemplateEditView(WorkItem workItem) {
            InitializeComponent();
            // _allowEdit still holds its default of false here, so the button starts disabled
            // until OnLoad applies the caller's value.
            permissionsButton.Enabled = _allowEdit;
        }
        #endregion

        #region Presenter Injection

        [CreateNew]
        public SecurityTemplateEditViewPresenter Presenter {
            set {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

        #region Actions

		protected override void OnLoad(EventArgs e) {
            // Returns before base.OnLoad, so a second load neither rebinds the editors nor resets
            // the flags.
            if (HasLoaded) return;
            base.OnLoad(e);
            _presenter.OnViewReady();

            // Asks whether the current user holds the CanModifyAll right. The presenter combines
            // the result with _allowEdit to decide whether the ACL editor can change anything.
            SecurityTemplatePermission task = new SecurityTemplatePermission() { CanModifyAll = true };
            _canModifyAll = task.IsGranted();

            if (_securityTemplate != null) {
                nameTextEdit.EditValue = _securityTemplate.SecurityTemplateACL.SecurityTemplateName;
                descriptionMemoEdit.EditValue = _securityTemplate.SecurityTemplateACL.Description;
                typeComboBoxEdit.EditValue = _securityTemplate.SecurityTemplateACL.Type;
                removableCheckEdit.Checked = _securityTemplate.SecurityTemplateACL.Removable;
            }

            nameTextEdit.Enabled = _createTemplate;
            descriptionMemoEdit.Enabled = _allowEdit;
            typeComboBoxEdit.Enabled = _setType;
            removableCheckEdit.Enabled = _allowRemovable;
            permissionsButton.Enabled = _allowEdit;

            if (_allowEdit) {
                commitButton.Text = "Save";
            } else {
                commitButton.Text = "OK";
            }
        }

        /// <summary>
        /// Collects every error rather than stopping at the first, so the name and type editors can
        /// both show an icon at once. The empty check reads nameTextEdit.Text, while the duplicate
        /// check uses the templateName argument.
        /// </summary>
        public bool ValidateView(string templateName) {
            base.ErrorProvider.ClearErrors();
            bool valid = base.ValidateChildren();

            if ( string.IsNullOrEmpty(nameTextEdit.Text) ) {
                base.ErrorProvider.SetError(nameTextEdit, string.Format("You must enter a name for the security template."));
                valid = false;
            } else if (_presenter.CheckForDuplicateName(templateName, _createTemplate)) {
                base.ErrorProvider.SetError(nameTextEdit, $"There is already a security template called '{templateName}'.");
                valid = false;
            }

            // A disabled type combo is skipped, so templates whose type is fixed pass without a
            // selection.
            if (typeComboBoxEdit.Enabled && typeComboBoxEdit.EditValue == null) {
                base.ErrorProvider.SetError(typeComboBoxEdit, string.Format("You must select a security template type."));
                valid = false;
            }

            return valid;
        }
        #endregion

        #region Private Helpers

        #region Control Events
        void cancelButton_Click(object sender, System.EventArgs e) {
            _dialogResult = DialogResult.Cancel;
            CloseView();
        }

        void commitButton_Click(object sender, System.EventArgs e) {
            if (ValidateView(nameTextEdit.Text)) {
                // Validation has already rejected an empty name, so EditValue is set by the time
                // the helpers below call ToString on it.
                if (_securityTemplate == null) { // Create.
                    _securityTemplate = createSecurityTemplate();
                } else { // Update.
                    _securityTemplate = updateSecurityTemplate(_securityTemplate);
                }
                _dialogResult = DialogResult.OK;
                CloseView();
            }
        }

        void permissionsButton_Click(object sender, EventArgs e) {
            if (ValidateView(nameTextEdit.Text)) {
                if (_securityTemplate == null) { // Create.
                    _securityTemplate = createSecurityTemplate();
                } else { // Update.
                    // On update only the type is copied across before the permissions editor
                    // opens. Name, description and Removable are written back only by Save.
                    _securityTemplate.SecurityTemplateACL.Type = typeComboBoxEdit.Text;
                }
                
                // ShowPermissions returns the same aggregate it received, now with HasPermissions
                // set.
                _securityTemplate = _presenter.ShowPermissions(_securityTemplate, _canModifyAll, _allowEdit);
            }
        }

        private void nameTextEdit_Properties_Leave(object _, EventArgs __) {
            // Live validation runs only while creating. Each call can query the profile service
            // for a duplicate name, so typing a name fires one query per change.
            if (_createTemplate) ValidateView(nameTextEdit.Text);
        }

        private void NameTextEdit_EditValueChanged(object _, EventArgs __) {
            if (_createTemplate) ValidateView(nameTextEdit.Text);
        }

        private void typeComboBoxEdit_Properties_Leave(object _, EventArgs __) {
            if (_createTemplate) ValidateView(nameTextEdit.Text);
        }

        private void typeComboBoxEdit_Properties_SelectedValueChanged(object _, EventArgs __) {
            if (_createTemplate) ValidateView(nameTextEdit.Text);
        }
        #endregion
        
        #region Data Handling
        SecurityTemplateACLAggregate createSecurityTemplate() {
            // One GUID is shared by the template record, its resource ACL and the aggregate, which
            // keeps the three linked. The ACL starts with no entries and HasPermissions false
            // until the permissions editor has run.
            Guid _guid = Guid.NewGuid();

            var securityTemplate = new SecurityTemplateACLAggregate {
                SecurityTemplateACL = new SecurityTemplateACL {
                    ACLGuid = _guid,
                    SecurityTemplateName = nameTextEdit.EditValue.ToString(),
                    Description = descriptionMemoEdit.Text,
                    Type = typeComboBoxEdit.Text,
                    Removable = removableCheckEdit.Checked,
                },
                ACL = new ResourceACL() {
                    ACLGuid = _guid,
                    ResourceName = nameTextEdit.EditValue.ToString(),
                    ResourceACLEntries = null,
                },
                ACLGuid = _guid,
                HasPermissions = false,
                Entries = null,
            };

            return securityTemplate;
        }

        /// <summary>
        /// Mutates and returns the caller's instance, so any other holder of this aggregate sees
        /// the new values too.
        /// </summary>
        SecurityTemplateACLAggregate updateSecurityTemplate(SecurityTemplateACLAggregate securityTemplate) {
            securityTemplate.SecurityTemplateACL.SecurityTemplateName = nameTextEdit.EditValue.ToString();
            securityTemplate.SecurityTemplateACL.Description = descriptionMemoEdit.Text;
            securityTemplate.SecurityTemplateACL.Type = typeComboBoxEdit.Text;
            securityTemplate.SecurityTemplateACL.Removable = removableCheckEdit.Checked;
            return securityTemplate;
        }
        #endregion
        #endregion
    }

    public class SecurityTemplateEditViewPresenter : BaseBusinessCorePresenter<ISecurityTemplateEditView> {
        /// <summary>
        /// Filled by the view's ClientAttributes and CaseAttributes setters. They start empty, so
        /// the ACL editor gets an empty list if the setters are never called.
        /// </summary>
        internal List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry> clientAttributes = new List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry>();
        internal List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry> caseAttributes = new List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityAttributeEntry>();

        protected override void OnViewSet() {
            base.OnViewSet();
        }

        public override void OnViewReady() {
            base.OnViewReady();
        }

        public override void OnCloseView() {
            CloseView();
        }

        public SecurityTemplateACLAggregate ShowPermissions(SecurityTemplateACLAggregate securityTemplate, bool canModify, bool allowEdit) {
            // An aggregate built by createSecurityTemplate has no ResourceName of its own, so the
            // template name is used as a fallback.
            if (string.IsNullOrEmpty(securityTemplate.ResourceName)) {
                securityTemplate.ResourceName = securityTemplate.SecurityTemplateACL.SecurityTemplateName;
            }

            // Edit rights passed to the ACL editor are true only when the caller holds
            // CanModifyAll and allowEdit is set; otherwise the editor is read-only.
            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, new ACLConfigTarget {
                Resource = securityTemplate,
                Operations = typeof(MatterOperations),
                AllowEdit = canModify & allowEdit,
                AllowAttributes = true,
                Attributes = securityTemplate.SecurityTemplateACL.Type == "Matter" ? caseAttributes : clientAttributes,
            });

            // Set after the action returns, whatever the user did inside the ACL editor.
            securityTemplate.HasPermissions = true;

            return securityTemplate;
        }

        public bool CheckForDuplicateName(string templateName, bool createTemplate) {
            if (string.IsNullOrEmpty(templateName)) return false;
            // Loads every template on each call. The comparison uses ==, so it is case-sensitive:
            // "Standard" does not clash with an existing "standard".
            var templates = ProfileService.GetAllSecurityTemplatesACL(true).ToList();
            return createTemplate && templates.Any(a => a.SecurityTemplateACL.SecurityTemplateName == templateName);
        }
    }

}
