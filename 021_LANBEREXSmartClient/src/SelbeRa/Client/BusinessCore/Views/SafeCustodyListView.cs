/*
 * Shows safe-custody packets in an upper grid and the paper documents of the selected packet in a
 * lower grid, with ribbon and popup commands that mostly pass the selected packet or document to
 * the presenter. The presenter arrives through the injected Presenter setter, and OnLoad
 * dereferences it, so injection has to happen before the control loads. A search goes to
 * FindBySearchCriteria, and the packet list comes back through OnUpdateData as an asynchronous
 * source bound to the packet grid. A change of focused packet, or the end of an async load, runs
 * LoadDocuments; the document list then arrives through the other OnUpdateData overload, which
 * also sets which buttons are enabled. Grid layouts are stored in the config field under the
 * current Context, so OnApplySettings must have filled config before any SetContext overload or
 * OnSaveSettings runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.Events;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.BusinessCore.Interface.Constants;
using SelbeRa.Client.BusinessCore.BusinessEntities;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using DevExpress.XtraEditors;
using System.IO;
using SafeCustodyListViewConfig = LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyListView.SafeCustodyListViewConfig;
using SafeCustodySearchBarView = LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyListView.SafeCustodySearchBarView;

namespace SelbeRa.Client.BusinessCore.Views
{
    /// <summary>
    /// The inherited itemBindingSource holds the documents of the selected packet here, not the
    /// packets; the packets live only in packetGridControl's data source.
    /// </summary>
    [SmartPart]
    public class SafeCustodyListView : ItemListView, ISafeCustodyListView, IRibbonTabPageView
    {
        /// <summary>
        /// Set by the SetContext overloads to "Client", "Matter" or "Management"; OnSaveSettings
        /// stores into the management layout slots for any value other than "Client" or "Matter",
        /// including the initial empty string.
        /// </summary>
        string Context = string.Empty;

        /// <summary>
        /// Every command and data request goes through this presenter, assigned once by the
        /// Presenter setter.
        /// </summary>
        private SafeCustodyListViewPresenter _presenter;
        /// <summary>
        /// Set by packetBindingSource_ListChanged when a packet item reports a change.
        /// </summary>
        private bool hasPacketChanges;
        /// <summary>
        /// Created in OnLoad over clientButtonEdit; a committed selection is written into the
        /// focused packet row's Client cell.
        /// </summary>
        private ClientSelector clientSelector;
        /// <summary>
        /// Created in OnLoad over matterButtonEdit; a committed selection is written into the
        /// focused packet row's Matter cell.
        /// </summary>
        private MatterSelector matterSelector;
        /// <summary>
        /// Saved grid layouts as byte arrays, one packet/document pair per context; filled by
        /// OnApplySettings, never left null after it runs.
        /// </summary>
        private SafeCustodyListViewConfig config;
        private PageInfo currentPage;
        /// <summary>
        /// Wraps packetSearchLookUpEdit, the target-packet picker of the "Move Selected" popup, and
        /// is registered in the work item by the Presenter setter.
        /// </summary>
        private PacketSelector popupPacketSelector;
        private System.ComponentModel.IContainer components;
        private BarButtonItem receiveBarButton;
        private BarButtonItem dispatchBarButton;
        private BarButtonItem refreshBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage documentsRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup documentsRibbonPageGroup;
        private DevExpress.XtraGrid.GridControl documentGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView documentGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDocumentName;
        private DevExpress.XtraGrid.Columns.GridColumn colDocumentType;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colReceivedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colSentOutOn;
        private DevExpress.XtraGrid.Columns.GridColumn colDeedNumber;
        private BarButtonItem printListBarButtonItem;
        private BarButtonItem printCoversheetButton;
        private BarButtonItem modifyBarButton;
        private BarButtonItem createPacketButton;
        private BarButtonItem removePacketButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup packetRibbonPageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDetails;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName;
        private BarButtonItem updatePacketButton;
        private DevExpress.XtraGrid.GridControl packetGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView packetGridView;
        private SplitterControl splitterControl1;
        private System.Windows.Forms.BindingSource packetBindingSource;
        private GridColumn colPacketID;
        private GridColumn colPacketNumber;
        private GridColumn colCreatedOn;
        private GridColumn colCreatedBy;
        private GridColumn colLastUpdatedOn;
        private GridColumn colLastUpdatedBy;
        private GridColumn colPacketLocation;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colClient;
        private GridColumn colPacketName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit clientButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colMatter;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
        private BarButtonItem checkInBarButtonItem;
        private BarButtonItem checkOutBarButtonItem;
        private GridColumn colSentOutTo;
        private GridColumn colCheckOutOn;
        private GridColumn colCheckOutEmployeeName;
        private BarButtonItem deleteDocumentBarButtonItem;
        private GridColumn colMemo;
        private GridColumn colDeedStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit deedStatusLookUpEdit;
        private System.Windows.Forms.BindingSource deedStatusBindingSource;
        private System.Windows.Forms.BindingSource paperDocumentsBindingSource;
        private DevExpress.XtraBars.BarButtonItem historyBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy1;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn1;
        private DevExpress.XtraGrid.Columns.GridColumn colDocumentDate;
        private DevExpress.XtraGrid.Columns.GridColumn colReviewedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colReviewedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colSentToAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colReceivedFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes1;
        private DevExpress.XtraGrid.Columns.GridColumn colClientAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTitle;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openClientBarButtonItem;
        private DevExpress.XtraBars.PopupMenu documentPopupMenu;
        private DevExpress.XtraBars.BarSubItem moveSelectedSubItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit packetSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemSearchLookUpEdit1View;
        private DevExpress.XtraBars.BarEditItem packetSearchLookUp;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit repositoryItemSearchLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colNumberSequenceName;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit numberSequenceItemLookUpEdit;
        private System.Windows.Forms.BindingSource numberSequenceBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colNumberSequence;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit numberSequenceItemLookUpEdit1;
        private GridColumn colStorageID;
        /// <summary>
        /// Editor for the StorageID column; its OpenAttachment event is forwarded to the presenter
        /// in OnLoad, and documentGridView_CustomRowCellEdit removes it from rows that have no
        /// storage id.
        /// </summary>
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;

        public SafeCustodyListView()
        {
            InitializeComponent();
            // Hands the packet grid, not the document grid, to ItemListView as its item view.
            ItemXtraGridView = packetGridView;
            // Lets Tab move between cells of the packet grid instead of leaving the control.
            ItemXtraGridView.OptionsNavigation.UseTabKey = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Prevents a second load from adding the selectors to the work item again and
            // subscribing each handler a second time.
            if (HasLoaded)
                return;

            base.OnLoad(e);
            _presenter.OnViewReady();
            // The link carries the attachment's Uri; opening it is left to the presenter.
            attachmentItemHyperLinkEdit.OpenAttachment += (s, t) =>
            {
                _presenter.OpenAttachment(t.Uri);
            };
            // This local is the business safe-custody configuration, not the view-layout config
            // field it shadows; its NumberSequences feed numberSequenceBindingSource, which both
            // number-sequence lookups (packet and document grids) use.
            var config = _presenter.BusinessCoreService.GetSafeCustodyConfig();
            numberSequenceBindingSource.DataSource = config.NumberSequences;

            clientSelector = new ClientSelector(clientButtonEdit);
            // Adding the selector to WorkItem.Items places it in the work item's container next to
            // the presenter.
            _presenter.WorkItem.Items.Add(clientSelector);
            clientSelector.ItemSelectionCommitted += clientSelector_ItemSelectionCommitted;

            matterSelector = new MatterSelector(matterButtonEdit);
            _presenter.WorkItem.Items.Add(matterSelector);
            matterSelector.ItemSelectionCommitted += matterSelector_ItemSelectionCommitted;

            // Permissions control visibility, not the enabled state; enabling is decided
            // separately from the current packet and document selection.
            receiveBarButton.Visibility = modifyBarButton.Visibility = updatePacketButton.Visibility = createPacketButton.Visibility = _presenter.CanEdit ? BarItemVisibility.Always : BarItemVisibility.Never;
            removePacketButton.Visibility = deleteDocumentBarButtonItem.Visibility = _presenter.CanDelete ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Status lookup rows come from the PaperDocumentStatus enum; deedStatusLookUpEdit maps
            // the cell value through "Value" and shows "DisplayName".
            deedStatusBindingSource.DataSource = EnumUtils.ToBindingList<PaperDocumentStatus, PaperDocumentStatusInfo>();

            // Without a contextual ribbon tab site the whole Documents page goes into the main
            // menu site; with one, only its two groups are added later by OnPageActivate.
            if (!base.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add<DevExpress.XtraBars.Ribbon.RibbonPage>(documentsRibbonPage);
        }

        private void clientSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            packetGridView.SetFocusedRowCellValue(colClient, e.SelectedItem);
        }

        private void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            packetGridView.SetFocusedRowCellValue(colMatter, e.SelectedItem);
        }

        /// <summary>
        /// [CreateNew] has ObjectBuilder build a fresh presenter for this view; the setter links it
        /// back to the view, adds the search bar smart part and registers the packet picker used by
        /// "Move Selected".
        /// </summary>
        [CreateNew]
        public SafeCustodyListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                SearchBar = _presenter.WorkItem.SmartParts.AddNew<SafeCustodySearchBarView>();
                popupPacketSelector = new PacketSelector(packetSearchLookUpEdit);
                _presenter.WorkItem.Items.Add(popupPacketSelector);
            }
        }

        /// <summary>
        /// Overridden without calling base, so the base item-open behaviour does not run; opening
        /// happens through the double-click and button handlers instead.
        /// </summary>
        protected override void OnItemOpen(SelectEventArgs e)
        {
        }

        private void receiveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // GetSelectedPacket returns null when no packet row is selected, and that null is
            // passed on to ReceiveDocument unchanged.
            var packet = GetSelectedPacket();
            _presenter.ReceiveDocument(packet);
        }

        private void openMatterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Acts only when a packet is selected and its nullable MatterID has a value.
            var packet = GetSelectedPacket();
            if (packet != null)
                if (packet.MatterID != null)
                    _presenter.OpenMatter(packet.MatterID.Value);
        }

        private void openClientBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same checks as Open Matter, using the packet's nullable ClientID.
            var packet = GetSelectedPacket();
            if (packet != null)
                if (packet.ClientID != null)
                    _presenter.OpenClient(packet.ClientID.Value);
        }

        /// <summary>
        /// Receives a new search result: the packet grid binds directly to the async source, and
        /// each call subscribes to TotalCountChanged on that source so the result count follows the
        /// server's total.
        /// </summary>
        void ISafeCustodyListView.OnUpdateData(AsyncListSource<UIDocumentPacket> packets)
        {
            // Setting a type as the data source empties the document grid, so documents from the
            // previous search's packet do not stay visible beside the new packet list.
            itemBindingSource.DataSource = typeof(IList<FormattedPaperDocument>);
            packetGridControl.DataSource = packets;
            packets.TotalCountChanged += (s, e) =>
            {
                SetResultCount(e.Data);
            };
        }

        /// <summary>
        /// Receives the documents of the selected packet and makes the Documents group visible.
        /// </summary>
        void ISafeCustodyListView.OnUpdateData(IList<FormattedPaperDocument> documents)
        {
            itemBindingSource.DataSource = documents;

            printCoversheetButton.Enabled = printListBarButtonItem.Enabled = true;
            documentsRibbonPageGroup.Visible = true;

            // The four packet buttons follow whether a packet row is selected; for example, if the
            // selection is gone by the time documents arrive, wp is false and print, print-list,
            // delete and modify packet are all disabled.
            bool wp = GetSelectedPacket() != null;

            printCoversheetButton.Enabled = wp;
            printListBarButtonItem.Enabled = wp;
            removePacketButton.Enabled = wp;
            updatePacketButton.Enabled = wp;

            // Selecting the first document means the document buttons reflect a real row right
            // away; for an empty or null list nothing is selected, and updateSelectedDocument
            // disables them.
            if (documents != null && documents.Count != 0)
                documentGridView.SelectRow(0);

            updateSelectedDocument();
        }

        private void refreshBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.RefreshData();
        }

        /// <summary>
        /// No tab bar item is supplied for IRibbonTabPageView.
        /// </summary>
        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            get { return null; }
        }

        /// <summary>
        /// Adds the packet and document groups to the contextual tab site when the work item has
        /// one, and otherwise to the presenter work item's main menu site; OnPageDeactivate removes
        /// the same two groups from the same choice of site, so the two must stay in step.
        /// </summary>
        public void OnPageActivate()
        {
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var site = WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                site.Add<DevExpress.XtraBars.Ribbon.RibbonPageGroup>(packetRibbonPageGroup);
                site.Add<DevExpress.XtraBars.Ribbon.RibbonPageGroup>(documentsRibbonPageGroup);
            }
            else
            {
                var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
                site.Add<DevExpress.XtraBars.Ribbon.RibbonPageGroup>(packetRibbonPageGroup);
                site.Add<DevExpress.XtraBars.Ribbon.RibbonPageGroup>(documentsRibbonPageGroup);
            }
        }

        public void OnPageDeactivate()
        {
            if (WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var site = WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                site.Remove(packetRibbonPageGroup);
                site.Remove(documentsRibbonPageGroup);
            }
            else
            {
                var site = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
                site.Remove(packetRibbonPageGroup);
                site.Remove(documentsRibbonPageGroup);
            }
        }

        public void OnPageLoad()
        {
        }

        /// <summary>
        /// Maps the first handle returned by GetSelectedRows to its row; yields null when nothing
        /// is selected or the row is not a FormattedPaperDocument, and with multi-select only that
        /// first document is used.
        /// </summary>
        private FormattedPaperDocument GetSelectedDocument()
        {
            return documentGridView.GetSelectedRows()
                .Select(handle => documentGridView.GetRow(handle) as FormattedPaperDocument)
                .FirstOrDefault();
        }

        private void dispatchBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the first selected document is dispatched, even when several are selected.
            FormattedPaperDocument doc = GetSelectedDocument();
            if (doc == null)
                return;

            var packet = GetSelectedPacket();
            // Dispatch, check-in, check-out and print list send the packet's Inner object, while
            // history and modify document send the UI packet itself.
            _presenter.DispatchDocument(packet.Inner, doc.DocumentID);
        }

        private void itemBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            updateSelectedDocument();
        }

        /// <summary>
        /// Sets the document buttons from the first selected document. Example: a document that is
        /// checked out and not dispatched enables Dispatch and Check In and disables Check Out; a
        /// dispatched one disables all three; with no document, everything including history,
        /// modify and delete is disabled.
        /// </summary>
        private void updateSelectedDocument()
        {
            bool enableDispatch = false;
            FormattedPaperDocument doc = GetSelectedDocument();
            if (doc != null)
            {
                if (!doc.IsDispatched) enableDispatch = true;
                dispatchBarButton.Enabled = enableDispatch;
                checkInBarButtonItem.Enabled = doc.IsCheckedOut && enableDispatch;
                checkOutBarButtonItem.Enabled = (!doc.IsCheckedOut && !doc.IsDispatched);
                historyBarButtonItem.Enabled = modifyBarButton.Enabled = true;
                deleteDocumentBarButtonItem.Enabled = true;
            }
            else
            {
                historyBarButtonItem.Enabled = dispatchBarButton.Enabled =
                    checkInBarButtonItem.Enabled = checkOutBarButtonItem.Enabled =
                    deleteDocumentBarButtonItem.Enabled = modifyBarButton.Enabled = false;
            }
            // Runs in both branches so the main menu matches the new button states.
            _presenter.RefreshMainMenu();
        }

        private void printListBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var packet = GetSelectedPacket();
            _presenter.PrintDocumentList(packet.Inner);
        }

        private void createPacketButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreatePacket();
        }

        private void updatePacketButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            modifyPacket();
        }

        /// <summary>
        /// Deleting uses only the packet id; nothing happens when no packet is selected.
        /// </summary>
        private void removePacketButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            UIDocumentPacket packet = GetSelectedPacket();
            if (packet != null)
                _presenter.RemovePacket(packet.PacketID);
        }

        private void printCoversheetButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var packet = GetSelectedPacket();
            if (packet == null)
                return;

            _presenter.PrintCoversheet(packet.Inner);
        }

        private void packetGridControl_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits only with edit permission, matching the modify button that is
            // hidden without it.
            if (_presenter.CanEdit)
                modifyPacket();
        }

        /// <summary>
        /// ModifyPacket returns the edited packet, or null when nothing should change; on null the
        /// row is left as it was.
        /// </summary>
        private void modifyPacket()
        {
            var uiPacket = GetSelectedPacket();
            if (uiPacket == null)
                return;

            var packet = uiPacket.Inner;
            packet = _presenter.ModifyPacket(packet);
            if (packet != null)
            {
                // The returned packet is applied to the same row object through Decorate, so the
                // grid keeps its row, and PostEditor plus LayoutChanged repaint it without
                // reloading the list.
                uiPacket.Decorate(packet);
                packetGridView.PostEditor();
                packetGridView.LayoutChanged();
            }
        }

        /// <summary>
        /// Re-reads the documents of the currently selected packet after a document has been saved.
        /// </summary>
        public void OnDocumentCommitted()
        {
            LoadDocuments();
        }

        private void historyBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var doc = GetSelectedDocument();
            if (doc == null)
                return;

            var packet = GetSelectedPacket();
            // History gets the UI packet and the id of the first selected document.
            _presenter.ShowHistory(packet, doc.DocumentID);
        }

        private void modifyBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            modifyDocument();
        }

        private void documentGridControl_DoubleClick(object sender, EventArgs e)
        {
            // Same edit-permission rule as the packet grid double-click.
            if (_presenter.CanEdit)
                modifyDocument();
        }

        private void modifyDocument()
        {
            var doc = GetSelectedDocument();
            if (doc == null)
                return;

            var packet = GetSelectedPacket();
            _presenter.ModifyDocument(packet, doc.DocumentID);
        }

        private void checkInBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var doc = GetSelectedDocument();
            if (doc == null)
                return;

            var packet = GetSelectedPacket();
            _presenter.CheckInDocument(packet.Inner, doc.DocumentID);
        }

        private void checkOutBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var doc = GetSelectedDocument();
            if (doc == null)
                return;

            var packet = GetSelectedPacket();
            _presenter.CheckOutDocument(packet.Inner, doc.DocumentID);
        }

        private void deleteDocumentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var doc = GetSelectedDocument();
            if (doc == null)
                return;

            // Delete takes the packet id stored on the document itself, not the selected packet's.
            _presenter.DeleteDocument(doc.DocumentID, doc.PacketID);
        }

        private void packetBindingSource_CurrentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to packetGridView.FocusedRowChanged in InitializeComponent, so every focus move
        /// between packets reloads the document grid.
        /// </summary>
        private void OnSearchInvoked(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            LoadDocuments();
        }

        /// <summary>
        /// Raised when the asynchronous packet source finishes loading, so the documents of
        /// whichever packet is selected at that point appear without a click.
        /// </summary>
        private void packetGridView_AsyncCompleted(object sender, EventArgs e)
        {
            LoadDocuments();
        }

        /// <summary>
        /// Central document reload: with a packet selected the presenter loads by PacketID; without
        /// one, the Documents group is hidden and the four packet buttons are disabled.
        /// </summary>
        private void LoadDocuments()
        {
            var packet = GetSelectedPacket();
            if (packet != null)
                _presenter.LoadDocuments(packet.PacketID);
            else
            {
                documentsRibbonPageGroup.Visible = false;
                printCoversheetButton.Enabled = printListBarButtonItem.Enabled = removePacketButton.Enabled = updatePacketButton.Enabled = false;
            }
        }

        /// <summary>
        /// Returns null early when no row is selected; otherwise the first selected row as a
        /// UIDocumentPacket, or null if that row is of another type.
        /// </summary>
        private UIDocumentPacket GetSelectedPacket()
        {
            if (packetGridView.SelectedRowsCount == 0)
                return null;

            return packetGridView.GetSelectedRows()
                .Select(handle => packetGridView.GetRow(handle) as UIDocumentPacket)
                .FirstOrDefault();
        }

        /// <summary>
        /// Moving focus to row 0 and then back to the selected handle raises FocusedRowChanged, and
        /// so LoadDocuments, even when that row is already focused; with no selection
        /// FirstOrDefault yields 0, and when the handle is 0 the second assignment changes nothing.
        /// </summary>
        private void FocusSelectedPacket()
        {
            var packet = GetSelectedPacket();

            int handle = packetGridView.GetSelectedRows().FirstOrDefault();
            packetGridView.FocusedRowHandle = 0;
            packetGridView.FocusedRowHandle = handle;
        }

        /// <summary>
        /// Called when user initiates a search request through the UI.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // The search bar must supply UISafeCustodySearchCriteria; any other criteria type
            // throws InvalidCastException here.
            UISafeCustodySearchCriteria criteria = (UISafeCustodySearchCriteria)e.SearchCriteria;
            _presenter.FindBySearchCriteria(criteria);
        }

        private void packetBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only ItemChanged sets the flag; additions, removals and resets do not.
            if (e.ListChangedType == ListChangedType.ItemChanged)
                hasPacketChanges = true;
        }

        private void packetGridView_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
        }

        private void packetGridView_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {

        }

        /// <summary>
        /// Client-hosted mode: hides advanced search, the client column and Open Client, then
        /// restores the client layouts.
        /// </summary>
        public void SetContext(FormattedClient client)
        {
            Context = "Client";
            SetHostedMode();
            colClient.Visible = false;
            openClientBarButtonItem.Visibility = BarItemVisibility.Never;
            if (config.ClientViewLayout3 != null)
            {
                try
                {
                    // The document layout is restored only inside the packet-layout branch: with
                    // ClientViewLayout3 null, neither layout is restored even if
                    // DocumentClientViewLayout is set. Any exception from a stored layout is
                    // swallowed, and the grid keeps its current layout.
                    packetGridView.RestoreLayoutFromStream(new MemoryStream(config.ClientViewLayout3));
                    if (config.DocumentClientViewLayout != null)
                    {
                        documentGridView.RestoreLayoutFromStream(new MemoryStream(config.DocumentClientViewLayout));
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Matter-hosted mode also hides the matter column and both Open buttons, then restores the
        /// matter layouts by the same nested rule as the client case.
        /// </summary>
        public void SetContext(FormattedMatter matter)
        {
            Context = "Matter";
            SetHostedMode();
            colClient.Visible = false;
            colMatter.Visible = false;
            openMatterBarButtonItem.Visibility = openClientBarButtonItem.Visibility = BarItemVisibility.Never;
            if (config.MatterViewLayout3 != null)
            {
                try
                {
                    packetGridView.RestoreLayoutFromStream(new MemoryStream(config.MatterViewLayout3));
                    if (config.DocumentMatterViewLayout != null)
                    {
                        documentGridView.RestoreLayoutFromStream(new MemoryStream(config.DocumentMatterViewLayout));
                    }
                }
                catch { }
            }

        }
        /// <summary>
        /// Management mode leaves the search bar and all columns as they are and only restores the
        /// management layouts.
        /// </summary>
        public void SetContext()
        {
            Context = "Management";
            if (config.ManagementViewLayout3 != null)
            {
                try
                {
                    packetGridView.RestoreLayoutFromStream(new MemoryStream(config.ManagementViewLayout3));
                    if (config.DocumentManagementViewLayout != null)
                    {
                        documentGridView.RestoreLayoutFromStream(new MemoryStream(config.DocumentManagementViewLayout));
                    }
                }
                catch { }
            }
        }

        private void SetHostedMode()
        {
            // The search bar can be null when the presenter was never injected.
            if (SearchBar != null)
                SearchBar.AdvancedOptionsVisible = false;
        }

        /// <summary>
        /// Falls back to an empty config so SetContext and OnSaveSettings can always dereference
        /// config.
        /// </summary>
        protected override void OnApplySettings()
        {
            config = GetViewConfig<SafeCustodyListViewConfig>();
            if (config == null)
                config = new SafeCustodyListViewConfig();
        }

        /// <summary>
        /// Serialises both grids every time and stores the bytes under the current Context.
        /// Example: with Context "Matter", MatterViewLayout3 and DocumentMatterViewLayout are
        /// replaced while the client and management slots keep their loaded values, and the whole
        /// config is then saved.
        /// </summary>
        protected override void OnSaveSettings()
        {
            MemoryStream ms = new MemoryStream(), ms1 = new MemoryStream();
            packetGridView.SaveLayoutToStream(ms);
            documentGridView.SaveLayoutToStream(ms1);
            if (Context == "Client")
            {
                config.ClientViewLayout3 = ms.ToArray();
                config.DocumentClientViewLayout = ms1.ToArray();
            }
            else if (Context == "Matter")
            {
                config.MatterViewLayout3 = ms.ToArray();
                config.DocumentMatterViewLayout = ms1.ToArray();
            }
            else
            {
                config.ManagementViewLayout3 = ms.ToArray();
                config.DocumentManagementViewLayout = ms1.ToArray();
            }
            SaveViewConfig<SafeCustodyListViewConfig>(config);
        }

        /// <summary>
        /// Replaces the grid's own menu with a fresh PopupMenu on the ribbon's manager for
        /// right-clicks on a document row; clicks outside rows leave default handling untouched.
        /// </summary>
        private void documentGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            var view = sender as GridView;
            var hitInfo = view.CalcHitInfo(e.Point);       
        
            if (hitInfo.InRow)
            {
                e.Allow = false;
                // The clicked row becomes focused before the selection is read.
                view.FocusedRowHandle = hitInfo.RowHandle;
                PopupMenu popupMenu = new PopupMenu(contextualRibbonControl.Manager);
                
                ContextMenuEventArgs ce;
                // One selected row gives the focused row object; several give an array of all
                // selected rows.
                if (view.SelectedRowsCount == 1)
                {
                    ce = new ContextMenuEventArgs(popupMenu, view.GetRow(view.FocusedRowHandle));                    
                }
                else
                {
                    ce = new ContextMenuEventArgs(popupMenu, view.GetSelectedRows().Select(hd => view.GetRow(hd)).ToArray());
                }
                // A null selected item cancels the menu; the items are still copied, but the
                // return on cancel comes before the menu is shown.
                if (ce.SelectedItem == null) ce.Cancel = true;

                // Items are linked from documentPopupMenu, whose only link is the "Move Selected"
                // sub item holding the packet search lookup.
                foreach (BarItemLink item in documentPopupMenu.ItemLinks)
                {
                    ce.PopupMenu.AddItem(item.Item);
                }
                if (ce.Cancel) return;
                
                if (ce.PopupMenu != null && ce.PopupMenu.ItemLinks.Count > 0)
                {
                    var pp = Cursor.Position;
                    ce.PopupMenu.ShowPopup(pp);                    
                }
            }
        }

        private void packetLookUp_HiddenEditor(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the "Move Selected" packet picker closes. After confirmation (the dialog's
        /// default button is No), each selected document is pointed at the chosen packet and saved
        /// one call at a time, with an activity text built from both packets; for example, moving
        /// from packet number 7 with id 10 to number 9 with id 12 logs "Packet: 7 (10) &gt;&gt; 9
        /// (12)".
        /// </summary>
        private void packetSearchLookUp_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            if (packetSearchLookUp.EditValue != null)
            {
                UIDocumentPacket packet = packetSearchLookUp.EditValue as UIDocumentPacket;
                if (packet == null) return;
                if (DialogResult.No == MessageBox.Show(string.Format("Are you sure you want to move the selected entries to packet {0}?", packet.PacketNumber), "Move Safe Custody Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) return;

                // The query is lazy and is evaluated only by the loop below.
                var docs = documentGridView.GetSelectedRows().Select(hd => documentGridView.GetRow(hd) as FormattedPaperDocument);
                var packet1 = GetSelectedPacket();
                
                foreach (var doc in docs)
                {
                    if (doc != null)
                    {
                        var packet11 = String.Format("{0} ({1})", packet1.PacketNumber, packet1.PacketID);
                        doc.DocumentPacket = packet.Inner;
                        var packet2 = String.Format("{0} ({1})", packet.PacketNumber, packet.PacketID);
                        var agg = new SafeCustodyUpdateAggregate();
                        agg.Activity = String.Format("Packet: {0} >> {1}", packet11, packet2);
                        agg.Document = doc.Inner;
                        // Each document goes to the service in its own aggregate, one call per
                        // document.
                        _presenter.BusinessCoreService.SaveSafeCustody(agg);
                    }
                }
                // Reloads the source packet's documents so moved documents leave the list.
                LoadDocuments();
            }
            // Reached after a completed move or when nothing was picked; answering No or picking a
            // non-packet value returns earlier and keeps the picked value.
            packetSearchLookUp.EditValue = null;
        }

        /// <summary>
        /// Only the attachment column is customised: rows whose StorageID is null, empty or
        /// whitespace get no editor, and the rest get the attachment link.
        /// </summary>
        private void documentGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            FormattedPaperDocument doc = (documentGridView.GetRow(e.RowHandle) as FormattedPaperDocument);
            if (e.Column == colStorageID)
            {
                if (string.IsNullOrWhiteSpace(doc.StorageID))
                {
                    e.RepositoryItem = null;
                }
                else e.RepositoryItem = attachmentItemHyperLinkEdit;
            }
        }

        private void documentGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels editing in every document column except the attachment column, so that link
            // is the only editor that opens in the document grid.
            if (documentGridView.FocusedColumn != colStorageID)
                e.Cancel = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the binding sources and popup menu created with it in
            // InitializeComponent.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeCustodyListView));
            this.documentsRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.packetRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createPacketButton = new DevExpress.XtraBars.BarButtonItem();
            this.updatePacketButton = new DevExpress.XtraBars.BarButtonItem();
            this.removePacketButton = new DevExpress.XtraBars.BarButtonItem();
            this.printCoversheetButton = new DevExpress.XtraBars.BarButtonItem();
            this.printListBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openClientBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.documentsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.receiveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.modifyBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.historyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteDocumentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.checkInBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.checkOutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.dispatchBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.documentGridControl = new DevExpress.XtraGrid.GridControl();
            this.documentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDeedNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocumentName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocumentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceivedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSentOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSentOutTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCheckOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCheckOutEmployeeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeedStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.deedStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.deedStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colCreatedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocumentDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReviewedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReviewedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSentToAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceivedFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumberSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.numberSequenceItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.numberSequenceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new LANBEREX.SmartClient.Accounting.Views.RepositoryItemAttachmentLink();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.packetGridControl = new DevExpress.XtraGrid.GridControl();
            this.packetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.packetGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colClient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clientButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colPacketID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPacketNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPacketName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPacketLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumberSequenceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.numberSequenceItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.paperDocumentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.documentPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.moveSelectedSubItem = new DevExpress.XtraBars.BarSubItem();
            this.packetSearchLookUp = new DevExpress.XtraBars.BarEditItem();
            this.packetSearchLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            this.repositoryItemSearchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemSearchLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedStatusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceItemLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paperDocumentsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetSearchLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(SelbeRa.Client.BusinessCore.BusinessEntities.FormattedPaperDocument);
            this.itemBindingSource.CurrentChanged += new System.EventHandler(this.itemBindingSource_CurrentChanged);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.packetGridControl);
            this.dataGridViewPanel.Controls.Add(this.splitterControl1);
            this.dataGridViewPanel.Controls.Add(this.documentGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(885, 451);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.receiveBarButton,
            this.dispatchBarButton,
            this.refreshBarButton,
            this.printListBarButtonItem,
            this.printCoversheetButton,
            this.modifyBarButton,
            this.createPacketButton,
            this.removePacketButton,
            this.updatePacketButton,
            this.checkInBarButtonItem,
            this.checkOutBarButtonItem,
            this.deleteDocumentBarButtonItem,
            this.historyBarButtonItem,
            this.openMatterBarButtonItem,
            this.openClientBarButtonItem,
            this.moveSelectedSubItem,
            this.packetSearchLookUp});
            this.contextualRibbonControl.MaxItemId = 1;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.documentsRibbonPage});
            this.contextualRibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.packetSearchLookUpEdit,
            this.repositoryItemSearchLookUpEdit1,
            this.attachmentItemHyperLinkEdit});
            this.contextualRibbonControl.Size = new System.Drawing.Size(891, 95);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 98);
            this.entityListPanel.Size = new System.Drawing.Size(891, 463);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(891, 457);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(885, 451);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(715, 259);
            // 
            // documentsRibbonPage
            // 
            this.documentsRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.packetRibbonPageGroup,
            this.documentsRibbonPageGroup});
            this.documentsRibbonPage.Name = "documentsRibbonPage";
            this.documentsRibbonPage.Text = "Documents";
            // 
            // packetRibbonPageGroup
            // 
            this.packetRibbonPageGroup.ItemLinks.Add(this.createPacketButton);
            this.packetRibbonPageGroup.ItemLinks.Add(this.updatePacketButton);
            this.packetRibbonPageGroup.ItemLinks.Add(this.removePacketButton);
            this.packetRibbonPageGroup.ItemLinks.Add(this.printCoversheetButton);
            this.packetRibbonPageGroup.ItemLinks.Add(this.printListBarButtonItem);
            this.packetRibbonPageGroup.ItemLinks.Add(this.openClientBarButtonItem);
            this.packetRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.packetRibbonPageGroup.Name = "packetRibbonPageGroup";
            this.packetRibbonPageGroup.ShowCaptionButton = false;
            this.packetRibbonPageGroup.Text = "Packet";
            // 
            // createPacketButton
            // 
            this.createPacketButton.Caption = "Create Packet";
            this.createPacketButton.Id = 12;
            this.createPacketButton.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyNewPacket_16;
            this.createPacketButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyNewPacket_32;
            this.createPacketButton.Name = "createPacketButton";
            this.createPacketButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.createPacketButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createPacketButton_ItemClick);
            // 
            // updatePacketButton
            // 
            this.updatePacketButton.Caption = "Modify Packet";
            this.updatePacketButton.Enabled = false;
            this.updatePacketButton.Id = 14;
            this.updatePacketButton.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyUpdatePacket_16;
            this.updatePacketButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyUpdatePacket_32;
            this.updatePacketButton.Name = "updatePacketButton";
            this.updatePacketButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.updatePacketButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.updatePacketButton_ItemClick);
            // 
            // removePacketButton
            // 
            this.removePacketButton.Caption = "Delete Packet";
            this.removePacketButton.Enabled = false;
            this.removePacketButton.Id = 13;
            this.removePacketButton.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyDeletePacket_16;
            this.removePacketButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.SafeCustodyDeletePacket_32;
            this.removePacketButton.Name = "removePacketButton";
            this.removePacketButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.removePacketButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removePacketButton_ItemClick);
            // 
            // printCoversheetButton
            // 
            this.printCoversheetButton.Caption = "Print Coversheet";
            this.printCoversheetButton.Enabled = false;
            this.printCoversheetButton.Id = 9;
            this.printCoversheetButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printCoversheetButton.ImageOptions.Image")));
            this.printCoversheetButton.Name = "printCoversheetButton";
            this.printCoversheetButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printCoversheetButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printCoversheetButton_ItemClick);
            // 
            // printListBarButtonItem
            // 
            this.printListBarButtonItem.Caption = "Print Listing";
            this.printListBarButtonItem.Enabled = false;
            this.printListBarButtonItem.Id = 8;
            this.printListBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printListBarButtonItem.ImageOptions.Image")));
            this.printListBarButtonItem.Name = "printListBarButtonItem";
            this.printListBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printListBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListBarButtonItem_ItemClick);
            // 
            // openClientBarButtonItem
            // 
            this.openClientBarButtonItem.Caption = "Open Client";
            this.openClientBarButtonItem.Id = 22;
            this.openClientBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Clients_16;
            this.openClientBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.Clients_32;
            this.openClientBarButtonItem.Name = "openClientBarButtonItem";
            this.openClientBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openClientBarButtonItem_ItemClick);
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Id = 21;
            this.openMatterBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Documents_16;
            this.openMatterBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.Documents_32;
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButtonItem_ItemClick);
            // 
            // documentsRibbonPageGroup
            // 
            this.documentsRibbonPageGroup.ItemLinks.Add(this.receiveBarButton);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.modifyBarButton);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.historyBarButtonItem);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.deleteDocumentBarButtonItem);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.checkInBarButtonItem);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.checkOutBarButtonItem);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.dispatchBarButton);
            this.documentsRibbonPageGroup.ItemLinks.Add(this.refreshBarButton, true);
            this.documentsRibbonPageGroup.Name = "documentsRibbonPageGroup";
            this.documentsRibbonPageGroup.ShowCaptionButton = false;
            this.documentsRibbonPageGroup.Text = "Documents";
            this.documentsRibbonPageGroup.Visible = false;
            // 
            // receiveBarButton
            // 
            this.receiveBarButton.Caption = "Receive Document";
            this.receiveBarButton.Id = 5;
            this.receiveBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("receiveBarButton.ImageOptions.Image")));
            this.receiveBarButton.Name = "receiveBarButton";
            this.receiveBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.receiveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.receiveBarButton_ItemClick);
            // 
            // modifyBarButton
            // 
            this.modifyBarButton.Caption = "Modify Document";
            this.modifyBarButton.Enabled = false;
            this.modifyBarButton.Id = 11;
            this.modifyBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.AnticipatedDisbursement_Edit_32;
            this.modifyBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.AnticipatedDisbursement_Edit_32;
            this.modifyBarButton.Name = "modifyBarButton";
            this.modifyBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.modifyBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modifyBarButton_ItemClick);
            // 
            // historyBarButtonItem
            // 
            this.historyBarButtonItem.Caption = "Document History";
            this.historyBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.historyBarButtonItem.Id = 20;
            this.historyBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Documents_History_32;
            this.historyBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.Documents_History_32;
            this.historyBarButtonItem.Name = "historyBarButtonItem";
            this.historyBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.historyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.historyBarButtonItem_ItemClick);
            // 
            // deleteDocumentBarButtonItem
            // 
            this.deleteDocumentBarButtonItem.Caption = "Delete Document";
            this.deleteDocumentBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.deleteDocumentBarButtonItem.Enabled = false;
            this.deleteDocumentBarButtonItem.Id = 17;
            this.deleteDocumentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_page_delete_16;
            this.deleteDocumentBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_page_delete_32;
            this.deleteDocumentBarButtonItem.Name = "deleteDocumentBarButtonItem";
            this.deleteDocumentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteDocumentBarButtonItem_ItemClick);
            // 
            // checkInBarButtonItem
            // 
            this.checkInBarButtonItem.Caption = "Check In";
            this.checkInBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.checkInBarButtonItem.Enabled = false;
            this.checkInBarButtonItem.Id = 15;
            this.checkInBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_down_16;
            this.checkInBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_down_32;
            this.checkInBarButtonItem.Name = "checkInBarButtonItem";
            this.checkInBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.checkInBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkInBarButtonItem_ItemClick);
            // 
            // checkOutBarButtonItem
            // 
            this.checkOutBarButtonItem.Caption = "Check Out";
            this.checkOutBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.checkOutBarButtonItem.Enabled = false;
            this.checkOutBarButtonItem.Id = 16;
            this.checkOutBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_up_16;
            this.checkOutBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.BusinessCore.IconResources.document_up_32;
            this.checkOutBarButtonItem.Name = "checkOutBarButtonItem";
            this.checkOutBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.checkOutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkOutBarButtonItem_ItemClick);
            // 
            // dispatchBarButton
            // 
            this.dispatchBarButton.Caption = "Dispatch Document";
            this.dispatchBarButton.Enabled = false;
            this.dispatchBarButton.Id = 6;
            this.dispatchBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("dispatchBarButton.ImageOptions.Image")));
            this.dispatchBarButton.Name = "dispatchBarButton";
            this.dispatchBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.dispatchBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.dispatchBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.dispatchBarButton_ItemClick);
            // 
            // refreshBarButton
            // 
            this.refreshBarButton.Caption = "Refresh";
            this.refreshBarButton.Id = 7;
            this.refreshBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("refreshBarButton.ImageOptions.Image")));
            this.refreshBarButton.Name = "refreshBarButton";
            this.refreshBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.refreshBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.refreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButton_ItemClick);
            // 
            // documentGridControl
            // 
            this.documentGridControl.DataSource = this.itemBindingSource;
            this.documentGridControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.documentGridControl.Location = new System.Drawing.Point(0, 223);
            this.documentGridControl.MainView = this.documentGridView;
            this.documentGridControl.Name = "documentGridControl";
            this.documentGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.deedStatusLookUpEdit,
            this.numberSequenceItemLookUpEdit1,
            this.attachmentItemHyperLinkEdit});
            this.documentGridControl.ShowOnlyPredefinedDetails = true;
            this.documentGridControl.Size = new System.Drawing.Size(885, 228);
            this.documentGridControl.TabIndex = 2;
            this.documentGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.documentGridView});
            this.documentGridControl.DoubleClick += new System.EventHandler(this.documentGridControl_DoubleClick);
            // 
            // documentGridView
            // 
            this.documentGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.documentGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.documentGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDeedNumber,
            this.colDocumentName,
            this.colDocumentType,
            this.colDescription,
            this.colReceivedOn,
            this.colSentOutOn,
            this.colMatterDetails,
            this.colClientName,
            this.colSentOutTo,
            this.colCheckOutOn,
            this.colCheckOutEmployeeName,
            this.colMemo,
            this.colDeedStatus,
            this.colCreatedBy1,
            this.colCreatedOn1,
            this.colDocumentDate,
            this.colReviewedOn,
            this.colReviewedBy,
            this.colSentToAddress,
            this.colReceivedFrom,
            this.colNotes1,
            this.colNumberSequence,
            this.colStorageID});
            this.documentGridView.GridControl = this.documentGridControl;
            this.documentGridView.Name = "documentGridView";
            this.documentGridView.OptionsSelection.MultiSelect = true;
            this.documentGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.documentGridView.OptionsView.ShowGroupPanel = false;
            this.documentGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.documentGridView_CustomRowCellEdit);
            this.documentGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.documentGridView_PopupMenuShowing);
            this.documentGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.documentGridView_ShowingEditor);
            // 
            // colDeedNumber
            // 
            this.colDeedNumber.Caption = "Deed Number";
            this.colDeedNumber.FieldName = "DeedNumber";
            this.colDeedNumber.Name = "colDeedNumber";
            this.colDeedNumber.Visible = true;
            this.colDeedNumber.VisibleIndex = 1;
            // 
            // colDocumentName
            // 
            this.colDocumentName.Caption = "Document Name";
            this.colDocumentName.FieldName = "DocumentName";
            this.colDocumentName.Name = "colDocumentName";
            this.colDocumentName.Visible = true;
            this.colDocumentName.VisibleIndex = 2;
            this.colDocumentName.Width = 165;
            // 
            // colDocumentType
            // 
            this.colDocumentType.Caption = "Type";
            this.colDocumentType.FieldName = "DocumentType";
            this.colDocumentType.Name = "colDocumentType";
            this.colDocumentType.Visible = true;
            this.colDocumentType.VisibleIndex = 3;
            this.colDocumentType.Width = 92;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Summary";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 4;
            this.colDescription.Width = 202;
            // 
            // colReceivedOn
            // 
            this.colReceivedOn.Caption = "Received On";
            this.colReceivedOn.DisplayFormat.FormatString = "d";
            this.colReceivedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colReceivedOn.FieldName = "ReceivedOn";
            this.colReceivedOn.Name = "colReceivedOn";
            this.colReceivedOn.Visible = true;
            this.colReceivedOn.VisibleIndex = 5;
            this.colReceivedOn.Width = 78;
            // 
            // colSentOutOn
            // 
            this.colSentOutOn.Caption = "Dispatched On";
            this.colSentOutOn.DisplayFormat.FormatString = "d";
            this.colSentOutOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colSentOutOn.FieldName = "SentOutOn";
            this.colSentOutOn.Name = "colSentOutOn";
            this.colSentOutOn.Visible = true;
            this.colSentOutOn.VisibleIndex = 6;
            this.colSentOutOn.Width = 83;
            // 
            // colMatterDetails
            // 
            this.colMatterDetails.Caption = "Matter";
            this.colMatterDetails.FieldName = "MatterDetails";
            this.colMatterDetails.Name = "colMatterDetails";
            // 
            // colClientName
            // 
            this.colClientName.Caption = "Client";
            this.colClientName.FieldName = "ClientName";
            this.colClientName.Name = "colClientName";
            // 
            // colSentOutTo
            // 
            this.colSentOutTo.Caption = "Dispatched To";
            this.colSentOutTo.FieldName = "SentOutTo";
            this.colSentOutTo.Name = "colSentOutTo";
            // 
            // colCheckOutOn
            // 
            this.colCheckOutOn.FieldName = "CheckOutOn";
            this.colCheckOutOn.Name = "colCheckOutOn";
            // 
            // colCheckOutEmployeeName
            // 
            this.colCheckOutEmployeeName.Caption = "Check Out By";
            this.colCheckOutEmployeeName.FieldName = "CheckOutEmployeeName";
            this.colCheckOutEmployeeName.Name = "colCheckOutEmployeeName";
            // 
            // colMemo
            // 
            this.colMemo.Caption = "Details";
            this.colMemo.FieldName = "Memo";
            this.colMemo.Name = "colMemo";
            // 
            // colDeedStatus
            // 
            this.colDeedStatus.Caption = "Status";
            this.colDeedStatus.ColumnEdit = this.deedStatusLookUpEdit;
            this.colDeedStatus.FieldName = "DeedStatus";
            this.colDeedStatus.Name = "colDeedStatus";
            // 
            // deedStatusLookUpEdit
            // 
            this.deedStatusLookUpEdit.AutoHeight = false;
            this.deedStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deedStatusLookUpEdit.DataSource = this.deedStatusBindingSource;
            this.deedStatusLookUpEdit.DisplayMember = "DisplayName";
            this.deedStatusLookUpEdit.Name = "deedStatusLookUpEdit";
            this.deedStatusLookUpEdit.ShowFooter = false;
            this.deedStatusLookUpEdit.ShowHeader = false;
            this.deedStatusLookUpEdit.ShowLines = false;
            this.deedStatusLookUpEdit.ValueMember = "Value";
            // 
            // deedStatusBindingSource
            // 
            this.deedStatusBindingSource.DataSource = typeof(SelbeRa.BusinessCore.Interface.Constants.PaperDocumentStatusInfo);
            // 
            // colCreatedBy1
            // 
            this.colCreatedBy1.FieldName = "CreatedBy";
            this.colCreatedBy1.Name = "colCreatedBy1";
            // 
            // colCreatedOn1
            // 
            this.colCreatedOn1.FieldName = "CreatedOn";
            this.colCreatedOn1.Name = "colCreatedOn1";
            // 
            // colDocumentDate
            // 
            this.colDocumentDate.FieldName = "DocumentDate";
            this.colDocumentDate.Name = "colDocumentDate";
            this.colDocumentDate.Visible = true;
            this.colDocumentDate.VisibleIndex = 0;
            // 
            // colReviewedOn
            // 
            this.colReviewedOn.FieldName = "ReviewedOn";
            this.colReviewedOn.Name = "colReviewedOn";
            // 
            // colReviewedBy
            // 
            this.colReviewedBy.FieldName = "ReviewedBy";
            this.colReviewedBy.Name = "colReviewedBy";
            // 
            // colSentToAddress
            // 
            this.colSentToAddress.FieldName = "SentToAddress";
            this.colSentToAddress.Name = "colSentToAddress";
            // 
            // colReceivedFrom
            // 
            this.colReceivedFrom.FieldName = "ReceivedFrom";
            this.colReceivedFrom.Name = "colReceivedFrom";
            // 
            // colNotes1
            // 
            this.colNotes1.FieldName = "Notes";
            this.colNotes1.Name = "colNotes1";
            // 
            // colNumberSequence
            // 
            this.colNumberSequence.Caption = "Number Sequence";
            this.colNumberSequence.ColumnEdit = this.numberSequenceItemLookUpEdit1;
            this.colNumberSequence.FieldName = "NumberSequenceID";
            this.colNumberSequence.Name = "colNumberSequence";
            this.colNumberSequence.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // numberSequenceItemLookUpEdit1
            // 
            this.numberSequenceItemLookUpEdit1.AutoHeight = false;
            this.numberSequenceItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.numberSequenceItemLookUpEdit1.DataSource = this.numberSequenceBindingSource;
            this.numberSequenceItemLookUpEdit1.DisplayMember = "Name";
            this.numberSequenceItemLookUpEdit1.Name = "numberSequenceItemLookUpEdit1";
            this.numberSequenceItemLookUpEdit1.NullText = "";
            this.numberSequenceItemLookUpEdit1.ValueMember = "ID";
            // 
            // numberSequenceBindingSource
            // 
            this.numberSequenceBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Configuration.SafeCustodySequence);
            // 
            // colStorageID
            // 
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 7;
            this.colStorageID.OptionsColumn.AllowEdit = true;
            // 
            // attachmentItemHyperLinkEdit
            // 
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl1.Location = new System.Drawing.Point(0, 218);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(885, 5);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // packetGridControl
            // 
            this.packetGridControl.DataSource = this.packetBindingSource;
            this.packetGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.packetGridControl.Location = new System.Drawing.Point(0, 0);
            this.packetGridControl.MainView = this.packetGridView;
            this.packetGridControl.MenuManager = this.contextualRibbonControl;
            this.packetGridControl.Name = "packetGridControl";
            this.packetGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1,
            this.clientButtonEdit,
            this.matterButtonEdit,
            this.numberSequenceItemLookUpEdit});
            this.packetGridControl.Size = new System.Drawing.Size(885, 218);
            this.packetGridControl.TabIndex = 0;
            this.packetGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.packetGridView});
            this.packetGridControl.DoubleClick += new System.EventHandler(this.packetGridControl_DoubleClick);
            // 
            // packetBindingSource
            // 
            this.packetBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.UIDocumentPacket);
            this.packetBindingSource.CurrentChanged += new System.EventHandler(this.packetBindingSource_CurrentChanged);
            this.packetBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.packetBindingSource_ListChanged);
            // 
            // packetGridView
            // 
            this.packetGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.packetGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.packetGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClient,
            this.colMatter,
            this.colPacketID,
            this.colPacketNumber,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colPacketName,
            this.colPacketLocation,
            this.colNotes,
            this.colClientAddress,
            this.colMatterTitle,
            this.colNumberSequenceName});
            this.packetGridView.CustomizationFormBounds = new System.Drawing.Rectangle(1064, 506, 216, 185);
            this.packetGridView.GridControl = this.packetGridControl;
            this.packetGridView.Name = "packetGridView";
            this.packetGridView.OptionsBehavior.Editable = false;
            this.packetGridView.OptionsBehavior.ReadOnly = true;
            this.packetGridView.OptionsCustomization.AllowFilter = false;
            this.packetGridView.OptionsCustomization.AllowGroup = false;
            this.packetGridView.OptionsDetail.EnableMasterViewMode = false;
            this.packetGridView.OptionsDetail.ShowDetailTabs = false;
            this.packetGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.packetGridView.OptionsFilter.AllowFilterEditor = false;
            this.packetGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.packetGridView.OptionsFilter.AllowMRUFilterList = false;
            this.packetGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.packetGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.packetGridView.OptionsView.ShowGroupPanel = false;
            this.packetGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.packetGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnSearchInvoked);
            this.packetGridView.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.packetGridView_BeforeLeaveRow);
            this.packetGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.packetGridView_RowUpdated);
            this.packetGridView.AsyncCompleted += new System.EventHandler(this.packetGridView_AsyncCompleted);
            // 
            // colClient
            // 
            this.colClient.ColumnEdit = this.clientButtonEdit;
            this.colClient.FieldName = "Client";
            this.colClient.Name = "colClient";
            this.colClient.Visible = true;
            this.colClient.VisibleIndex = 0;
            this.colClient.Width = 136;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.AutoHeight = false;
            this.clientButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Name = "clientButtonEdit";
            // 
            // colMatter
            // 
            this.colMatter.ColumnEdit = this.matterButtonEdit;
            this.colMatter.FieldName = "Matter";
            this.colMatter.Name = "colMatter";
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 1;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.AutoHeight = false;
            this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Name = "matterButtonEdit";
            // 
            // colPacketID
            // 
            this.colPacketID.FieldName = "PacketID";
            this.colPacketID.Name = "colPacketID";
            this.colPacketID.OptionsColumn.AllowEdit = false;
            this.colPacketID.OptionsColumn.ReadOnly = true;
            // 
            // colPacketNumber
            // 
            this.colPacketNumber.FieldName = "PacketNumber";
            this.colPacketNumber.Name = "colPacketNumber";
            this.colPacketNumber.Visible = true;
            this.colPacketNumber.VisibleIndex = 2;
            this.colPacketNumber.Width = 102;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colPacketName
            // 
            this.colPacketName.FieldName = "PacketName";
            this.colPacketName.Name = "colPacketName";
            this.colPacketName.Visible = true;
            this.colPacketName.VisibleIndex = 3;
            this.colPacketName.Width = 126;
            // 
            // colPacketLocation
            // 
            this.colPacketLocation.FieldName = "PacketLocation";
            this.colPacketLocation.Name = "colPacketLocation";
            this.colPacketLocation.Visible = true;
            this.colPacketLocation.VisibleIndex = 4;
            this.colPacketLocation.Width = 440;
            // 
            // colNotes
            // 
            this.colNotes.FieldName = "Notes";
            this.colNotes.Name = "colNotes";
            // 
            // colClientAddress
            // 
            this.colClientAddress.FieldName = "ClientAddress";
            this.colClientAddress.Name = "colClientAddress";
            // 
            // colMatterTitle
            // 
            this.colMatterTitle.FieldName = "MatterTitle";
            this.colMatterTitle.Name = "colMatterTitle";
            // 
            // colNumberSequenceName
            // 
            this.colNumberSequenceName.Caption = "Number Sequence";
            this.colNumberSequenceName.ColumnEdit = this.numberSequenceItemLookUpEdit;
            this.colNumberSequenceName.FieldName = "NumberSequenceID";
            this.colNumberSequenceName.Name = "colNumberSequenceName";
            this.colNumberSequenceName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // numberSequenceItemLookUpEdit
            // 
            this.numberSequenceItemLookUpEdit.AutoHeight = false;
            this.numberSequenceItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.numberSequenceItemLookUpEdit.DataSource = this.numberSequenceBindingSource;
            this.numberSequenceItemLookUpEdit.DisplayMember = "Name";
            this.numberSequenceItemLookUpEdit.Name = "numberSequenceItemLookUpEdit";
            this.numberSequenceItemLookUpEdit.NullText = "";
            this.numberSequenceItemLookUpEdit.ValueMember = "ID";
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // paperDocumentsBindingSource
            // 
            this.paperDocumentsBindingSource.DataMember = "PaperDocuments";
            this.paperDocumentsBindingSource.DataSource = this.packetBindingSource;
            // 
            // documentPopupMenu
            // 
            this.documentPopupMenu.ItemLinks.Add(this.moveSelectedSubItem);
            this.documentPopupMenu.Name = "documentPopupMenu";
            this.documentPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // moveSelectedSubItem
            // 
            this.moveSelectedSubItem.Caption = "Move Selected";
            this.moveSelectedSubItem.Id = 23;
            this.moveSelectedSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.packetSearchLookUp)});
            this.moveSelectedSubItem.Name = "moveSelectedSubItem";
            // 
            // packetSearchLookUp
            // 
            this.packetSearchLookUp.Edit = this.packetSearchLookUpEdit;
            this.packetSearchLookUp.EditWidth = 130;
            this.packetSearchLookUp.Id = 1;
            this.packetSearchLookUp.Name = "packetSearchLookUp";
            this.packetSearchLookUp.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.packetSearchLookUp_HiddenEditor);
            // 
            // packetSearchLookUpEdit
            // 
            this.packetSearchLookUpEdit.AutoHeight = false;
            this.packetSearchLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.packetSearchLookUpEdit.DataSource = this.packetBindingSource;
            this.packetSearchLookUpEdit.DisplayMember = "PacketNumber";
            this.packetSearchLookUpEdit.Name = "packetSearchLookUpEdit";
            this.packetSearchLookUpEdit.NullValuePrompt = "Select a packet";
            this.packetSearchLookUpEdit.NullValuePromptShowForEmptyValue = true;
            this.packetSearchLookUpEdit.PopupView = this.repositoryItemSearchLookUpEdit1View;
            // 
            // repositoryItemSearchLookUpEdit1View
            // 
            this.repositoryItemSearchLookUpEdit1View.ActiveFilterEnabled = false;
            this.repositoryItemSearchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemSearchLookUpEdit1View.Name = "repositoryItemSearchLookUpEdit1View";
            this.repositoryItemSearchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemSearchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemSearchLookUpEdit1
            // 
            this.repositoryItemSearchLookUpEdit1.AutoHeight = false;
            this.repositoryItemSearchLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSearchLookUpEdit1.Name = "repositoryItemSearchLookUpEdit1";
            this.repositoryItemSearchLookUpEdit1.PopupView = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // SafeCustodyListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "SafeCustodyListView";
            this.ResultSummaryVisible = false;
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(897, 590);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedStatusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceItemLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paperDocumentsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetSearchLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
