/*
 * A matter picker for transfers from office credit to trust: a search bar fills one grid with
 * matter summaries, and the user moves matters into a second grid and enters an allocated amount
 * for each. The presenter pushes search results in through OnUpdateSearch and the selection list
 * through OnUpdateData, and each time the selection list changes the running total goes out
 * through TotalAmountChanged. ValidateChildren checks each allocation against the matter's credit
 * funds and asks the user to confirm any problems. GetTransferTarget then turns the selection into
 * transfer items and a total amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface;
using LANBEREX.SmartClient.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Constants = LANBEREX.SmartClient.Accounting.Interface.Constants;
using EventArgs = System.EventArgs;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public class OfficeToTrustView : ItemListView, ITrustOfficeTransferSmartPart
	{
		/// <summary>
		/// Set only through the Presenter property, which also points the presenter back at this
		/// view; OnLoad and the search methods assume it is non-null.
		/// </summary>
		private OfficeToTrustViewPresenter _presenter;
		//Results from the Matter Search
		private ItemTrackingList<UIMatterAccountSummary> _results;
		//Selected matters
		private ItemTrackingList<UIMatterAccountSummary> _selectedMatters;
		/// <summary>
		/// Null until SetContext runs, and passed as-is to every matter search.
		/// </summary>
		private FormattedAccountingDivision _contextDivision;

		public OfficeToTrustView()
		{
			InitializeComponent();

			// Hands both grids to the base list view, which then drives searching, selecting and
			// deselecting against them.
			ItemXtraGridView = searchedMattersGridView;
			SelectionXtraGridView = selectedMattersGridView;

			// Replaces the designer's fixed captions and currency formats with resource values, so
			// the two grids format balances the same way.
			colTrustBalance.Caption = gridColumn10.Caption = UIResources.TrustBalance;
			colTrustBalance.DisplayFormat.FormatString = gridColumn10.DisplayFormat.FormatString =
				FormatResources.CurrencyCreditPositive;
			colOfficeCredits.DisplayFormat.FormatString = gridColumn11.DisplayFormat.FormatString = gridColumn12.DisplayFormat.FormatString =
			  FormatResources.CurrencyCreditPositive;

			// Placeholder list so ValidateChildren and GetTransferTarget can run before the
			// presenter supplies the real selection through OnUpdateData.
			_selectedMatters = new ItemTrackingList<UIMatterAccountSummary>();
		}

		#region ITrustOfficeTransferSmartPart Members
		[CreateNew]
		public OfficeToTrustViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				// The back-reference lets the presenter call OnUpdateSearch and OnUpdateData on
				// this view.
				_presenter.View = this;
			}
		}

		public event EventHandler<EventArgs<decimal>> TotalAmountChanged;
		#endregion

		protected override void OnLoad(System.EventArgs e)
		{
			// Guards against a second load, which would add another search bar to the work item.
			if (HasLoaded)
				return;
			base.OnLoad(e);

			// insert matter search bar view
			MatterSearchBarView _searchBar =
				_presenter.WorkItem.SmartParts.AddNew<MatterSearchBarView>();
			SearchBar = _searchBar;

			//we override and clear the advanced options, because they do not apply here
			_searchBar.AdvancedOptionsVisible = false;

			//Adjust for different workflow
			ShowBottomButtons = true;

			// Called last, so the search bar and bottom buttons already exist when the presenter
			// starts pushing data.
			_presenter.OnViewReady();
		}

		#region Display Rules

		internal void ActivatePage()
		{
			//Activate Ribbon Page Groups for Office Trust Transfer Site
			if (WorkItem.UIExtensionSites.Contains(Constants.UIExtensionSiteNames.OfficeTrustTransferGroups))
			{
				var Site = WorkItem.UIExtensionSites[Constants.UIExtensionSiteNames.OfficeTrustTransferGroups];
				// The Contains check keeps repeated activation from adding the Matter ribbon group
				// twice.
				if (Site != null && !Site.Contains(invoiceRibbonPageGroup))
					Site.Add(invoiceRibbonPageGroup);
			}
		}

		//we need to manually deactivate ribbon page groups
		internal void DeactivatePage()
		{
			//Deactivate Ribbon Page Groups for Office Trust Transfer Site
			if (WorkItem.UIExtensionSites.Contains(Constants.UIExtensionSiteNames.OfficeTrustTransferGroups))
			{
				var Site = WorkItem.UIExtensionSites[Constants.UIExtensionSiteNames.OfficeTrustTransferGroups];
				// Mirrors ActivatePage by removing the group only if it is present.
				if (Site != null && Site.Contains(invoiceRibbonPageGroup))
					Site.Remove(invoiceRibbonPageGroup);
			}
		}

		#endregion

		/// <summary>
		/// Problems found here are warnings, not hard failures: Yes returns the base validation
		/// result, and No returns false.
		/// </summary>
		public override bool ValidateChildren()
		{
			ErrorProvider.ClearErrors();
			var result = base.ValidateChildren();
			var totalAmount = default(decimal);
			IList<string> errors = new List<string>();
			var transferLimits = new Dictionary<long, decimal>();
			foreach (var summary in _selectedMatters)
			{
				decimal officecredit;
				// The limit is worked out once per MatterID, so duplicate rows for one matter are
				// each checked against the same full limit.
				if (transferLimits.ContainsKey(summary.Inner.MatterID))
					officecredit = transferLimits[summary.Inner.MatterID];
				else
				{
					// Credit funds are held as a negative number, so they are negated into a
					// positive limit, e.g. CreditFunds -250 gives a limit of 250 and an allocation
					// of 300 is flagged; null credit funds give 0, so any positive allocation is
					// flagged.
					officecredit = -(summary.CreditFunds ?? 0);
					transferLimits[summary.Inner.MatterID] = officecredit;
				}
				if (summary.AmountAllocated < 0)
					errors.Add(string.Format("Matter {0} has a negative transfer amount.", summary.MatterNumber));
				if (summary.AmountAllocated > officecredit)
					errors.Add(string.Format("Matter {0} does not have sufficient office credits.", summary.MatterNumber));
				// A null allocation counts as zero.
				totalAmount += summary.AmountAllocated ?? default(decimal);
			}
			// Button2 makes No the default, so pressing Enter cancels the transfer.
			if (errors.Count > 0 && DialogResult.No == _presenter.MessageBoxService.Show(
				"The following issues requires your confirmation: \r\n\r\n  -  " 
					+ string.Join("\r\n  -  ", errors.ToArray()) + "\r\n\r\nWould you still like to proceed?",
				"Transfer Validation", MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
				return false;
			return result;
		}

		#region Matter Search Implementation

		//Set the context
		public void SetContext(FormattedAccountingDivision division)
		{
			_contextDivision = division;
		}

		protected override void OnPerformSearch(SearchEventArgs e)
		{
			UIMatterSearchCriteria matterSearch = (UIMatterSearchCriteria)e.SearchCriteria;
			// Clears the status filter so the search returns matters of every status.
			matterSearch.MatterStatuses = null;

			_presenter.FindMatters(_contextDivision, matterSearch, false, e.PageInfo);
		}

		protected override void OnItemSelectionCommit(SelectEventArgs e)
		{
			foreach (UIMatterAccountSummary selectedItem in e.SelectedItems.ToArray().Cast<UIMatterAccountSummary>())
			{
				_selectedMatters.Add(selectedItem);
				// The rows are removed from the search grid while their items go into the
				// selection list, so a matter appears in only one grid.
				searchedMattersGridView.DeleteSelectedRows();
			}
		}

		protected override void OnItemDeselect(SelectEventArgs e)
		{
			foreach (UIMatterAccountSummary unselectedItem in e.SelectedItems.ToArray().Cast<UIMatterAccountSummary>())
			{
				// Deselection is the reverse: the row leaves the selection grid and the matter
				// goes back into the current search results.
				selectedMattersGridView.DeleteSelectedRows();
				// _results is set only by OnUpdateSearch; until it has been given a list there is
				// no result list to return the matter to.
				if (_results != null)
					_results.Add(unselectedItem);
			}
		}

		#endregion

		#region Button Bar Clicks

		private void openMatterBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Does nothing unless the selected entity is a matter summary.
			var matterToOpen = GetSelectedEntity() as UIMatterAccountSummary;

			if (matterToOpen != null)
			{
				_presenter.OpenMatter(matterToOpen.MatterID);
			}
		}
		#endregion

		#region ITrustOfficeTransferSmartPart Members

		public TransferTarget GetTransferTarget()
		{
			var output = new TransferTarget();
			// Builds one TransferItem per selected row, with null allocations as 0, e.g.
			// allocations 100, null and 50 give three items and an Amount of 150.
			foreach (UIMatterAccountSummary transferItem in _selectedMatters)
			{
				//get the MatterID		
				TransferItem item = new TransferItem
				{
					MatterID = transferItem.FormattedMatter.MatterID,
					AmountToPay = transferItem.AmountAllocated ?? 0
				};
				output.TransferItems.Add(item);
				output.Amount += item.AmountToPay;
			}
			return output;
		}

		#endregion

		#region ITransferListSmartPart Members

		public void OnUpdateData(ItemTrackingList<UIMatterAccountSummary> selection)
		{
			// Compares references, so passing the same list again neither rebinds it nor attaches
			// a second ListChanged handler.
			if (_selectedMatters != selection)
			{
				selectionBindingSource.DataSource = _selectedMatters = selection;
				_selectedMatters.ListChanged += (s, e) =>
				{
					// Recomputes the whole total on each ListChanged, skipping null allocations,
					// e.g. 100, null and 50 give 150.
					decimal amount = _selectedMatters.Sum(si => si.AmountAllocated) ?? default(decimal);
					if (TotalAmountChanged != null)
						TotalAmountChanged(this, new EventArgs<decimal>(amount));
				};
			}
		}

		#endregion

		#region IItemListSmartPart Members

		public void OnUpdateSearch(ItemTrackingList<UIMatterAccountSummary> results)
		{
			itemBindingSource.DataSource = _results = results;
			// A null result list is still bound but skips the paging update.
			if (_results != null)
				SetPageInfo(_results);
		}

		#endregion

	    /// <summary>
	    /// Returns the live selection list that the grid edits, not a snapshot.
	    /// </summary>
	    public object GetTransferList()
        {
            return _selectedMatters;
        }

		#region Dispose method

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			gridControl1 = new DevExpress.XtraGrid.GridControl();
			searchedMattersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
			colMatterName = new DevExpress.XtraGrid.Columns.GridColumn();
			colTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
			colOfficeCredits = new DevExpress.XtraGrid.Columns.GridColumn();
			colMatterDetail = new DevExpress.XtraGrid.Columns.GridColumn();
			ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			invoiceRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			gridControl2 = new DevExpress.XtraGrid.GridControl();
			selectedMattersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			colAmountAllocated = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			((ISupportInitialize)itemBindingSource).BeginInit();
			dataGridViewPanel.SuspendLayout();
			((ISupportInitialize)contextualRibbonControl).BeginInit();
			((ISupportInitialize)selectionBindingSource).BeginInit();
			entityListPanel.SuspendLayout();
			((ISupportInitialize)xtraTabControl1).BeginInit();
			xtraTabControl1.SuspendLayout();
			searchTabPage.SuspendLayout();
			selectedTabPage.SuspendLayout();
			((ISupportInitialize)ValidationProvider).BeginInit();
			((ISupportInitialize)ErrorProvider).BeginInit();
			((ISupportInitialize)gridControl1).BeginInit();
			((ISupportInitialize)searchedMattersGridView).BeginInit();
			((ISupportInitialize)ribbonControl1).BeginInit();
			((ISupportInitialize)gridControl2).BeginInit();
			((ISupportInitialize)selectedMattersGridView).BeginInit();
			((ISupportInitialize)repositoryItemTextEdit3).BeginInit();
			SuspendLayout();
			// 
			// itemBindingSource
			// 
			itemBindingSource.DataSource = typeof(UIMatterAccountSummary);
			// 
			// dataGridViewPanel
			// 
			dataGridViewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			dataGridViewPanel.Controls.Add(gridControl1);
			dataGridViewPanel.Dock = DockStyle.Fill;
			dataGridViewPanel.Size = new System.Drawing.Size(715, 234);
			// 
			// contextualRibbonControl
			// 
			contextualRibbonControl.ExpandCollapseItem.Id = 0;
			contextualRibbonControl.Location = new System.Drawing.Point(3, 121);
			// 
			// selectionBindingSource
			// 
			selectionBindingSource.DataSource = typeof(UIMatterAccountSummary);
			// 
			// entityListPanel
			// 
			entityListPanel.Location = new System.Drawing.Point(3, 121);
			entityListPanel.Size = new System.Drawing.Size(721, 271);
			// 
			// xtraTabControl1
			// 
			xtraTabControl1.SelectedTabPage = searchTabPage;
			xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
			xtraTabControl1.Size = new System.Drawing.Size(721, 265);
			xtraTabControl1.TabStop = true;
			// 
			// searchTabPage
			// 
			searchTabPage.Size = new System.Drawing.Size(715, 234);
			searchTabPage.Text = "Search Result (0)";
			// 
			// selectedTabPage
			// 
			selectedTabPage.Controls.Add(gridControl2);
			selectedTabPage.PageVisible = true;
			selectedTabPage.Size = new System.Drawing.Size(715, 329);
			selectedTabPage.Text = "Selection (0)";
			// 
			// gridControl1
			// 
			gridControl1.DataSource = itemBindingSource;
			gridControl1.Dock = DockStyle.Fill;
			gridControl1.Location = new System.Drawing.Point(0, 0);
			gridControl1.MainView = searchedMattersGridView;
			gridControl1.Name = "gridControl1";
			gridControl1.Size = new System.Drawing.Size(715, 234);
			gridControl1.TabIndex = 1;
			gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
												{
														searchedMattersGridView
												});
			// 
			// searchedMattersGridView
			// 
			searchedMattersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			searchedMattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
			searchedMattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
													{
															colClientName,
															colMatterName,
															colTrustBalance,
															colOfficeCredits,
															colMatterDetail
													});
			searchedMattersGridView.GridControl = gridControl1;
			searchedMattersGridView.Name = "searchedMattersGridView";
			searchedMattersGridView.OptionsBehavior.Editable = false;
			searchedMattersGridView.OptionsView.EnableAppearanceEvenRow = true;
			searchedMattersGridView.OptionsView.ShowGroupPanel = false;
			searchedMattersGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[]
														{
																new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colMatterName,
																																	DevExpress.Data.ColumnSortOrder.Ascending)
														});
			// 
			// colClientName
			// 
			colClientName.Caption = "Client Name";
			colClientName.FieldName = "ClientName";
			colClientName.Name = "colClientName";
			colClientName.OptionsColumn.ReadOnly = true;
			colClientName.Visible = true;
			colClientName.VisibleIndex = 1;
			colClientName.Width = 105;
			// 
			// colMatterName
			// 
			colMatterName.Caption = "Matter";
			colMatterName.FieldName = "MatterNumber";
			colMatterName.Name = "colMatterName";
			colMatterName.OptionsColumn.ReadOnly = true;
			colMatterName.Visible = true;
			colMatterName.VisibleIndex = 0;
			colMatterName.Width = 105;
			// 
			// colTrustBalance
			// 
			colTrustBalance.AppearanceHeader.Options.UseTextOptions = true;
			colTrustBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			colTrustBalance.Caption = "Trust Balance";
			colTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
			colTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			colTrustBalance.FieldName = "TrustBalance";
			colTrustBalance.Name = "colTrustBalance";
			colTrustBalance.OptionsColumn.ReadOnly = true;
			colTrustBalance.Visible = true;
			colTrustBalance.VisibleIndex = 4;
			colTrustBalance.Width = 89;
			// 
			// colOfficeCredits
			// 
			colOfficeCredits.AppearanceHeader.Options.UseTextOptions = true;
			colOfficeCredits.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			colOfficeCredits.Caption = "Credit Funds";
			colOfficeCredits.DisplayFormat.FormatString = "{0:c2}";
			colOfficeCredits.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			colOfficeCredits.FieldName = "CreditFunds";
			colOfficeCredits.Name = "colOfficeCredits";
			colOfficeCredits.OptionsColumn.ReadOnly = true;
			colOfficeCredits.Visible = true;
			colOfficeCredits.VisibleIndex = 3;
			colOfficeCredits.Width = 89;
			// 
			// colMatterDetail
			// 
			colMatterDetail.Caption = "Details";
			colMatterDetail.FieldName = "MatterDetail";
			colMatterDetail.Name = "colMatterDetail";
			colMatterDetail.OptionsColumn.ReadOnly = true;
			colMatterDetail.Visible = true;
			colMatterDetail.VisibleIndex = 2;
			colMatterDetail.Width = 256;
			// 
			// ribbonPage1
			// 
			ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[]
										{
												invoiceRibbonPageGroup
										});
			ribbonPage1.Name = "ribbonPage1";
			ribbonPage1.Text = "ribbonPage1";
			// 
			// invoiceRibbonPageGroup
			// 
			invoiceRibbonPageGroup.ItemLinks.Add(openMatterBarButtonItem);
			invoiceRibbonPageGroup.Name = "invoiceRibbonPageGroup";
			invoiceRibbonPageGroup.ShowCaptionButton = false;
			invoiceRibbonPageGroup.Text = "Matter";
			// 
			// openMatterBarButtonItem
			// 
			openMatterBarButtonItem.Caption = "Open Matter";
			openMatterBarButtonItem.Glyph = IconResources.Document_Rename_32;
			openMatterBarButtonItem.Id = 4;
			openMatterBarButtonItem.Name = "openMatterBarButtonItem";
			openMatterBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(openMatterBarButtonItem_ItemClick);
			// 
			// ribbonControl1
			// 
			ribbonControl1.ApplicationButtonText = null;
			ribbonControl1.ExpandCollapseItem.Id = 0;
			ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[]
											{
													ribbonControl1.ExpandCollapseItem,
													openMatterBarButtonItem
											});
			ribbonControl1.Location = new System.Drawing.Point(3, 3);
			ribbonControl1.MaxItemId = 3;
			ribbonControl1.Name = "ribbonControl1";
			ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[]
											{
													ribbonPage1
											});
			ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
			ribbonControl1.Size = new System.Drawing.Size(721, 95);
			ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
			ribbonControl1.Visible = false;
			// 
			// gridControl2
			// 
			gridControl2.DataSource = selectionBindingSource;
			gridControl2.Dock = DockStyle.Fill;
			gridControl2.Location = new System.Drawing.Point(0, 0);
			gridControl2.MainView = selectedMattersGridView;
			gridControl2.Name = "gridControl2";
			gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[]
													{
															repositoryItemTextEdit3
													});
			gridControl2.Size = new System.Drawing.Size(715, 329);
			gridControl2.TabIndex = 2;
			gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
												{
														selectedMattersGridView
												});
			// 
			// selectedMattersGridView
			// 
			selectedMattersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			selectedMattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
			selectedMattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
													{
															gridColumn8,
															gridColumn9,
															gridColumn10,
															gridColumn11,
															gridColumn12,
															gridColumn13,
															colAmountAllocated
													});
			selectedMattersGridView.GridControl = gridControl2;
			selectedMattersGridView.Name = "selectedMattersGridView";
			selectedMattersGridView.OptionsView.EnableAppearanceEvenRow = true;
			selectedMattersGridView.OptionsView.ShowFooter = true;
			selectedMattersGridView.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumn8
			// 
			gridColumn8.Caption = "Client Name";
			gridColumn8.FieldName = "ClientName";
			gridColumn8.Name = "gridColumn8";
			gridColumn8.OptionsColumn.AllowEdit = false;
			gridColumn8.OptionsColumn.AllowFocus = false;
			gridColumn8.OptionsColumn.ReadOnly = true;
			gridColumn8.Visible = true;
			gridColumn8.VisibleIndex = 0;
			gridColumn8.Width = 105;
			// 
			// gridColumn9
			// 
			gridColumn9.Caption = "Matter Number";
			gridColumn9.FieldName = "MatterNumber";
			gridColumn9.Name = "gridColumn9";
			gridColumn9.OptionsColumn.AllowEdit = false;
			gridColumn9.OptionsColumn.ReadOnly = true;
			gridColumn9.Visible = true;
			gridColumn9.VisibleIndex = 1;
			gridColumn9.Width = 105;
			// 
			// gridColumn10
			// 
			gridColumn10.Caption = "Trust Balance";
			gridColumn10.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
			gridColumn10.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			gridColumn10.FieldName = "TrustBalance";
			gridColumn10.Name = "gridColumn10";
			gridColumn10.OptionsColumn.AllowEdit = false;
			gridColumn10.OptionsColumn.AllowFocus = false;
			gridColumn10.OptionsColumn.ReadOnly = true;
			gridColumn10.Visible = true;
			gridColumn10.VisibleIndex = 4;
			gridColumn10.Width = 71;
			// 
			// gridColumn11
			// 
			gridColumn11.Caption = "Credit Funds";
			gridColumn11.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 CR;$0.00}";
			gridColumn11.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			gridColumn11.FieldName = "CreditFunds";
			gridColumn11.Name = "gridColumn11";
			gridColumn11.OptionsColumn.AllowEdit = false;
			gridColumn11.OptionsColumn.AllowFocus = false;
			gridColumn11.OptionsColumn.ReadOnly = true;
			gridColumn11.Visible = true;
			gridColumn11.VisibleIndex = 3;
			gridColumn11.Width = 71;
			// 
			// gridColumn12
			// 
			gridColumn12.Caption = "Available Credits";
			gridColumn12.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
			gridColumn12.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			gridColumn12.FieldName = "OfficeCredits";
			gridColumn12.Name = "gridColumn12";
			gridColumn12.OptionsColumn.AllowEdit = false;
			gridColumn12.OptionsColumn.AllowFocus = false;
			gridColumn12.OptionsColumn.ReadOnly = true;
			gridColumn12.Width = 71;
			// 
			// gridColumn13
			// 
			gridColumn13.Caption = "Details";
			gridColumn13.FieldName = "MatterDetail";
			gridColumn13.Name = "gridColumn13";
			gridColumn13.OptionsColumn.AllowEdit = false;
			gridColumn13.OptionsColumn.ReadOnly = true;
			gridColumn13.Visible = true;
			gridColumn13.VisibleIndex = 2;
			gridColumn13.Width = 242;
			// 
			// colAmountAllocated
			// 
			colAmountAllocated.Caption = "Allocated";
			colAmountAllocated.ColumnEdit = repositoryItemTextEdit3;
			colAmountAllocated.DisplayFormat.FormatString = "c2";
			colAmountAllocated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			colAmountAllocated.FieldName = "AmountAllocated";
			colAmountAllocated.Name = "colAmountAllocated";
			colAmountAllocated.OptionsColumn.AllowSize = false;
			colAmountAllocated.OptionsColumn.FixedWidth = true;
			colAmountAllocated.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[]
												{
														new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum,
																																"AmountAllocated", "{0:c2}")
												});
			colAmountAllocated.Visible = true;
			colAmountAllocated.VisibleIndex = 5;
			colAmountAllocated.Width = 100;
			// 
			// repositoryItemTextEdit3
			// 
			repositoryItemTextEdit3.AutoHeight = false;
			repositoryItemTextEdit3.DisplayFormat.FormatString = "c2";
			repositoryItemTextEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			repositoryItemTextEdit3.EditFormat.FormatString = "f2";
			repositoryItemTextEdit3.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			repositoryItemTextEdit3.Mask.EditMask = "\\d+(\\.\\d{0,2})?";
			repositoryItemTextEdit3.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
			// 
			// OfficeToTrustView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(ribbonControl1);
			ListViewMode = ListViewModes.NoTextOnlyIcons;
			Name = "OfficeToTrustView";
			Controls.SetChildIndex(ribbonControl1, 0);
			Controls.SetChildIndex(contextualRibbonControl, 0);
			Controls.SetChildIndex(entityListPanel, 0);
			((ISupportInitialize)itemBindingSource).EndInit();
			dataGridViewPanel.ResumeLayout(false);
			((ISupportInitialize)contextualRibbonControl).EndInit();
			((ISupportInitialize)selectionBindingSource).EndInit();
			entityListPanel.ResumeLayout(false);
			((ISupportInitialize)xtraTabControl1).EndInit();
			xtraTabControl1.ResumeLayout(false);
			searchTabPage.ResumeLayout(false);
			selectedTabPage.ResumeLayout(false);
			((ISupportInitialize)ValidationProvider).EndInit();
			((ISupportInitialize)ErrorProvider).EndInit();
			((ISupportInitialize)gridControl1).EndInit();
			((ISupportInitialize)searchedMattersGridView).EndInit();
			((ISupportInitialize)ribbonControl1).EndInit();
			((ISupportInitialize)gridControl2).EndInit();
			((ISupportInitialize)selectedMattersGridView).EndInit();
			((ISupportInitialize)repositoryItemTextEdit3).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		#region Local Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		//Results from the Matter Search
		private DevExpress.XtraGrid.GridControl gridControl1;
		/// <summary>
		/// Search results grid; read-only, sorted by matter number, and registered as the base
		/// ItemXtraGridView.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView searchedMattersGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterName;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName;

		//Selected matters
		private DevExpress.XtraGrid.GridControl gridControl2;
		/// <summary>
		/// Selection grid; the only grid with an editable column and a footer.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView selectedMattersGridView;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		/// <summary>
		/// Bound to OfficeCredits but not set visible in the designer.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;

		/// <summary>
		/// The allocation column, with a Sum footer; its editor's regex mask accepts only unsigned
		/// numbers with up to two decimals.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colAmountAllocated;

		//Button Bar
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
		private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
		/// <summary>
		/// Moved into and out of the office-trust extension site by ActivatePage and
		/// DeactivatePage.
		/// </summary>
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup invoiceRibbonPageGroup;
		private DevExpress.XtraGrid.Columns.GridColumn colTrustBalance;
		private DevExpress.XtraGrid.Columns.GridColumn colOfficeCredits;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterDetail;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;

		#endregion
	}

}
