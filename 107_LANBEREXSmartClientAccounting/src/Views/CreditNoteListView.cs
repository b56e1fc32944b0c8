/*
 * Shows credit notes in a grid and adds a ribbon page with print actions to the host's contextual
 * menu while the view is shown or its tab page is active. The injected presenter runs searches and
 * default loads, then hands results back through UpdateView, which rebinds the grid's binding
 * source. The show and activate hooks add the ribbon page and task group, and the hide and
 * deactivate hooks remove them. The presenter must be injected before OnLoad, since OnLoad and
 * nearly every handler dereference it. Double-clicking a row and Print Credit Note both print the
 * focused credit note, and View Invoice prints that note's invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class CreditNoteListView : ItemListView, IRibbonTabPageView
	{
		#region Contants
		#endregion

		#region Fields
		private PageInfo currentPage;
		protected bool CanFinalise;
		protected bool CanDraft;
		protected bool CanOfficePost;
		protected bool CanCancelFinalise;
		protected bool CanWriteOff;
		protected bool CanModifyNotes;
		protected bool CanModifyInstalmentPlan;
		#endregion

		#region Properties
		CreditNoteListViewPresenter _presenter;
        private System.Threading.CancellationTokenSource _tokenSource = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// The attribute has the builder create a fresh presenter and pass it through this setter,
        /// which links the presenter back to this view and adds a search bar to the presenter's
        /// work item.
        /// </summary>
        [CreateNew]
		public CreditNoteListViewPresenter Presenter
		{
			set
			{
				this._presenter = value;
				this._presenter.View = this;
				this.SearchBar = _presenter.WorkItem.SmartParts.AddNew<CreditNoteSearchBarView>();
			}
		}
		#endregion

		#region Constructor
		public CreditNoteListView()
			: base()
		{
			// This must run first so creditNoteDataGridView exists before it is handed to the base
			// class below.
			this.InitializeComponent();

			//older Smartclient design backs up - not sure why it design this way
			//so we will leave it, not wanting to break something
			//generally you should not use the smartclient grid, but the AccountingEntitylistView way
			//don't try doing this in the future
			this.ItemXtraGridView = this.creditNoteDataGridView;
			// The designer gives this button no caption, so the text is taken from a resource at
			// runtime.
			cancelInvoiceBarButtonItem.Caption = SelbeRa.Accounting.Resources.UIResources.CancelInvoice;
		}
		#endregion
		
		#region System EventHandler
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// In the designer no presenter is injected, so these calls are skipped there.
			if (!this.DesignMode)
			{
				this._presenter.OnViewReady();

				// Add the tab page whenever view is loaded
				this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(tabRibbonPage);
				this.AllowDelete = false;
			}

			// Allow edit on invoice's note only
			this.SetColumnsToReadOnly();
		}
		#endregion

		#region Support Method
		private void SetColumnsToReadOnly()
		{
			// Make all columns to read only, except for note
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.creditNoteDataGridView.Columns)
			{
				// No column defined in the designer is named colNote, so every current column
				// becomes read-only.
				if (column.Name != "colNote")
				{
					column.OptionsColumn.AllowEdit = false;
				}
			}
		}
		#endregion
		public DevExpress.XtraGrid.Views.Grid.GridView SelectorGridView
		{
			get { return this.selectorGridView; }
		}

		#region Override
		protected override void OnShowContextualMainMenu()
		{
			base.OnShowContextualMainMenu();

			// Add tab page to the main window's ribbon
			UIExtensionSite mainMenu = this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			// OnLoad and OnPageActivate also add this page, so the check keeps this path from
			// adding a second copy.
			if (!mainMenu.Contains(this.tabRibbonPage))
			{
				mainMenu.Add(this.tabRibbonPage);
			}
		}

		protected override void OnHideContextualMainMenu()
		{
			// Remove the tab page from ribbon
			UIExtensionSite mainMenu = this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
			// The other paths add the page without checking, so it may be registered more than
			// once, and the loop removes every copy.
			while (mainMenu.Contains(this.tabRibbonPage))
			{
				mainMenu.Remove(this.tabRibbonPage);
			}
			base.OnHideContextualMainMenu();
		}

		public override DevExpress.XtraBars.Ribbon.RibbonPageCategory ContextualRibbonPageCategory
		{
			get { return null; }
		}

		protected override void OnPerformSearch(SearchEventArgs e)
		{
			// The cast sits outside the try, so a criteria object of another type throws before
			// the cursor is changed.
			CreditNoteSearchCriteria creditNoteSearch = (CreditNoteSearchCriteria)e.SearchCriteria;
			try
			{

				// The finally block restores the default cursor even if the presenter's search
				// throws.
				Cursor.Current = Cursors.AppStarting;
				this._presenter.FindBySearchCriteria(creditNoteSearch, e.PageInfo);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		protected override void OnItemSelect(SelectEventArgs e)
		{
			base.OnItemSelect(e);
		}

		protected override void OnItemCreate()
		{
			base.OnItemCreate();
		}
		#endregion

		#region Handle Event
		public void UpdateView(IList<LANBEREX.Infrastructure.Domain.CreditNote> creditNotes)
        {
            var token = _tokenSource.Token;
            // The comparison is by reference, so passing back the same list after changing its
            // contents does not refresh the grid. ResetBindings(false) makes bound controls reread
            // the items with the schema unchanged.
            if (this.itemBindingSource.DataSource != creditNotes)
			{
				this.itemBindingSource.DataSource = creditNotes;
				this.itemBindingSource.ResetBindings(false);
			}
		}
		#endregion

		#region ITabPageView Members

		public DevExpress.XtraBars.BarCheckItem TabBarItem
		{
			get { return this.tabBarCheckItem; }
		}

		public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
		{
			get { return null; }
		}

		public void OnPageActivate()
		{
			// Data is requested first, before the ribbon page and the task group are attached.
			this._presenter.LoadDefaultData(this.currentPage);

			this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(this.tabRibbonPage);
			// Always 1 relationship page possible only
			if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
			{
				UIExtensionSite ribbonTabPages = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];

				// The Contains check keeps repeated activations from adding the task group more
				// than once.
				if (ribbonTabPages != null
					&& !ribbonTabPages.Contains(this.creditNoteTaskRibbonPageGroup))
				{
					ribbonTabPages.Add(this.creditNoteTaskRibbonPageGroup);
				}
			}
		}

		private void creditNoteDataGridView_DoubleClick(object sender, EventArgs e)
		{
			// Print the selected item
			this.PrintSelected();
		}

		public void OnPageDeactivate()
		{
			// This removes one registration of the page, and OnHideContextualMainMenu's loop
			// clears any others.
			this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(this.tabRibbonPage);
			// Always 1 relationship page possible only
			if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
			{
				UIExtensionSite ribbonTabPages = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
				if (ribbonTabPages != null
					&& ribbonTabPages.Contains(this.creditNoteTaskRibbonPageGroup))
				{
					ribbonTabPages.Remove(this.creditNoteTaskRibbonPageGroup);
				}
			}
		}

		public void OnPageLoad()
		{
		}
		#endregion

		private void viewInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Current is null when the list is empty or no row is focused.
			if (this.itemBindingSource.Current == null)
				return;

			LANBEREX.Infrastructure.Domain.CreditNote creditNote = this.itemBindingSource.Current as LANBEREX.Infrastructure.Domain.CreditNote;
			// A credit note without a linked invoice leaves the click with no effect.
			if (creditNote != null && creditNote.Invoice != null)
			{
				this._presenter.PrintInvoice(creditNote.Invoice.InvoiceID);
			}
		}

		private void printCreditNoteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Print the selected item
			this.PrintSelected();
		}

		/// <summary>
		/// Only the focused row is printed, even when several rows are selected.
		/// </summary>
		private void PrintSelected()
		{
			if (this.itemBindingSource.Current == null)
				return;

			LANBEREX.Infrastructure.Domain.CreditNote creditNote = this.itemBindingSource.Current as LANBEREX.Infrastructure.Domain.CreditNote;
			if (creditNote != null)
			{
				this._presenter.PrintCreditNote(creditNote.CreditNoteID);
			}
		}

		private LANBEREX.Infrastructure.Domain.CreditNote[] SelectedCreditNotes
		{
			get
			{
				// Each selected row handle is mapped to its bound credit note, and the result is
				// an empty array when nothing is selected.
				return this.creditNoteDataGridView.GetSelectedRows().Select(handle => (LANBEREX.Infrastructure.Domain.CreditNote)this.creditNoteDataGridView.GetRow(handle)).ToArray();
			}
		}

		/// <summary>
		/// The whole grid is previewed as currently shown, under the title "Invoice List", whatever
		/// rows are selected.
		/// </summary>
		private void printListingBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Print the current grid without page selection
			this._presenter.PrintingService.ShowPrintPreview("Invoice List", this.creditNoteListGridControl);
        }
    }
}
