/*
 * Edits one system-wide credit controller configuration: a default controller, an assignment type
 * and a grid of assignments. OnLoad fetches employees flagged as credit controllers and fills both
 * name lists from them. LoadSettings unpacks the stored configuration into the controls, with
 * settingsLoading set so the type handler keeps the loaded rows. Changing the type clears or
 * regenerates the grid rows and switches its editing options. Commit validates the form, turns the
 * chosen name back into an employee id, saves the packed configuration and reloads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Library.Configuration;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.BusinessCore.Interface.Constants;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class CreditControllersConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// True only while LoadSettings runs, so that setting the type combo there does not replace
        /// the loaded assignments with empty or generated rows.
        /// </summary>
        private bool settingsLoading;
        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private LabelControl assignmentsLabelControl;
        private DevExpress.XtraGrid.GridControl assignmentsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView assignmentsGridView;
        private ComboBoxEdit creditorTypeComboBoxEdit;
        private ComboBoxEdit defaultControllercomboBoxEdit;
        private BindingSource assignmentsBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox controllerRepositoryItemComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn colAssignmentType;
        private DevExpress.XtraGrid.Columns.GridColumn colControllerName;
        private DevExpress.XtraGrid.Columns.GridColumn colControllerId;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit employeeRepositoryItemButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colAssignmentId;

        /// <summary>
        /// Both services are injected by the CompositeUI container and must be set before OnLoad,
        /// which calls BusinessCoreService directly.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }
        /// <summary>
        /// Every name-to-id conversion in this view searches this list by PreferredName, so with
        /// duplicate names the first match wins.
        /// </summary>
        private List<EmployeeSimpleAggregate> controllers = new List<EmployeeSimpleAggregate>();
        /// <summary>
        /// Replaced wholesale by UpdateAssignmentsBinding; the grid sees it only through
        /// assignmentsBindingSource.
        /// </summary>
        private BindingList<CreditControllerAssignment> assignments = new BindingList<CreditControllerAssignment>();
        /// <summary>
        /// Commit overwrites the fields of this instance, packs it and saves it; LoadSettings then
        /// replaces it with the stored copy.
        /// </summary>
        private CreditControllersConfig controllersConfig = new CreditControllersConfig();

        public CreditControllersConfigView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only employees with IsCreditController set are requested, in the single page given
            // by PageInfo(0, 200).
            controllers = BusinessCoreService.FindEmployeesByCriteria(
                    new EmployeeSearchCriteria
                    {
                        IsCreditController = true
                    }, new PageInfo(0, 200)
                ).ToList();
            var names = GetCreditControllerNames();
            // The same names list feeds both the default combo and the grid's controller cell
            // editor, so both offer identical choices.
            defaultControllercomboBoxEdit.Properties.Items.AddRange(names);
            controllerRepositoryItemComboBox.Items.AddRange(names);
            creditorTypeComboBoxEdit.Properties.Items.AddRange(GetAssignmentTypes());
            // This fires creditorTypeComboBoxEdit_SelectedValueChanged with settingsLoading false,
            // so the grid is reset for the first assignment type.
            creditorTypeComboBoxEdit.SelectedIndex = 0;
            assignmentsBindingSource.DataSource = assignments;
            // The selector drives the button editor in the assignment type column; once the user
            // confirms an employee, the handler below fills the focused row.
            var employeeSelector = new EmployeeSelector(employeeRepositoryItemButtonEdit);
            WorkItem.Items.Add(employeeSelector);
            employeeSelector.ItemSelectionCommitted += EmployeeSelector_ItemSelectionCommitted;
        }

        private void EmployeeSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // If the focus is on the new-item row, a real row is added first so that the values
            // below land in the bound list.
            if (assignmentsGridView.GetSelectedRows().First() == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
        	{
                assignmentsGridView.AddNewRow();
        	} 
            assignmentsGridView.UpdateCurrentRow();
            // The employee's preferred name goes into AssignmentType and its EmployeeID into
            // AssignmentId.
            assignmentsGridView.SetFocusedRowCellValue(colAssignmentType, (e.SelectedItem as FormattedEmployee).Entity.PreferredName);
            assignmentsGridView.SetFocusedRowCellValue(colAssignmentId, (e.SelectedItem as FormattedEmployee).EmployeeID);
        }

        /// <summary>
        /// Display names follow Enum.GetValues order; the type handler casts the combo's
        /// SelectedIndex to the enum, so list position decides the behaviour.
        /// </summary>
        private System.Collections.ICollection GetAssignmentTypes()
        {
            var menu = new List<string>();

            foreach (CreditControllersConfig.AssignmentTypes item in Enum.GetValues(typeof(CreditControllersConfig.AssignmentTypes)))
            {
                menu.Add(EnumUtils.GetDisplayName(item));
            }

            return menu;
        }

        private System.Collections.IList GetCreditControllerNames()
        {
            // One entry per controller, in the same order as controllers, duplicates kept.
            return controllers.Select(c => c.EntityAggregate.Entity.PreferredName).ToList();
        }

        public void LoadSettings()
        {
            settingsLoading = true;
            try
            {
                var config = ConfigurationService.GetConfig(
                    LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System,
                    "config://SelbeRa/Accounting/CreditControllersConfig",
                    "Global",
                    null);
                // A missing record or one without data falls back to a default configuration.
                if (config != null && config.ConfigData != null)
                {
                    controllersConfig = ConfigurationUtils.Unpack<CreditControllersConfig>(config.ConfigData);
                }
                else
                {
                    controllersConfig = new CreditControllersConfig();
                }
            }
            catch
            {
                // Any exception from the read or the unpack lands here, so the page opens with
                // defaults rather than failing.
                controllersConfig = new CreditControllersConfig();
                MessageBoxService.Show("The stored credit controllers configuration could not be loaded. Saving this page replaces it.");
            }
            // A null ControllerAssignments becomes an empty list inside UpdateAssignmentsBinding.
            UpdateAssignmentsBinding(controllersConfig.ControllerAssignments);

            // If no loaded controller has the stored id, the combo is set to null, and
            // ValidateChildren then blocks Commit until a listed name is chosen.
            var controller = controllers.Where(c => c.EntityAggregate.Entity.EntityID == controllersConfig.DefaultControllerId).FirstOrDefault();
            defaultControllercomboBoxEdit.SelectedItem = controller?.EntityAggregate.Entity.PreferredName;
            // Raises the type handler while settingsLoading is still true, so grid options follow
            // the stored type but the loaded rows stay.
            creditorTypeComboBoxEdit.SelectedItem = controllersConfig.AssignmentType;

            settingsLoading = false;
        }

        public override bool ValidateChildren()
        {
            bool result = true;
            result = base.ValidateChildren();
            // Contains compares with Equals, so a null selection or any text not exactly matching
            // a listed name fails.
            if (!GetCreditControllerNames().Contains(defaultControllercomboBoxEdit.SelectedItem))
            {
                MessageBoxService.Show("A valid default credit controller must be specified.");
                result = false;
            }

            return result;
        }

        public bool Commit()
        {
            if (!ValidateChildren())
            {
                return false;
            }

            // Validation above guarantees a matching name, so FirstOrDefault finds an employee
            // here; its EntityID is what gets stored.
            controllersConfig.DefaultControllerId = controllers.Where(c => c.EntityAggregate.Entity.PreferredName ==
                (string)defaultControllercomboBoxEdit.SelectedItem).FirstOrDefault().EntityAggregate.Entity.EntityID;

            controllersConfig.AssignmentType = (string)creditorTypeComboBoxEdit.SelectedItem;
            // Read back from the binding source so rows added or edited in the grid are included.
            assignments = (BindingList<CreditControllerAssignment>)assignmentsBindingSource.DataSource;
            controllersConfig.ControllerAssignments = assignments.ToList();

            ConfigurationService.SaveConfig(
                LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.System,
                "config://SelbeRa/Accounting/CreditControllersConfig",
                "Global",
                ConfigurationUtils.Pack<CreditControllersConfig>(controllersConfig),
                null);

            // Reloading puts the saved values back into the controls.
            LoadSettings();

            return true;
        }

        /// <summary>
        /// Nothing is reverted; unsaved edits stay in the controls.
        /// </summary>
        public void Cancel()
        {
        }

        private void creditorTypeComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            // Outside loading, any type change discards the current rows before the case below
            // possibly regenerates them.
            if (!settingsLoading)
            {
                UpdateAssignmentsBinding(null);
            }
            // Visibility and ColumnEdit are reset first so every case starts from the same state.
            assignmentsLabelControl.Visible = true;
            assignmentsGridControl.Visible = true;
            colAssignmentType.ColumnEdit = null;
            switch ((CreditControllersConfig.AssignmentTypes)creditorTypeComboBoxEdit.SelectedIndex)
            {
                case CreditControllersConfig.AssignmentTypes.DefaultControllerOnly:
                    assignmentsLabelControl.Visible = false;
                    assignmentsGridControl.Visible = false;
                    break;
                // Free-form types: rows are added through the top new-item row and the type cell
                // picks an employee via the button editor.
                case CreditControllersConfig.AssignmentTypes.ClientPartner:
                    assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
                    colAssignmentType.OptionsColumn.AllowEdit = true;
                    colAssignmentType.ColumnEdit = employeeRepositoryItemButtonEdit;
                    break;
                case CreditControllersConfig.AssignmentTypes.ResponsiblePerson:
                    assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
                    colAssignmentType.OptionsColumn.AllowEdit = true;
                    colAssignmentType.ColumnEdit = employeeRepositoryItemButtonEdit;
                    break;
                // Fixed-list types: no new rows and the type column is read-only; rows are
                // generated from the service with ControllerId -1, which the grid handler also
                // uses for no matching controller.
                case CreditControllersConfig.AssignmentTypes.ResponsiblePersonsDepartment:
                    assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
                    colAssignmentType.OptionsColumn.AllowEdit = false;
                    // While loading, the stored rows are kept instead of regenerated from the
                    // service.
                    if (!settingsLoading)
                    {
                        PropertyValueAggregate[] locations = BusinessCoreService.FindPropertyValues(EmployeePropertyID.Department);
                        UpdateAssignmentsBinding(locations.Select(c => new CreditControllerAssignment { AssignmentType = c.Name, ControllerId = -1 }).ToList());
                    }
                    break;
                case CreditControllersConfig.AssignmentTypes.DivisionofMatter:
                    assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
                    colAssignmentType.OptionsColumn.AllowEdit = false;
                    if (!settingsLoading)
                    {
                        Division[] divisions = BusinessCoreService.FindDivisions(null);
                        UpdateAssignmentsBinding(divisions.Select(d => new CreditControllerAssignment { AssignmentType = d.DivisionName, ControllerId = -1 }).ToList());
                    }
                    break;
                case CreditControllersConfig.AssignmentTypes.MatterCategory:
                    assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
                    colAssignmentType.OptionsColumn.AllowEdit = false;
                    if (!settingsLoading)
                    {
                        // Same pattern with the values returned by FindPropertyValues(9L).
                        PropertyValueAggregate[] firmTiers = BusinessCoreService.FindPropertyValues(9L);
                        UpdateAssignmentsBinding(firmTiers.Select(c => new CreditControllerAssignment { AssignmentType = c.Name, ControllerId = -1 }).ToList());
                    }                    
                    break;
            }
        }

        /// <summary>
        /// BindingList wraps the given list rather than copying it; null yields an empty list.
        /// Rebinding makes the grid show the new rows.
        /// </summary>
        private void UpdateAssignmentsBinding(List<CreditControllerAssignment> creditControllerAssignments)
        {
            if (creditControllerAssignments != null)
            {
                assignments = new BindingList<CreditControllerAssignment>(creditControllerAssignments);
            }
            else
            {
                assignments = new BindingList<CreditControllerAssignment>();
            }
            assignmentsBindingSource.DataSource = assignments;
        }

        private void assignmentsGridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Only edits in the controller name column, matched by column name ignoring case,
            // update the row's ControllerId.
            if (view != null && e.Column.Name.Equals("colControllerName", StringComparison.OrdinalIgnoreCase))
            {                
                // Example: picking a name held by employee 42 sets ControllerId to 42; a name not
                // among the controllers sets -1.
                var controller = controllers.Where(c => c.EntityAggregate.Entity.PreferredName == (string)e.Value).FirstOrDefault();
                // SetRowCellValue raises CellValueChanged again, so the handler is detached around
                // it to avoid re-entering.
                assignmentsGridView.CellValueChanged -= assignmentsGridView_CellValueChanged;
                view.SetRowCellValue(e.RowHandle, "ControllerId", controller != null ? controller.EntityAggregate.Entity.EntityID : -1);
                assignmentsGridView.CellValueChanged += assignmentsGridView_CellValueChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns assignmentsBindingSource, which is disposed with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the assignment label and grid start hidden until the type handler shows
        /// them, and the binding source starts typed to CreditControllerAssignment so the columns
        /// can bind before OnLoad supplies the list.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            groupControl1 = new GroupControl();
            defaultControllercomboBoxEdit = new ComboBoxEdit();
            creditorTypeComboBoxEdit = new ComboBoxEdit();
            assignmentsLabelControl = new LabelControl();
            assignmentsGridControl = new DevExpress.XtraGrid.GridControl();
            assignmentsBindingSource = new BindingSource(components);
            assignmentsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colAssignmentType = new DevExpress.XtraGrid.Columns.GridColumn();
            colAssignmentId = new DevExpress.XtraGrid.Columns.GridColumn();
            colControllerName = new DevExpress.XtraGrid.Columns.GridColumn();
            controllerRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            colControllerId = new DevExpress.XtraGrid.Columns.GridColumn();
            employeeRepositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            labelControl2 = new LabelControl();
            labelControl1 = new LabelControl();
            ((ISupportInitialize)ValidationProvider).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)defaultControllercomboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)creditorTypeComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)assignmentsGridControl).BeginInit();
            ((ISupportInitialize)assignmentsBindingSource).BeginInit();
            ((ISupportInitialize)assignmentsGridView).BeginInit();
            ((ISupportInitialize)controllerRepositoryItemComboBox).BeginInit();
            ((ISupportInitialize)employeeRepositoryItemButtonEdit).BeginInit();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.Controls.Add(defaultControllercomboBoxEdit);
            groupControl1.Controls.Add(creditorTypeComboBoxEdit);
            groupControl1.Controls.Add(assignmentsLabelControl);
            groupControl1.Controls.Add(assignmentsGridControl);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Dock = DockStyle.Fill;
            groupControl1.Location = new System.Drawing.Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(742, 437);
            groupControl1.TabIndex = 2;
            groupControl1.Text = "Credit Controllers";
            // 
            // defaultControllercomboBoxEdit
            // 
            defaultControllercomboBoxEdit.Location = new System.Drawing.Point(321, 62);
            defaultControllercomboBoxEdit.Name = "defaultControllercomboBoxEdit";
            defaultControllercomboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            defaultControllercomboBoxEdit.Size = new System.Drawing.Size(222, 20);
            defaultControllercomboBoxEdit.TabIndex = 8;
            // 
            // creditorTypeComboBoxEdit
            // 
            creditorTypeComboBoxEdit.Location = new System.Drawing.Point(321, 88);
            creditorTypeComboBoxEdit.Name = "creditorTypeComboBoxEdit";
            creditorTypeComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            creditorTypeComboBoxEdit.Size = new System.Drawing.Size(222, 20);
            creditorTypeComboBoxEdit.TabIndex = 7;
            creditorTypeComboBoxEdit.SelectedValueChanged += new EventHandler(creditorTypeComboBoxEdit_SelectedValueChanged);
            // 
            // assignmentsLabelControl
            // 
            assignmentsLabelControl.Location = new System.Drawing.Point(28, 127);
            assignmentsLabelControl.Name = "assignmentsLabelControl";
            assignmentsLabelControl.Size = new System.Drawing.Size(64, 13);
            assignmentsLabelControl.TabIndex = 5;
            assignmentsLabelControl.Text = "Assignments:";
            assignmentsLabelControl.Visible = false;
            // 
            // assignmentsGridControl
            // 
            assignmentsGridControl.DataSource = assignmentsBindingSource;
            assignmentsGridControl.Location = new System.Drawing.Point(28, 147);
            assignmentsGridControl.MainView = assignmentsGridView;
            assignmentsGridControl.Name = "assignmentsGridControl";
            assignmentsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                controllerRepositoryItemComboBox,
                employeeRepositoryItemButtonEdit});
            assignmentsGridControl.Size = new System.Drawing.Size(515, 200);
            assignmentsGridControl.TabIndex = 4;
            assignmentsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                assignmentsGridView});
            assignmentsGridControl.Visible = false;
            // 
            // assignmentsBindingSource
            // 
            assignmentsBindingSource.DataSource = typeof(CreditControllerAssignment);
            // 
            // assignmentsGridView
            // 
            assignmentsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                colAssignmentType,
                colAssignmentId,
                colControllerName,
                colControllerId});
            assignmentsGridView.GridControl = assignmentsGridControl;
            assignmentsGridView.Name = "assignmentsGridView";
            assignmentsGridView.NewItemRowText = "Click here to add a new assignment";
            assignmentsGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            assignmentsGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            assignmentsGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            assignmentsGridView.OptionsView.ShowGroupPanel = false;
            assignmentsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(assignmentsGridView_CellValueChanged);
            // 
            // colAssignmentType
            // 
            colAssignmentType.FieldName = "AssignmentType";
            colAssignmentType.Name = "colAssignmentType";
            colAssignmentType.Visible = true;
            colAssignmentType.VisibleIndex = 0;
            // 
            // colAssignmentId
            // 
            colAssignmentId.Caption = "Assignment Id";
            colAssignmentId.FieldName = "AssignmentId";
            colAssignmentId.Name = "colAssignmentId";
            // 
            // colControllerName
            // 
            colControllerName.ColumnEdit = controllerRepositoryItemComboBox;
            colControllerName.FieldName = "ControllerName";
            colControllerName.Name = "colControllerName";
            colControllerName.Visible = true;
            colControllerName.VisibleIndex = 1;
            // 
            // controllerRepositoryItemComboBox
            // 
            controllerRepositoryItemComboBox.AutoHeight = false;
            controllerRepositoryItemComboBox.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            controllerRepositoryItemComboBox.Name = "controllerRepositoryItemComboBox";
            // 
            // colControllerId
            // 
            colControllerId.FieldName = "ControllerId";
            colControllerId.Name = "colControllerId";
            // 
            // employeeRepositoryItemButtonEdit
            // 
            employeeRepositoryItemButtonEdit.AutoHeight = false;
            employeeRepositoryItemButtonEdit.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            employeeRepositoryItemButtonEdit.Name = "employeeRepositoryItemButtonEdit";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(28, 91);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(128, 13);
            labelControl2.TabIndex = 3;
            labelControl2.Text = "Creditor Assignment Type:";
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(28, 65);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(89, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Default Controller:";
            // 
            // CreditControllersConfigView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupControl1);
            Name = "CreditControllersConfigView";
            Size = new System.Drawing.Size(742, 437);
            ((ISupportInitialize)ValidationProvider).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((ISupportInitialize)defaultControllercomboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)creditorTypeComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)assignmentsGridControl).EndInit();
            ((ISupportInitialize)assignmentsBindingSource).EndInit();
            ((ISupportInitialize)assignmentsGridView).EndInit();
            ((ISupportInitialize)controllerRepositoryItemComboBox).EndInit();
            ((ISupportInitialize)employeeRepositoryItemButtonEdit).EndInit();
            ResumeLayout(false);
        }
    }
}
