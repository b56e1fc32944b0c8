/*
 * Settings view that lists report classes in a master grid, with each class's variations as a
 * detail level, and previews the selected report in a print control beside it. The presenter is
 * injected through the Presenter setter, which also hands the presenter this view; the presenter
 * then pushes data back through the two OnUpdateData overloads. A click on either grid level, or
 * opening its context menu, resolves the selection through GetSelectedReport and passes it to
 * ShowReport, which builds the report when needed and renders it. Popup menu commands act on the
 * same selection and mostly delegate to the presenter.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Configuration;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using LANBEREX.Accounting.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	/// Plugs into the composite UI as a settings page; the three interfaces are driven by the host,
	/// while the grid and menu events are driven by the user.
	/// </summary>
	[SmartPart]
    public class ReportConfigView : BaseView, IInvoiceConfigView, ISettingsItemView, ICommitableView
	{
		#region Members

		ReportConfigViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraPrinting.Control.PrintControl printControl1;
        /// <summary>
        /// Null until the presenter calls the OnUpdateData overload that takes a config;
        /// set-as-default writes the default invoice template into it.
        /// </summary>
        AccountingConfig accountingConfig;
        private System.Windows.Forms.BindingSource templatesBindingSource;
        private DevExpress.XtraGrid.GridControl reportsGridControl;
        private GridView reportsGridView;
        private System.Windows.Forms.BindingSource reportClassBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private GridView variationsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayName;
        private DevExpress.XtraBars.PopupMenu reportPopupMenu;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem duplicateBarButton;
        private DevExpress.XtraBars.BarButtonItem customiseBarButton;
        private DevExpress.XtraBars.BarButtonItem deleteBarButton;
        private DevExpress.XtraBars.BarButtonItem setAsDefaultBarButton;
        private DevExpress.XtraBars.BarButtonItem revertToOriginalBarButton;
        private DevExpress.XtraBars.BarButtonItem renameBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit gridViewTextEdit;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Gate read by variationsGridView_ShowingEditor, so cell editing is only possible while
        /// the rename command is opening the editor.
        /// </summary>
        bool renameRequested = false;
        private DevExpress.XtraBars.BarButtonItem reloadAllBarButton;

		#endregion
		#region Constructor
		public ReportConfigView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Properties

		/// <summary>
		/// The presenter, which manages the workflow
		/// </summary>
		[CreateNew]
		public ReportConfigViewPresenter Presenter
		{
			set
			{
				// Stored before the back-reference is set, so the presenter can already call into
				// the view once View is assigned.
				_presenter = value;
                _presenter.View = this;
			}
		}

		#endregion

		#region ISettingsItemView Members

		void ISettingsItemView.LoadSettings()
		{
			_presenter.LoadSettings();
		}

		#endregion

		#region ICommitView Members

		/// <summary>
		/// Validation runs first; when any child control fails, the presenter is not asked to
		/// commit and false tells the host to stay on this page.
		/// </summary>
		bool ICommitableView.Commit()
		{
            if (ValidateChildren())
            {
                _presenter.Commit();
                return true;
            }

            return false;
		}

		void ICommitableView.Cancel()
		{
		}

        #endregion
        #region IInvoiceTemplateConfigView Members

        /// <summary>
        /// Feeds the master grid; each ReportClass's "Variations" relation supplies the detail rows
        /// shown by variationsGridView.
        /// </summary>
        void IInvoiceConfigView.OnUpdateData(IList<ReportClass> allReports)
        {
            reportClassBindingSource.DataSource = allReports;
        }
        
        /// <summary>
        /// Keeps the config so later set-as-default clicks can update it in place.
        /// </summary>
        void IInvoiceConfigView.OnUpdateData(AccountingConfig config, IList<ReportVariationInfo> templates)
        {
            accountingConfig = config;
            this.templatesBindingSource.DataSource = templates;
        }

        #endregion

        #region Events

        private void templatesBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        private void gridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        #endregion

        #region Handle Report Bar Button Clicks

        /// <summary>
        /// The focused view is either the master view or a detail view created for the variations
        /// level, so comparing with reportsGridView tells which row type is focused. A master row
        /// yields its class's Default variation; a detail row yields the variation itself. The
        /// result is null when the row is not of the expected type or a class has no default.
        /// </summary>
        private ReportVariationInfo GetSelectedReport()
        {
            GridView view = reportsGridControl.FocusedView as GridView;
            ReportVariationInfo selectedReport = null;

            if (view == reportsGridView)
            {
                selectedReport = (view.GetRow(view.FocusedRowHandle) as ReportClass)?.Default;
            }
            else
            {
                selectedReport = view.GetRow(view.FocusedRowHandle) as ReportVariationInfo;
            }

            return selectedReport;
            
        }

        private void duplicateBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReportVariationInfo selectedReport = GetSelectedReport();

            if (selectedReport == null) return;

            _presenter.Duplicate(selectedReport);
            // Redraws the grid so the duplicate added by the presenter appears in the list.
            reportsGridControl.RefreshDataSource();
        }

        private void customiseBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReportVariationInfo selectedReport = GetSelectedReport();
            if (selectedReport == null) return;

            // Reports whose name contains this text are refused with a message and never reach the
            // presenter.
            if (selectedReport.ReportName.Contains("OutsourceMatterListingReport"))
            {
                MessageBox.Show("This report is unavailable for customisation.", "Customise Report", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }

            _presenter.Customise(selectedReport);
        }

        private void deleteBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReportVariationInfo selectedReport = GetSelectedReport();
            if (selectedReport == null) return;

            // Deletion only happens when the user answers Yes.
            if (_presenter.ShowMessageDialog("Are you sure you want to remove this report template?", "Remove Template", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _presenter.Delete(selectedReport);
            }
        }

        private void setAsDefaultBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReportVariationInfo selectedReport = GetSelectedReport();

            if (selectedReport == null) return;

            // Only the invoice report updates the config. A variation equal to the empty-Guid
            // string is stored as null, and any other variation is parsed as a Guid.
            if (selectedReport.Name == "report://LANBEREX.SmartClient.Accounting/InvoiceReport")
            {
                accountingConfig.DefaultInvoiceTemplate = selectedReport.Variation == Guid.Empty.ToString() ? null : new Guid(selectedReport.Variation);
            }

            // Sets the flag on the chosen variation only; other variations are not touched here.
            selectedReport.Default = true;
        }

        private void revertToOriginalBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ReportVariationInfo selectedReport = GetSelectedReport();

            if (selectedReport == null) return;

            if (_presenter.ShowMessageDialog("Are you sure you want to revert this report template back to the factory default?", "Revert Template", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _presenter.Revert(selectedReport);
            }
        }

        #endregion

        private void variationsGridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }

        private void variationsGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels every attempt to open a cell editor except the one started by the rename
            // command.
            e.Cancel = !renameRequested;
        }

        private void renameBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The flag is raised only for the duration of ShowEditor and lowered again, so later
            // clicks on a cell do not start editing.
            renameRequested = true;
            reportsGridControl.FocusedView.ShowEditor();
            renameRequested = false;
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            _presenter.RefreshAllReports();
        }

        /// <summary>
        /// With no selection, the buttons that need a variation are disabled and the preview is
        /// cleared with an empty printing system. Otherwise customise is allowed unless the
        /// variation is the empty-Guid string, and delete is also refused for "Global".
        /// </summary>
        internal void ShowReport(ReportVariationInfo info, bool reload)
        {
            if (info == null)
            {
                renameBarButton.Enabled = false;
                customiseBarButton.Enabled = false;
                deleteBarButton.Enabled = false;
                this.printControl1.PrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();

                return;
            }

            customiseBarButton.Enabled = info.Variation != Guid.Empty.ToString();
            deleteBarButton.Enabled = (info.Variation != "Global" && info.Variation != Guid.Empty.ToString());


            // The report instance is cached on the info; it is rebuilt only on request or when
            // none exists yet. A constructor failure marks the info with Error and leaves Report
            // as it was.
            if (reload || info.Report == null)
            {
                if (info.ReportConstructor != null)
                {
                    try
                    {
                        info.Report = info.ReportConstructor();
                    }
                    catch
                    {
                        info.Error = true;
                    }
                }
            }

            if (info.Report != null)
            {
                XtraReport report = (XtraReport)info.Report;

                try
                {
                    // Failures while generating pages are discarded so that whatever the printing
                    // system holds is still shown.
                    report.CreateDocument(false);
                }
                catch
                {
                }

                this.printControl1.PrintingSystem = report.PrintingSystem;
                this.printControl1.ExecCommand(DevExpress.XtraPrinting.PrintingSystemCommand.ZoomToPageWidth);
                // Returns focus to the grid so keyboard navigation continues after the preview
                // takes over.
                reportsGridControl.Focus();
            }
        }

        private void gridView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Suppresses the grid's built-in menu and refreshes the preview. The preview follows
            // the focused row, while the enable states below use the row under the pointer.
            e.Allow = false;
            reportsGridView_Click(sender, e);

            GridView view = sender as GridView;
            // Master rows are ReportClass objects and detail rows are ReportVariationInfo, so at
            // most one of these two casts succeeds.
            ReportClass reportClass = view.GetRow(e.HitInfo.RowHandle) as ReportClass;
            ReportVariationInfo info = view.GetRow(e.HitInfo.RowHandle) as ReportVariationInfo;

            if (reportClass != null || info != null)
            {
                //Check this is not the Global Variation
                renameBarButton.Enabled = (reportClass == null);
                // Like rename, set-as-default is offered only on variation rows, not on a report
                // class.
                setAsDefaultBarButton.Enabled = (reportClass == null);

                // The event point is in grid coordinates, and ShowPopup expects screen
                // coordinates.
                Point pt = this.reportsGridControl.PointToScreen(e.Point);
                reportPopupMenu.ShowPopup(pt);
            }
        }

        /// <summary>
        /// Shared Click handler for both grid levels, so the preview follows whichever row is
        /// focused, using the cached report.
        /// </summary>
        private void reportsGridView_Click(object sender, EventArgs e)
        {
            var currentReport = GetSelectedReport();
            ShowReport(currentReport, false);
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls added to Controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.variationsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.reportsGridControl = new DevExpress.XtraGrid.GridControl();
            this.reportClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.printControl1 = new DevExpress.XtraPrinting.Control.PrintControl();
            this.templatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.renameBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.setAsDefaultBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.duplicateBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.customiseBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.revertToOriginalBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.reloadAllBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.variationsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportClassBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // variationsGridView
            // 
            this.variationsGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.variationsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDisplayName});
            this.variationsGridView.GridControl = this.reportsGridControl;
            this.variationsGridView.Name = "variationsGridView";
            this.variationsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.variationsGridView.OptionsView.ShowColumnHeaders = false;
            this.variationsGridView.OptionsView.ShowDetailButtons = false;
            this.variationsGridView.OptionsView.ShowGroupPanel = false;
            this.variationsGridView.OptionsView.ShowHorzLines = false;
            this.variationsGridView.OptionsView.ShowIndicator = false;
            this.variationsGridView.OptionsView.ShowVertLines = false;
            this.variationsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView2_FocusedRowChanged);
            this.variationsGridView.Click += new System.EventHandler(this.reportsGridView_Click);
            this.variationsGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.variationsGridView_CellValueChanging);
            this.variationsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.variationsGridView_ShowingEditor);
            this.variationsGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.gridView1_ShowGridMenu);
            // 
            // colDisplayName
            // 
            this.colDisplayName.ColumnEdit = this.gridViewTextEdit;
            this.colDisplayName.FieldName = "Name";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.Visible = true;
            this.colDisplayName.VisibleIndex = 0;
            // 
            // gridViewTextEdit
            // 
            this.gridViewTextEdit.AutoHeight = false;
            this.gridViewTextEdit.Name = "gridViewTextEdit";
            // 
            // reportsGridControl
            // 
            this.reportsGridControl.DataSource = this.reportClassBindingSource;
            this.reportsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.variationsGridView;
            gridLevelNode1.RelationName = "Variations";
            this.reportsGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.reportsGridControl.Location = new System.Drawing.Point(0, 0);
            this.reportsGridControl.MainView = this.reportsGridView;
            this.reportsGridControl.Name = "reportsGridControl";
            this.reportsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.gridViewTextEdit});
            this.reportsGridControl.ShowOnlyPredefinedDetails = true;
            this.reportsGridControl.Size = new System.Drawing.Size(191, 449);
            this.reportsGridControl.TabIndex = 4;
            this.reportsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.reportsGridView,
            this.variationsGridView});
            // 
            // reportClassBindingSource
            // 
            this.reportClassBindingSource.DataSource = typeof(ReportClass);
            // 
            // reportsGridView
            // 
            this.reportsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName});
            this.reportsGridView.GridControl = this.reportsGridControl;
            this.reportsGridView.Name = "reportsGridView";
            this.reportsGridView.OptionsBehavior.Editable = false;
            this.reportsGridView.OptionsDetail.ShowDetailTabs = false;
            this.reportsGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.reportsGridView.OptionsMenu.EnableColumnMenu = false;
            this.reportsGridView.OptionsMenu.EnableFooterMenu = false;
            this.reportsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.reportsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.reportsGridView.OptionsView.ShowColumnHeaders = false;
            this.reportsGridView.OptionsView.ShowGroupPanel = false;
            this.reportsGridView.OptionsView.ShowHorzLines = false;
            this.reportsGridView.OptionsView.ShowIndicator = false;
            this.reportsGridView.OptionsView.ShowVertLines = false;
            this.reportsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.reportsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.reportsGridView.Click += new System.EventHandler(this.reportsGridView_Click);
            this.reportsGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.gridView1_ShowGridMenu);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // printControl1
            // 
            this.printControl1.AutoZoom = true;
            this.printControl1.BackColor = System.Drawing.Color.Empty;
            this.printControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printControl1.ForeColor = System.Drawing.Color.Empty;
            this.printControl1.IsMetric = true;
            this.printControl1.Location = new System.Drawing.Point(0, 0);
            this.printControl1.Name = "printControl1";
            this.printControl1.Size = new System.Drawing.Size(514, 449);
            this.printControl1.TabIndex = 2;
            this.printControl1.TooltipFont = new System.Drawing.Font("Tahoma", 8.25F);
            // 
            // templatesBindingSource
            // 
            this.templatesBindingSource.DataSource = typeof(ReportVariationInfo);
            this.templatesBindingSource.CurrentItemChanged += new System.EventHandler(this.templatesBindingSource_CurrentItemChanged);
            // 
            // reportPopupMenu
            // 
            this.reportPopupMenu.ItemLinks.Add(this.renameBarButton);
            this.reportPopupMenu.ItemLinks.Add(this.setAsDefaultBarButton);
            this.reportPopupMenu.ItemLinks.Add(this.duplicateBarButton);
            this.reportPopupMenu.ItemLinks.Add(this.customiseBarButton);
            this.reportPopupMenu.ItemLinks.Add(this.revertToOriginalBarButton);
            this.reportPopupMenu.ItemLinks.Add(this.deleteBarButton);
            this.reportPopupMenu.Name = "reportPopupMenu";
            this.reportPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // renameBarButton
            // 
            this.renameBarButton.Caption = "Rename...";
            this.renameBarButton.Id = 5;
            this.renameBarButton.Name = "renameBarButton";
            this.renameBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.renameBarButton_ItemClick);
            // 
            // setAsDefaultBarButton
            // 
            this.setAsDefaultBarButton.Caption = "Set as Default";
            this.setAsDefaultBarButton.Id = 3;
            this.setAsDefaultBarButton.Name = "setAsDefaultBarButton";
            toolTipTitleItem1.Text = "Set as Default";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Set the selected report variation as the default variation.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.setAsDefaultBarButton.SuperTip = superToolTip1;
            this.setAsDefaultBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.setAsDefaultBarButton_ItemClick);
            // 
            // duplicateBarButton
            // 
            this.duplicateBarButton.Caption = "Duplicate";
            this.duplicateBarButton.Id = 0;
            this.duplicateBarButton.Name = "duplicateBarButton";
            this.duplicateBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.duplicateBarButton_ItemClick);
            // 
            // customiseBarButton
            // 
            this.customiseBarButton.Caption = "Customise...";
            this.customiseBarButton.Id = 1;
            this.customiseBarButton.Name = "customiseBarButton";
            toolTipTitleItem2.Text = "Customise Report";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Customise the report using the local report designer, then commit the changes to the server so it will be applied across the firm.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.customiseBarButton.SuperTip = superToolTip2;
            this.customiseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.customiseBarButton_ItemClick);
            // 
            // revertToOriginalBarButton
            // 
            this.revertToOriginalBarButton.Caption = "Revert to Original...";
            this.revertToOriginalBarButton.Id = 4;
            this.revertToOriginalBarButton.Name = "revertToOriginalBarButton";
            toolTipTitleItem3.Text = "Revert to Original";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Remove all customisations made to this report and restore to the factory default layout.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.revertToOriginalBarButton.SuperTip = superToolTip3;
            this.revertToOriginalBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.revertToOriginalBarButton_ItemClick);
            // 
            // deleteBarButton
            // 
            this.deleteBarButton.Caption = "Delete...";
            this.deleteBarButton.Id = 2;
            this.deleteBarButton.Name = "deleteBarButton";
            toolTipTitleItem4.Text = "Delete Variation";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Delete the slected report variation.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.deleteBarButton.SuperTip = superToolTip4;
            this.deleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButton_ItemClick);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationIcon = null;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.duplicateBarButton,
            this.customiseBarButton,
            this.deleteBarButton,
            this.setAsDefaultBarButton,
            this.revertToOriginalBarButton,
            this.renameBarButton,
            this.reloadAllBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 7;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.Size = new System.Drawing.Size(711, 0);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // reloadAllBarButton
            // 
            this.reloadAllBarButton.Caption = "Reload All";
            this.reloadAllBarButton.Id = 6;
            this.reloadAllBarButton.Name = "reloadAllBarButton";
            toolTipTitleItem5.Text = "Reload All";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Check the server for all updated reports and update the list of reports accordingly.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.reloadAllBarButton.SuperTip = superToolTip5;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.reportsGridControl);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.printControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(711, 449);
            this.splitContainerControl1.SplitterPosition = 191;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ReportConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.ribbonControl1);
            this.MinimumSize = new System.Drawing.Size(546, 405);
            this.Name = "ReportConfigView";
            this.Size = new System.Drawing.Size(711, 449);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.variationsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportClassBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
