/*
 * Shows one employee's billing grades in a DevExpress grid, lets the user add and soft-delete
 * rows, warns about rows that share an effective date, and saves the changes through the
 * presenter's accounting service. The presenter is injected through the Presenter setter, and
 * OnLoad hands control to it; SetContext then loads the employee's grades and the billing-grade
 * lookup list into binding sources. The Add and Delete buttons and grid edits set a dirty flag
 * that IsDirty reports. ValidateChildren rejects duplicate dates, and Commit sends only the added
 * rows and the deleted IDs before reloading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class EmployeeBillingGradeListView : BaseView,
        IEmployeeBillingGradeListView,
        ICommitableView
    {
        public EmployeeBillingGradeListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each EmployeeBillingGrade is wrapped in a FormattedEmployeeBillingGrade for the grid.
        /// LoadData replaces this list on every load, and Commit reads its added and deleted
        /// changes.
        /// </summary>
        DecoratedItemTrackingList<EmployeeBillingGrade, FormattedEmployeeBillingGrade> employeeBillingGrades;
        /// <summary>
        /// Lookup source for the Billing Grade column editor; its first entry becomes the default
        /// grade for rows added with the Add button.
        /// </summary>
        BindingList<FormattedBillingGrade> billingGrades;
        long employeeID;

        /// <summary>
        /// async void, so callers such as Commit do not wait for the reload. The ID is stored
        /// before LoadData because the query reads it. The AddingNew handler is attached after
        /// loading because LoadData creates a new list, and the new list needs its own handler.
        /// </summary>
        public async void SetContext(long EmployeeID)
        {
            employeeID = EmployeeID;

            await LoadData();

            //DecorateListEventhandler delegates
            employeeBillingGrades.AddingNew += (s, e) =>
            {
                // EffectiveFrom takes today's date with no time part, while LastUpdatedOn keeps
                // the full current time.
                e.NewObject = new FormattedEmployeeBillingGrade(
                    new EmployeeBillingGrade
                    {
                        EmployeeID = employeeID,
                        EffectiveFrom = DateTime.Now.Date,
                        LastUpdatedOn = DateTime.Now
                    });
            };
        }

        /// <summary>
        /// The flag is set by Add, Delete and edits to the two editable columns, and cleared by
        /// LoadData and Commit.
        /// </summary>
        public bool IsDirty()
        {
            return employeeGradesModified;
        }

        /// <summary>
        /// Soft-deleted rows stay in the tracking list but are hidden here. Setting Handled makes
        /// the grid use this decision instead of its own filtering.
        /// </summary>
        private void EmployeeBillingGradeGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            var r = (FormattedEmployeeBillingGrade)employeeBillingGradeGridView.DataController.GetListSourceRow(e.ListSourceRow);
            if (r != null && r.IsDeleted)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }


        /// <summary>
        /// Both service calls run on the thread pool. Each await resumes on the UI thread, so the
        /// binding sources are assigned there. Rows already deleted are excluded from the query.
        /// </summary>
        private async Task LoadData()
        {
            //get the employee type list and decorate it
            var billingGradesList = await Task.Run(() => _presenter.AccountingService.FindEmployeeBillingGrades(new EmployeeBillingGradeSearchCriteria
            {
                EmployeeID = employeeID,
                IncludeDeleted = false
            }).ToList<EmployeeBillingGrade>());
            this.employeeBillingGrades = new DecoratedItemTrackingList<EmployeeBillingGrade, FormattedEmployeeBillingGrade>(billingGradesList, 
                ebg => new FormattedEmployeeBillingGrade(ebg));
            formattedEmployeeBillingGradeBindingSource.DataSource = employeeBillingGrades;

            //load the billing grades
            var bGrades = await Task.Run(() => _presenter.FindBillingGrades());
            this.billingGrades = new BindingList<FormattedBillingGrade>(bGrades);
            formattedBillingGradeBindingSource.DataSource = billingGrades;

            //reset the dirty flag
            employeeGradesModified = false;
        }

        /// <summary>
        /// ObjectBuilder creates a new presenter for each view, and the setter links the presenter
        /// back to this view. It must run before OnLoad, which uses _presenter.
        /// </summary>
        [CreateNew]
        public EmployeeBillingGradeListViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }


        EmployeeBillingGradeListViewPresenter _presenter;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        bool employeeGradesModified = false;

        /// <summary>
        /// AddNew goes through the AddingNew handler from SetContext, so the new row already has
        /// the employee ID and today's date. If the lookup list is empty, no billing grade is
        /// preset.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            //add a new grade and init default values
            var newRow = this.employeeBillingGrades.AddNew();
            if (billingGrades.Count > 0)
            {
                newRow.BillingGradeID = billingGrades[0].BillingGradeID;
            }

            //set the view to add a new row
            employeeBillingGradeGridView.FocusedRowHandle = employeeBillingGradeGridView.GetRowHandle(this.employeeBillingGrades.IndexOf(newRow));
            // The grid sorts by EffectiveFrom in descending order, so the list index was mapped to
            // a row handle above. The editor then opens on the date cell of the new row.
            employeeBillingGradeGridView.FocusedColumn = this.colEffectiveFrom;
            employeeBillingGradeGridView.ShowEditor();
            employeeGradesModified = true;
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            //do a soft delete of the grade
            var selectedGrade = (FormattedEmployeeBillingGrade)employeeBillingGradeGridView.GetRow(employeeBillingGradeGridView.FocusedRowHandle);
            if (selectedGrade == null)
            {
                return;
            }
            // The row is only flagged as deleted. RefreshData reruns CustomRowFilter so the row
            // disappears from view.
            selectedGrade.IsDeleted = true;
            this.employeeBillingGradeGridView.RefreshData();
            employeeGradesModified = true;
        }

        /// <summary>
        /// Custom validation before saving
        /// </summary>
        public override bool ValidateChildren()
        {
            // Two rows count as duplicates if their dates match, whatever the time. For example,
            // two rows on the same day at 09:00 and 17:00 fall into one group of 2, so All returns
            // false and the message box is shown.
            var retVal = base.ValidateChildren();

            retVal &= employeeBillingGrades.Where(e=> !e.IsDeleted)
                    .GroupBy(e => e.Inner.EffectiveFrom.Date)
                    .All(g => g.Count() == 1);

            if (!retVal)
            {
                var message = "Cannot save the Billing Grades." + Environment.NewLine
                    + "Multiple grades have the same 'Effective From' date." + Environment.NewLine
                    + "Please fix it and try again.";
                _presenter.MessageBoxService.Show(message, "Unsaved Notice");
            }

            return retVal;
        }

        public bool Commit()
        {
            try
            {
                // Only additions and deletions are passed to the service: the added rows are
                // unwrapped to their entities, and the deleted rows are reduced to their IDs. If
                // the call throws, the message is shown, Commit returns false, and the list and
                // dirty flag are left as they were.
                this._presenter.AccountingService.SaveEmployeeBillingGrade(
                    this.employeeBillingGrades.GetChanges(EntityChangeType.Added).Select(cc => cc.Inner).ToArray(),
                    this.employeeBillingGrades.GetChanges(EntityChangeType.Deleted).Select(ebg=> ebg.EmployeeBillingGradeID).ToArray()
                    );

                //refresh the data
                SetContext(employeeID);
                // SetContext is not awaited, so this line runs before the reload finishes;
                // LoadData clears the flag again once the reload completes.
                employeeGradesModified = false;
            }
            catch (Exception ex)
            {
                _presenter.MessageBoxService.Show(ex.Message, "Saving Configuration");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the date and grade columns are editable, so these two are the only columns that
        /// mark the view dirty.
        /// </summary>
        private void EmployeeBillingGradeGridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (sender is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                if (e.Column == this.colEffectiveFrom ||
                    e.Column == this.colBillingGrade)
                {
                    employeeGradesModified = true;
                }
            }
        }

        /// <summary>
        /// Per cell, this applies the same rule as ValidateChildren. If any other visible row has
        /// the same date, this cell gets an error icon, so every member of a duplicate pair is
        /// marked.
        /// </summary>
        private void EmployeeBillingGradeGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if(e.Column == this.colEffectiveFrom)
            {
                var cellInfo = e.Cell as GridCellInfo;
                if(cellInfo != null)
                {
                    var rowData = (FormattedEmployeeBillingGrade)employeeBillingGradeGridView.GetRow(e.RowHandle);
                    // Deleted rows and the row itself are skipped. A single row dated today
                    // therefore shows no icon, but adding a second row for today marks both rows.
                    if(employeeBillingGrades.Any(b => b != rowData
                        && !b.IsDeleted
                        && b.EffectiveFrom.Date == rowData.EffectiveFrom.Date))
                    {
                        cellInfo.ViewInfo.ShowErrorIcon = true;
                        cellInfo.ViewInfo.ErrorIconText = "Multiple grades have the same 'Effective From' date";
                    }
                    else
                    {
                        cellInfo.ViewInfo.ShowErrorIcon = false;
                    }
                }
            }

        }

        public void Cancel()
        {
        }

        /// <summary>
        /// Releases the designer components container before the base control disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.employeeBillingGradeGridControl = new DevExpress.XtraGrid.GridControl();
            this.formattedEmployeeBillingGradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.employeeBillingGradeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEmployeeBillingGradeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEffectiveFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.effectiveFromDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colBillingGrade = new DevExpress.XtraGrid.Columns.GridColumn();
            this.billingGradeLookupEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.formattedBillingGradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.addButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBillingGradeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedEmployeeBillingGradeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBillingGradeGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.effectiveFromDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.effectiveFromDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookupEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedBillingGradeBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // employeeBillingGradeGridControl
            // 
            this.employeeBillingGradeGridControl.DataSource = this.formattedEmployeeBillingGradeBindingSource;
            this.employeeBillingGradeGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.employeeBillingGradeGridControl.Location = new System.Drawing.Point(3, 3);
            this.employeeBillingGradeGridControl.MainView = this.employeeBillingGradeGridView;
            this.employeeBillingGradeGridControl.Name = "employeeBillingGradeGridControl";
            this.employeeBillingGradeGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.billingGradeLookupEdit,
            this.effectiveFromDateEdit});
            this.employeeBillingGradeGridControl.Size = new System.Drawing.Size(984, 326);
            this.employeeBillingGradeGridControl.TabIndex = 0;
            this.employeeBillingGradeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.employeeBillingGradeGridView});
            // 
            // formattedEmployeeBillingGradeBindingSource
            // 
            this.formattedEmployeeBillingGradeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedEmployeeBillingGrade);
            // 
            // employeeBillingGradeGridView
            // 
            this.employeeBillingGradeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEmployeeBillingGradeID,
            this.colEffectiveFrom,
            this.colBillingGrade,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy});
            this.employeeBillingGradeGridView.GridControl = this.employeeBillingGradeGridControl;
            this.employeeBillingGradeGridView.Name = "employeeBillingGradeGridView";
            this.employeeBillingGradeGridView.NewItemRowText = "Click here to set new billing grade";
            this.employeeBillingGradeGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.employeeBillingGradeGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.employeeBillingGradeGridView.OptionsCustomization.AllowColumnMoving = false;
            this.employeeBillingGradeGridView.OptionsCustomization.AllowGroup = false;
            this.employeeBillingGradeGridView.OptionsCustomization.AllowSort = false;
            this.employeeBillingGradeGridView.OptionsView.ShowGroupPanel = false;
            this.employeeBillingGradeGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEffectiveFrom, DevExpress.Data.ColumnSortOrder.Descending)});
            this.employeeBillingGradeGridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.EmployeeBillingGradeGridView_CustomRowFilter);
            this.employeeBillingGradeGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.EmployeeBillingGradeGridView_CustomDrawCell);
            this.employeeBillingGradeGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.EmployeeBillingGradeGridView_CellValueChanged);
            // 
            // colEmployeeBillingGradeID
            // 
            this.colEmployeeBillingGradeID.FieldName = "EmployeeBillingGradeID";
            this.colEmployeeBillingGradeID.Name = "colEmployeeBillingGradeID";
            this.colEmployeeBillingGradeID.OptionsColumn.ReadOnly = true;
            // 
            // colEffectiveFrom
            // 
            this.colEffectiveFrom.ColumnEdit = this.effectiveFromDateEdit;
            this.colEffectiveFrom.FieldName = "EffectiveFrom";
            this.colEffectiveFrom.Name = "colEffectiveFrom";
            this.colEffectiveFrom.Visible = true;
            this.colEffectiveFrom.VisibleIndex = 0;
            this.colEffectiveFrom.Width = 163;
            // 
            // effectiveFromDateEdit
            // 
            this.effectiveFromDateEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.effectiveFromDateEdit.AutoHeight = false;
            this.effectiveFromDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.effectiveFromDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.effectiveFromDateEdit.Name = "effectiveFromDateEdit";
            this.effectiveFromDateEdit.NullText = "Enter Date";
            // 
            // colBillingGrade
            // 
            this.colBillingGrade.Caption = "Billing Grade";
            this.colBillingGrade.ColumnEdit = this.billingGradeLookupEdit;
            this.colBillingGrade.FieldName = "BillingGradeID";
            this.colBillingGrade.Name = "colBillingGrade";
            this.colBillingGrade.Visible = true;
            this.colBillingGrade.VisibleIndex = 1;
            this.colBillingGrade.Width = 482;
            // 
            // billingGradeLookupEdit
            // 
            this.billingGradeLookupEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.billingGradeLookupEdit.AutoHeight = false;
            this.billingGradeLookupEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingGradeLookupEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeName", "Billing Grade Name", 98, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeDescription", "Billing Grade Description", 124, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingGradeLookupEdit.DataSource = this.formattedBillingGradeBindingSource;
            this.billingGradeLookupEdit.DisplayMember = "BillingGradeName";
            this.billingGradeLookupEdit.Name = "billingGradeLookupEdit";
            this.billingGradeLookupEdit.NullText = "[Select a Billing Grade]";
            this.billingGradeLookupEdit.ValueMember = "BillingGradeID";
            // 
            // formattedBillingGradeBindingSource
            // 
            this.formattedBillingGradeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedBillingGrade);
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.ColumnEdit = this.effectiveFromDateEdit;
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.ReadOnly = true;
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 2;
            this.colLastUpdatedOn.Width = 163;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.ReadOnly = true;
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 3;
            this.colLastUpdatedBy.Width = 164;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.employeeBillingGradeGridControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(990, 385);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.deleteButton);
            this.panel1.Controls.Add(this.addButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 335);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 47);
            this.panel1.TabIndex = 1;
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(105, 12);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.TabIndex = 1;
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(12, 12);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // EmployeeBillingGradeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EmployeeBillingGradeListView";
            this.Size = new System.Drawing.Size(990, 385);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBillingGradeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedEmployeeBillingGradeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBillingGradeGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.effectiveFromDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.effectiveFromDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookupEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedBillingGradeBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl employeeBillingGradeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView employeeBillingGradeGridView;
        private System.Windows.Forms.BindingSource formattedEmployeeBillingGradeBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colEffectiveFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingGrade;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
        private DevExpress.XtraEditors.SimpleButton addButton;
        private DevExpress.XtraGrid.Columns.GridColumn colEmployeeBillingGradeID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit billingGradeLookupEdit;
        private BindingSource formattedBillingGradeBindingSource;
        /// <summary>
        /// Shared by the EffectiveFrom and LastUpdatedOn columns.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit effectiveFromDateEdit;
    }
}
