/*
 * Shows a dialog that edits an auto-start setting: the model it starts for, the triggering
 * actions, an optional attribute, a formula, and a per-role attribute and owner mapping.
 * CustomInitializeComponent fills the model combo and the action checklist and wires the handlers.
 * Assigning AutoStart then selects the stored model (which triggers OnModelChanged to rebuild the
 * attribute combo), loads the template's roles into the users list, and re-applies stored choices.
 * Reading AutoStart copies the control state back into the same info object. Save only closes with
 * OK once at least one action is checked and a template has been set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Workflow;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Security;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Forms
{
    public class AutoStartForm : CMS.Ui.Forms.CMSForm
    {
        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Label modelLabel;
        private System.Windows.Forms.GroupBox actionGroup;
        private System.Windows.Forms.ListView actionListView;
        private DevExpress.XtraEditors.ComboBoxEdit modelComboBox;
        private System.Windows.Forms.ListView usersListView;
        private System.Windows.Forms.ColumnHeader userColumn;
        private System.Windows.Forms.ColumnHeader userIdHeader;
        private System.Windows.Forms.ColumnHeader attributeColumn;
        private System.Windows.Forms.ColumnHeader ownerHeader;
        private DevExpress.XtraEditors.ComboBoxEdit attributeModelComboBox;
        private System.Windows.Forms.Label attributeLabel;
        private DevExpress.XtraEditors.LabelControl _lblFormula;
        private System.Windows.Forms.TextBox _txtFormula;

        /// <summary>
        /// Default info object; the AutoStart setter replaces it, and the getter writes into
        /// whichever instance is current and returns it.
        /// </summary>
        private IAutoStartInfo autoStartInfo = new AutoStartInfo();
        /// <summary>
        /// Stays null until the AutoStart setter receives a template; OnSavedClicked refuses to
        /// close with OK while it is null.
        /// </summary>
        private IDocumentInfo templateInfo = null;
        private System.ComponentModel.IContainer components = null;

        public AutoStartForm()
        {
            this.InitializeComponent();
            this.CustomInitializeComponent();
        }

        /// <summary>
        /// Reads and writes go through the controls, so the setter's order matters: the model is
        /// selected first because OnModelChanged clears the attribute combo and the users'
        /// attribute and owner columns, and anything applied before it would be wiped.
        /// </summary>
        public IAutoStartInfo AutoStart
        {
            get
            {
                AttributeItem attributeItem = this.attributeModelComboBox.SelectedItem as AttributeItem;
                // The attribute is kept only while the combo is enabled, which
                // OnActionListItemChecked allows only when the After Update action is checked;
                // otherwise an empty string is stored.
                autoStartInfo.Attribute = this.attributeModelComboBox.Enabled && attributeItem != null && attributeItem.Attribute != null ? attributeItem.Attribute.Name : string.Empty;
                // Expects a ModelItem to be selected; the as-cast yields null for anything else
                // and dereferencing Model would then throw.
                autoStartInfo.Model = (this.modelComboBox.SelectedItem as ModelItem).Model.ModelName;
                autoStartInfo.Template = templateInfo;
                autoStartInfo.Formula = _txtFormula.Text;

                List<AutoStartAction> actions = new List<AutoStartAction>();
                foreach (AutoStartActionListViewItem autoStartActionListViewItem in this.actionListView.CheckedItems)
                {
                    actions.Add(autoStartActionListViewItem.Action);
                }

                List<IAutoStartUser> users = new List<IAutoStartUser>();
                // Users list columns are 0 role, 1 role id, 2 attribute, 3 owner ("Yes" or empty);
                // rows with no attribute are left out of the result.
                foreach (ListViewItem item in this.usersListView.Items)
                {
                    if (!string.IsNullOrEmpty(item.SubItems[2].Text))
                    {
                        IAutoStartUser user = new AutoStartUser();
                        user.UserRole = item.SubItems[0].Text;
                        user.UserRoleId = item.SubItems[1].Text;
                        user.Attribute = item.SubItems[2].Text;
                        user.IsOwner = item.SubItems[3].Text == "Yes";
                        users.Add(user);
                    }
                }
                this.autoStartInfo.Users = users;

                autoStartInfo.Actions = actions;
                // Actions are sorted with AutoStartActionComparer so the stored list follows that
                // comparer's order rather than the check order in the list view.
                this.autoStartInfo.Actions.Sort(new AutoStartActionComparer());

                return this.autoStartInfo;
            }
            set
            {
                this.autoStartInfo = value;

                // Model names are matched case-insensitively; if none matches, the combo keeps its
                // current selection.
                if (!string.IsNullOrEmpty(this.autoStartInfo.Model))
                {
                    for (int itemIndex = 0; itemIndex < this.modelComboBox.Properties.Items.Count; ++itemIndex)
                    {
                        if (this.modelComboBox.Properties.Items[itemIndex] is ModelItem && string.Compare((this.modelComboBox.Properties.Items[itemIndex] as ModelItem).Model.ModelName, this.autoStartInfo.Model, true) == 0)
                        {
                            this.modelComboBox.SelectedIndex = itemIndex;
                            break;
                        }
                    }
                }

                // The template's roles become the rows of the users list, with empty attribute and
                // owner columns filled in by the loop below.
                if (value.Template != null)
                {
                    this.Text = String.Format("{0} - {1} Auto Start",
                                    DomainManager.Instance.Domain,
                                    FileSystemLayer.GetFileNameWithoutExtension(value.Template.Name));
                    templateInfo = value.Template;

                    List<WorkflowInstanceUser> users = WorkflowUtil.Instance.Session.GetInstanceRoles(value.Template);
                    foreach (WorkflowInstanceUser user in users)
                    {
                        ListViewItem item = new ListViewItem(new string[] { user.UserRole, user.UserId, string.Empty, string.Empty });
                        this.usersListView.Items.Add(item);
                    }
                }

                // A stored user is applied only to a row whose role and role id both match
                // exactly; stored users with no matching row are dropped.
                foreach (IAutoStartUser user in value.Users)
                {
                    foreach (ListViewItem item in this.usersListView.Items)
                    {
                        if (user.UserRole == item.SubItems[0].Text && user.UserRoleId == item.SubItems[1].Text)
                        {
                            item.SubItems[2].Text = user.Attribute;
                            item.SubItems[3].Text = user.IsOwner ? "Yes" : string.Empty;
                        }
                    }
                }

                // All actions are unchecked before the stored ones are checked; each Checked
                // change raises ItemChecked, so the attribute combo's enabled state ends up
                // reflecting the stored actions.
                foreach (ListViewItem item in this.actionListView.Items)
                {
                    item.Checked = false;
                }

                foreach (AutoStartAction action in this.autoStartInfo.Actions)
                {
                    foreach (AutoStartActionListViewItem item in this.actionListView.Items)
                    {
                        if (item.Action == action)
                        {
                            item.Checked = true;
                            break;
                        }
                    }
                }

                // The attribute is selected only after the model, since OnModelChanged repopulates
                // this combo when the model changes.
                if (!string.IsNullOrEmpty(this.autoStartInfo.Attribute))
                {
                    for (int itemIndex = 0; itemIndex < this.attributeModelComboBox.Properties.Items.Count; ++itemIndex)
                    {
                        if (this.attributeModelComboBox.Properties.Items[itemIndex] is AttributeItem && EntityUtil.IsAttribute(this.autoStartInfo.Attribute, (this.attributeModelComboBox.Properties.Items[itemIndex] as AttributeItem).Attribute, false))
                        {
                            this.attributeModelComboBox.SelectedIndex = itemIndex;
                            break;
                        }
                    }
                }

                _txtFormula.Text = autoStartInfo.Formula;
            }
        }

        /// <summary>
        /// Fills the model combo with models that are not abstract, not the entity model itself,
        /// and either aggregate the entity model, carry a true "auto.start" attribute, or have a
        /// hook class that is an IAutoStartCrudHook; a hook whose class creation throws is skipped.
        /// The model handler is attached before the items are added, so selecting index 0 already
        /// builds the attribute combo. One check item is added per AutoStartAction value, and the
        /// attribute combo starts disabled until an action enables it.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

            // models
            List<IDataDrivenModel> models = new List<IDataDrivenModel>();
            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(false).Values)
            {
                if (model.Attributes.GetBoolean("abstract") || models.Contains(model))
                    continue;

                if (string.Compare(model.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
                {
                    continue;
                }

                List<IDataDrivenModel> aggregatedModels = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true);
                if ((aggregatedModels.Contains(model)) ||
                    (model.Attributes.GetBoolean("auto.start", false)))
                {
                    models.Add(model);
                }
                else if (model.HookClasses != null)
                {
                    foreach (ClassInitialiser classInitialiser in model.HookClasses)
                    {
                        try
                        {
                            IAutoStartCrudHook autoStartCrudHook = classInitialiser.GetClass() as IAutoStartCrudHook;
                            if (autoStartCrudHook == null)
                            {
                                continue;
                            }

                            autoStartCrudHook.Model = model;
                            models.Add(model);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            this.modelComboBox.SelectedIndexChanged += this.OnModelChanged;

            List<ModelItem> modelItems = new List<ModelItem>();
            foreach (IDataDrivenModel model in models)
            {
                modelItems.Add(new ModelItem(model));
            }
            modelItems.Sort(new ModelItemComparer());

            this.modelComboBox.Properties.Items.AddRange(modelItems);
            if (this.modelComboBox.Properties.Items.Count != 0)
            {
                this.modelComboBox.SelectedIndex = 0;
            }

            // actions
            this.actionListView.Items.Clear();
            foreach (AutoStartAction action in Enum.GetValues(typeof(AutoStartAction)))
            {
                this.actionListView.Items.Add(new AutoStartActionListViewItem(action));
            }

            this.actionListView.ItemChecked += this.OnActionListItemChecked;

            this.usersListView.KeyDown += this.OnUsersKeyDown;

            this.attributeModelComboBox.Enabled = false;
        }

        /// <summary>
        /// Enables the attribute combo only when After Update is among the checked actions; with no
        /// checked item, or only other actions, it is disabled.
        /// </summary>
        private void OnActionListItemChecked(object sender, ItemCheckedEventArgs e)
        {
            foreach (AutoStartActionListViewItem item in this.actionListView.CheckedItems)
            {
                if (item.Action == AutoStartAction.AfterUpdate)
                {
                    this.attributeModelComboBox.Enabled = true;
                    return;
                }
            }

            this.attributeModelComboBox.Enabled = false;
        }

        /// <summary>
        /// Back or Delete clears the selected row's attribute and owner, which makes the AutoStart
        /// getter leave that role out.
        /// </summary>
        private void OnUsersKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                foreach (ListViewItem item in this.usersListView.SelectedItems)
                {
                    item.SubItems[2].Text = item.SubItems[3].Text = string.Empty;
                }
            }
        }


        /// <summary>
        /// Rebuilds the attribute combo for the newly selected model and clears every user's
        /// attribute and owner, since those attributes belong to the previous model.
        /// </summary>
        private void OnModelChanged(object sender, EventArgs e)
        {
            try
            {
                // this will fire also when selecting a model
                if (this.modelComboBox.Tag != null && (this.modelComboBox.Tag as ModelItem).Model.ModelName == (this.modelComboBox.SelectedItem as ModelItem).Model.ModelName)
                {
                    return;
                }

                this.modelComboBox.Tag = this.modelComboBox.SelectedItem;

                this.attributeModelComboBox.Properties.Items.Clear();
                // An empty first entry is added and selected so that "no attribute" can be chosen.
                this.attributeModelComboBox.SelectedIndex = this.attributeModelComboBox.Properties.Items.Add(string.Empty);

                IDataDrivenModel model = (this.modelComboBox.Tag as ModelItem).Model;

                List<AttributeItem> allAttributes = new List<AttributeItem>();
                // need to handle case model subclasses

                if (model.ModelName.Equals(KnownDataDrivenEntities.CASE, StringComparison.InvariantCultureIgnoreCase))
                {
                    Dictionary<string, IDataDrivenAttributeModel> attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                    Dictionary<string, IDataDrivenModel> allModels = DDMdlCache.Instance.GetAllModels();

                    List<IDataDrivenModel> caseModels = new List<IDataDrivenModel>();
                    foreach (KeyValuePair<string, IDataDrivenModel> entry in allModels)
                    {
                        if (entry.Value is IDataDrivenCaseModel)
                            caseModels.Add(entry.Value);
                    }

                    // The first case model found seeds the set; each later intersection can only
                    // shrink it.
                    CollectAttributeModels(ref attributeModels, caseModels.FirstOrDefault().AttributeModels, string.Empty);

                    foreach (IDataDrivenModel caseSubModel in caseModels)
                    {
                        Dictionary<string, IDataDrivenAttributeModel> rightModels = new Dictionary<string, IDataDrivenAttributeModel>();
                        CollectAttributeModels(ref rightModels, caseSubModel.AttributeModels, string.Empty);
                        // Example: if one case model yields keys Name, Reference, Status and
                        // another yields Name, Reference, the result holds Name and Reference.
                        attributeModels = CommonAttributeModels(attributeModels, rightModels);
                    }

                    foreach (KeyValuePair<string, IDataDrivenAttributeModel> attributeModel in attributeModels)
                    {
                        allAttributes.Add(new AttributeItem(attributeModel.Value));
                    }

                    foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
                    {
                        allAttributes.Add(new AttributeItem(attributeModel));
                    }
                }
                else
                {
                    // For other models an attribute is offered only when it has a UI control class
                    // name and the security check passes for the logged-on user.
                    foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
                    {
                        if (attributeModel.UiControl != null &&
                            !string.IsNullOrEmpty(attributeModel.UiControl.ClassName) &&      // text field
                            SecurityListManager.Instance.Evaluate(attributeModel, Authentication.Instance.LoggedOnUser))
                        {
                            if (model.ModelName.ToLower() == KnownDataDrivenEntities.CASE.ToLower())
                            {
                                if (string.Compare(attributeModel.Name, "Name", true) == 0 ||
                                    string.Compare(attributeModel.Name, "Reference", true) == 0)
                                {
                                    allAttributes.Add(new AttributeItem(attributeModel));
                                }
                            }
                            else
                            {
                                allAttributes.Add(new AttributeItem(attributeModel));
                            }
                        }
                    }
                }

                // sort
                allAttributes.Sort(new AttributeItemComparer());

                foreach (AttributeItem attributeItem in allAttributes)
                {
                    this.attributeModelComboBox.Properties.Items.Add(attributeItem);
                }

                // Attribute and owner choices are reset because they refer to attributes of the
                // model that was just replaced.
                foreach (ListViewItem item in this.usersListView.Items)
                {
                    item.SubItems[2].Text = item.SubItems[3].Text = string.Empty;
                }
            }
            finally
            {
                // Restores the default cursor even when building the attribute list throws.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds attributes to the dictionary under a dotted path key. Attributes without both a UI
        /// control class and an SQL class are kept only if their "role" attribute is Name or
        /// Reference, and all must pass the security check. The dictionary is filled in place.
        /// </summary>
        void CollectAttributeModels(ref Dictionary<string, IDataDrivenAttributeModel> attributeModels,
                                    ICollection models,
                                    string prefix)
        {
            foreach (IDataDrivenAttributeModel attributeModel in models)
            {
                // check security at UI level only 
                if (attributeModel.UiControl == null ||
                    string.IsNullOrEmpty(attributeModel.UiControl.ClassName) ||
                    attributeModel.SqlClass == null ||
                    string.IsNullOrEmpty(attributeModel.SqlClass.ClassName))
                {
                    // must have one
                    if (string.Compare(attributeModel.Attributes.GetString("role"), "Name", true) != 0 &&
                             string.Compare(attributeModel.Attributes.GetString("role"), "Reference", true) != 0)
                        continue;
                }

                if (!SecurityListManager.Instance.Evaluate(attributeModel, Authentication.Instance.LoggedOnUser))
                    continue;

                // Skips an attribute whose name already appears as a segment of the prefix.
                // Example: prefix "Case.Owner" with attribute "Owner" matches ".Owner" at the end
                // and is skipped.
                if (prefix.EndsWith(string.Format(".{0}", attributeModel.Name), StringComparison.CurrentCultureIgnoreCase) ||
                    prefix.IndexOf(string.Format(".{0}.", attributeModel.Name)) != -1)
                    continue;

                // With an empty prefix the key is the bare attribute name; otherwise
                // "prefix.Name". A repeated key overwrites the earlier entry.
                string path = (!string.IsNullOrEmpty(prefix) ? string.Format("{0}.{1}", prefix, attributeModel.Name) : attributeModel.Name);
                attributeModels[path] = attributeModel;
            }
        }

        /// <summary>
        /// Returns the attributes shared by both dictionaries. If one is null the other is returned
        /// as is; if both are null an empty dictionary is returned.
        /// </summary>
        Dictionary<string, IDataDrivenAttributeModel> CommonAttributeModels(Dictionary<string, IDataDrivenAttributeModel> alist, Dictionary<string, IDataDrivenAttributeModel> blist)
        {
            if (alist == null && blist == null)
                return new Dictionary<string, IDataDrivenAttributeModel>();

            else if (alist == null && blist != null)
                return blist;

            else if (alist != null && blist == null)
                return alist;

            // Swaps so the loop walks the smaller dictionary; kept values therefore come from
            // whichever input was smaller.
            if (alist.Count > blist.Count)
            {
                Dictionary<string, IDataDrivenAttributeModel> tmp = alist;
                alist = blist;
                blist = tmp;
            }

            Dictionary<string, IDataDrivenAttributeModel> rv = new Dictionary<string, IDataDrivenAttributeModel>();

            foreach (string key in alist.Keys)
            {
                IDataDrivenAttributeModel lhs = alist[key];
                // A key survives only when both sides have a UI control class name and the two
                // attribute names match ignoring case.
                if (lhs.UiControl == null ||
                    string.IsNullOrEmpty(lhs.UiControl.ClassName))
                    continue;

                if (blist.ContainsKey(key))
                {
                    IDataDrivenAttributeModel rhs = blist[key];
                    if (rhs.UiControl == null ||
                        string.IsNullOrEmpty(rhs.UiControl.ClassName))
                        continue;
                    if (string.Compare(lhs.Name, rhs.Name, true) == 0)
                        rv[key] = lhs;
                }



            }
            return rv;
        }


        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Collects every validation issue before deciding; with none the dialog closes with OK,
        /// otherwise all issues are shown together and the dialog stays open.
        /// </summary>
        private void OnSavedClicked(object sender, EventArgs e)
        {
            List<string> issues = new List<string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (this.actionListView.CheckedItems.Count == 0)
                    issues.Add("Please select at least one action.");

                if (this.templateInfo == null)
                    issues.Add("A Template must be provided.");

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (issues.Count == 0)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                StringBuilder buf = new StringBuilder();
                // Example: with no action checked and no template the header reads "'2' issue(s)",
                // followed by a blank line and both messages.
                buf.AppendFormat("Please fix the following '{0}' issue(s) before attempting to save this Auto Start.", issues.Count);
                buf.AppendLine();
                buf.AppendLine();
                foreach (string issue in issues)
                {
                    buf.AppendLine(issue);
                }
                MessageBox.Show(buf.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens a sub-dialog to pick the selected role's attribute and owner flag from the current
        /// model's attributes; nothing happens without a model selected or when that dialog is
        /// cancelled.
        /// </summary>
        private void OnUserDoubleClick(object sender, EventArgs e)
        {
            ModelItem modelItem = this.modelComboBox.SelectedItem as ModelItem;
            if (modelItem == null)
            {
                return;
            }

            AutoStartUserAttributeForm form = new AutoStartUserAttributeForm();
            form.Attributes = modelItem.Model.AttributeModels;
            // SelectedItems[0] is the only selection because the users list disallows
            // multi-select.
            form.Attribute = this.usersListView.SelectedItems[0].SubItems[2].Text;
            form.IsOwner = this.usersListView.SelectedItems[0].SubItems[3].Text.Equals("Yes");
            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Choosing a new owner first clears the owner column on every row, so at most one row
            // shows "Yes" after this edit.
            if (form.IsOwner)
            {
                foreach (ListViewItem item in this.usersListView.Items)
                {
                    item.SubItems[3].Text = string.Empty;
                }
            }

            this.usersListView.SelectedItems[0].SubItems[2].Text = form.Attribute;
            this.usersListView.SelectedItems[0].SubItems[3].Text = form.IsOwner ? "Yes" : string.Empty;
        }

        /// <summary>
        /// Disposes the designer component container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: model, attribute and formula inputs and the action checklist above a
        /// detail list of users, with Save and Cancel docked at the bottom. The title "{0} - Auto
        /// Start" is a format string that CustomInitializeComponent fills with the domain name.
        /// Save and Cancel buttons are bound to OnSavedClicked and OnCancelClicked, and
        /// double-clicking a user row calls OnUserDoubleClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this._txtFormula = new System.Windows.Forms.TextBox();
            this._lblFormula = new DevExpress.XtraEditors.LabelControl();
            this.attributeModelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.attributeLabel = new System.Windows.Forms.Label();
            this.usersListView = new System.Windows.Forms.ListView();
            this.userColumn = new System.Windows.Forms.ColumnHeader();
            this.userIdHeader = new System.Windows.Forms.ColumnHeader();
            this.attributeColumn = new System.Windows.Forms.ColumnHeader();
            this.ownerHeader = new System.Windows.Forms.ColumnHeader();
            this.actionGroup = new System.Windows.Forms.GroupBox();
            this.actionListView = new System.Windows.Forms.ListView();
            this.modelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.modelLabel = new System.Windows.Forms.Label();
            this.southPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.actionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 290);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(845, 41);
            this.southPanel.TabIndex = 1;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(677, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnSavedClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(758, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this._txtFormula);
            this.fillPanel.Controls.Add(this._lblFormula);
            this.fillPanel.Controls.Add(this.attributeModelComboBox);
            this.fillPanel.Controls.Add(this.attributeLabel);
            this.fillPanel.Controls.Add(this.usersListView);
            this.fillPanel.Controls.Add(this.actionGroup);
            this.fillPanel.Controls.Add(this.modelComboBox);
            this.fillPanel.Controls.Add(this.modelLabel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(845, 290);
            this.fillPanel.TabIndex = 0;
            // 
            // _txtFormula
            // 
            this._txtFormula.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtFormula.Location = new System.Drawing.Point(335, 43);
            this._txtFormula.Name = "_txtFormula";
            this._txtFormula.Size = new System.Drawing.Size(505, 20);
            this._txtFormula.TabIndex = 2;
            // 
            // _lblFormula
            // 
            this._lblFormula.Location = new System.Drawing.Point(291, 46);
            this._lblFormula.Name = "_lblFormula";
            this._lblFormula.Size = new System.Drawing.Size(38, 13);
            this._lblFormula.TabIndex = 7;
            this._lblFormula.Text = "Formula";
            // 
            // attributeModelComboBox
            // 
            this.attributeModelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.attributeModelComboBox.Location = new System.Drawing.Point(70, 43);
            this.attributeModelComboBox.Name = "attributeModelComboBox";
            this.attributeModelComboBox.Size = new System.Drawing.Size(205, 21);
            this.attributeModelComboBox.EditValue = string.Empty;
            this.attributeModelComboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.attributeModelComboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.attributeModelComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.attributeModelComboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.attributeModelComboBox.Properties.Sorted = true;
            this.attributeModelComboBox.TabIndex = 1;
            // 
            // attributeLabel
            // 
            this.attributeLabel.Location = new System.Drawing.Point(16, 43);
            this.attributeLabel.Name = "attributeLabel";
            this.attributeLabel.Size = new System.Drawing.Size(48, 21);
            this.attributeLabel.TabIndex = 5;
            this.attributeLabel.Text = "Attribute";
            this.attributeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // usersListView
            // 
            this.usersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.usersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.userColumn,
            this.userIdHeader,
            this.attributeColumn,
            this.ownerHeader});
            this.usersListView.FullRowSelect = true;
            this.usersListView.GridLines = true;
            this.usersListView.Location = new System.Drawing.Point(22, 119);
            this.usersListView.MultiSelect = false;
            this.usersListView.Name = "usersListView";
            this.usersListView.Size = new System.Drawing.Size(818, 148);
            this.usersListView.TabIndex = 3;
            this.usersListView.UseCompatibleStateImageBehavior = false;
            this.usersListView.View = System.Windows.Forms.View.Details;
            this.usersListView.DoubleClick += new System.EventHandler(this.OnUserDoubleClick);
            // 
            // userColumn
            // 
            this.userColumn.Text = "User";
            this.userColumn.Width = 164;
            // 
            // userIdHeader
            // 
            this.userIdHeader.Text = "User Id";
            // 
            // attributeColumn
            // 
            this.attributeColumn.Text = "Attribute";
            this.attributeColumn.Width = 190;
            // 
            // ownerHeader
            // 
            this.ownerHeader.Text = "Owner";
            // 
            // actionGroup
            // 
            this.actionGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.actionGroup.Controls.Add(this.actionListView);
            this.actionGroup.Location = new System.Drawing.Point(19, 70);
            this.actionGroup.Name = "actionGroup";
            this.actionGroup.Size = new System.Drawing.Size(821, 43);
            this.actionGroup.TabIndex = 3;
            this.actionGroup.TabStop = false;
            this.actionGroup.Text = "Actions";
            // 
            // actionListView
            // 
            this.actionListView.CheckBoxes = true;
            this.actionListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionListView.Location = new System.Drawing.Point(3, 16);
            this.actionListView.Name = "actionListView";
            this.actionListView.Size = new System.Drawing.Size(815, 24);
            this.actionListView.TabIndex = 0;
            this.actionListView.UseCompatibleStateImageBehavior = false;
            this.actionListView.View = System.Windows.Forms.View.List;
            // 
            // modelComboBox
            // 
            this.modelComboBox.Location = new System.Drawing.Point(71, 9);
            this.modelComboBox.Name = "modelComboBox";
            this.modelComboBox.Size = new System.Drawing.Size(204, 21);
            this.modelComboBox.EditValue = string.Empty;
            this.modelComboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.modelComboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.modelComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.modelComboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.modelComboBox.Properties.Sorted = true;
            this.modelComboBox.TabIndex = 0;
            // 
            // modelLabel
            // 
            this.modelLabel.Location = new System.Drawing.Point(17, 9);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(48, 21);
            this.modelLabel.TabIndex = 0;
            this.modelLabel.Text = "Start For";
            this.modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AutoStartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 331);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "AutoStartForm";
            this.Text = "{0} - Auto Start";
            this.southPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.fillPanel.PerformLayout();
            this.actionGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Orders attribute items by display text using the culture-sensitive string comparison.
        /// </summary>
        private class AttributeItemComparer : IComparer<AttributeItem>
        {
            public int Compare(AttributeItem x, AttributeItem y)
            {
                return x.ToString().CompareTo(y.ToString());
            }
        }

        /// <summary>
        /// Wraps an attribute model so the combo box shows a readable label while keeping the model
        /// for lookup.
        /// </summary>
        private class AttributeItem
        {
            public IDataDrivenAttributeModel Attribute
            {
                get { return this.attribute; }
                set { this.attribute = value; }
            }
            private IDataDrivenAttributeModel attribute = null;

            private AttributeItem()
            {

            }

            public AttributeItem(IDataDrivenAttributeModel attribute)
            {
                this.Attribute = attribute;
            }

            /// <summary>
            /// Shows "Title (Name)" when EntityUtil.GetTitle returns a title, otherwise just the
            /// attribute name.
            /// </summary>
            public override string ToString()
            {
                string title = EntityUtil.GetTitle(this.attribute);
                return string.IsNullOrEmpty(title) ? this.attribute.Name : string.Format("{0} ({1})", title, this.attribute.Name);
            }
        }

        /// <summary>
        /// Orders model items by their spaced display text, matching what the user sees.
        /// </summary>
        private class ModelItemComparer : IComparer<ModelItem>
        {
            public int Compare(ModelItem x, ModelItem y)
            {
                return x.ToString().CompareTo(y.ToString());
            }
        }

        /// <summary>
        /// Wraps a data-driven model so the combo box shows a readable name.
        /// </summary>
        private class ModelItem
        {
            public IDataDrivenModel Model
            {
                get { return this.model; }
                set { this.model = value; }
            }
            private IDataDrivenModel model = null;

            public ModelItem(IDataDrivenModel model)
            {
                this.Model = model;
            }

            public override string ToString()
            {
                // Generic case models display as "(All ...)" using the domain's case plural
                // instead of the model name.
                string modelName = this.model is IGenericCaseDataDrivenModel ? string.Format("(All {0})", DomainManager.Instance.CasePlural) : this.model.ModelName;

                StringBuilder buf = new StringBuilder();

                for (int i = 0; i < modelName.Length; i++)
                {
                    // Inserts a space before an uppercase letter that follows a lowercase letter
                    // or digit, from the third character on. Example: "CaseFile" has 'F' at index
                    // 4 after 'e', giving "Case File".
                    if (Char.IsLetterOrDigit(modelName[i]) && Char.IsUpper(modelName[i]) && i > 1 && Char.IsLetterOrDigit(modelName[i - 1]) && !Char.IsUpper(modelName[i - 1]))
                    {
                        buf.Append(' ');
                    }

                    buf.Append(modelName[i]);
                }

                return buf.ToString().Trim();
            }

            /// <summary>
            /// Hash is derived from the display text, so two items showing the same name hash
            /// alike.
            /// </summary>
            public override int GetHashCode()
            {
                return this.ToString().GetHashCode();
            }
        }

        /// <summary>
        /// List view check item whose Tag holds the action value and whose text is the spaced
        /// action name.
        /// </summary>
        private class AutoStartActionListViewItem : ListViewItem
        {
            public AutoStartAction Action
            {
                get { return (AutoStartAction)this.Tag; }
                set
                {
                    // Storing the action in Tag lets the getter cast it back. Text gets a space
                    // before every uppercase letter and is then trimmed, so AfterUpdate becomes
                    // "After Update".
                    this.Tag = value;
                    StringBuilder buf = new StringBuilder();
                    string s = value.ToString();
                    for (int i = 0; i < s.Length; ++i)
                    {
                        char c = s[i];
                        if (char.IsUpper(c))
                        {
                            buf.Append(' ');
                        }

                        buf.Append(c);
                    }
                    this.Text = buf.ToString().Trim();
                }
            }

            public AutoStartActionListViewItem(AutoStartAction action)
            {
                this.Action = action;
            }
        }
    }
}
