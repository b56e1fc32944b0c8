/*
 * Presents a paged list of safe custody document packets and the documents inside a chosen packet,
 * and opens the views and reports that act on them. The current matter or client arrives through
 * broker events, and at most one of the two is held at a time. That context, or a search, sets the
 * shared packet criteria. Each load wraps the criteria in a fresh nested list server that the grid
 * pages through on demand. The documents field is filled by LoadDocuments and later read by the
 * two print methods, so a packet's documents must be loaded before printing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeRa.Client.BusinessCore.BusinessEntities;
using SelbeRa.Client.BusinessCore.Reports;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.Data.Filtering;

namespace SelbeRa.Client.BusinessCore.Views
{
	/// <summary>
	/// The view's grid asks this presenter for packets, and the presenter also answers edit, print,
	/// delete and history requests from that view.
	/// </summary>
	public class SafeCustodyListViewPresenter : BaseBusinessCorePresenter<ISafeCustodyListView>
	{
		#region Fields

		private FormattedMatter matter;
		private FormattedClient client;
		/// <summary>
		/// Holds the criteria of the last load; RefreshData and the reloads after create, delete or
		/// search reuse this object.
		/// </summary>
		private DocumentPacketCriteria criteria;
		private IList<FormattedPaperDocument> documents;
		private IPagedList<UIDocumentPacket> packets;

		private UISafeCustodySearchCriteria safeCustodyCriteria;
		private bool _canEdit;
		private bool _canDelete;
		private SafeCustodyAsyncListServer _documentPacketQuery;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Permissions are checked once, here, so the CanEdit and CanDelete values stay fixed for
		/// the life of the presenter.
		/// </summary>
		public SafeCustodyListViewPresenter()
		{
			_canEdit = new SafeCustodyPermission { CanEdit = true }.IsGranted();
			_canDelete = new SafeCustodyPermission { CanDelete = true }.IsGranted();
		}

		#endregion Constructors

		#region Properties

		public bool CanEdit
		{
			get { return _canEdit; }
		}

		public bool CanDelete
		{
			get { return _canDelete; }
		}

		#endregion Properties

		#region Methods

		#region Inherited

		protected override void OnViewSet()
		{
			base.OnViewSet();
			View.SetContext();
		}

		public override void OnViewReady()
		{
			base.OnViewReady();

			// Matter context wins over client context; with neither set, the unfiltered default
			// criteria are used.
			if (matter != null)
				LoadPackets(matter);
			else if (client != null)
				LoadPackets(client);
			else
				LoadPackets();
		}

		#endregion Inherited

		/// <summary>
		/// Refreshes the data.
		/// </summary>
		public void RefreshData()
		{
			// A null criteria means no load has run yet, so there is nothing to refresh.
			if (criteria == null) return;

			LoadPackets();
		}

		#region Called from view, therefore public

		#region Event Subscriptions

		[EventSubscription("BusinessCore.MatterEditMatterChanged")]
		public void OnMatterEditMatterChanged(object sender, EventArgs<FormattedMatter> e)
		{
			// Clearing client here, and matter in the client handler, keeps only one context
			// active so later filters and defaults use a single source.
			matter = e.Data;
			client = null;
			View.SetContext(matter);
		}

		[EventSubscription("BusinessCore.ClientEditClientChanged")]
		public void OnClientEditClientChanged(object sender, EventArgs<FormattedClient> e)
		{
			matter = null;
			client = e.Data;
			View.SetContext(client);
		}

		#endregion Event Subscriptions

		public void ReceiveDocument(UIDocumentPacket packet)
		{
			ISafeCustodyDocumentView view = CreateEditView();
			WorkItem.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo("Receive Document", null));
			// The presenter's own matter and client take priority; the packet's values fill in
			// only when no context is set.
			view.SetContext(packet.Inner, matter ?? packet.Matter, client ?? packet.Client);
			view.Receive();
		}

		public void DispatchDocument(DocumentPacket packet, long documentId)
		{
		}

		public void ModifyDocument(UIDocumentPacket packet, long documentId)
		{
			ISafeCustodyDocumentView view = CreateEditView();
			WorkItem.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo("Modify Document", null));
			view.SetContext(packet.Inner, matter ?? packet.Matter, client ?? packet.Client);
			view.Modify(documentId);
		}

		/// <summary>
		/// Opens the packet editor in a modal window, then reads its result: the packet is fetched
		/// again by ResultPacketID only when the user pressed OK and an id was produced, otherwise
		/// null is returned.
		/// </summary>
		public DocumentPacket ModifyPacket(DocumentPacket packet)
		{
			SafeCustodyPacketView view = WorkItem.SmartParts.AddNew<SafeCustodyPacketView>();
			view.Modify(packet.PacketID);

			var iconHandle = IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon();
			var icon = Icon.FromHandle(iconHandle);

			var smartPart = new WindowSmartPartInfo { Title = "Packet Details", Modal = true, Icon = icon };
			WorkItem.Workspaces["ModalWindows"].Show(view, smartPart);

			packet = view.DialogResult == DialogResult.OK && view.ResultPacketID != 0 ?
				EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.DocumentPacket>(BusinessCoreService.GetSafeCustodyPacket(view.ResultPacketID)) :
				null;
			return packet;
		}

		public void OpenMatter(long matterId)
		{
			ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, matterId);
		}

		public void OpenClient(long clientId)
		{
			ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem.Parent, this, clientId);
		}

		public void CreatePacket()
		{
			SafeCustodyPacketView view = WorkItem.SmartParts.AddNew<SafeCustodyPacketView>();
			view.Receive();

			var iconHandle = IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon();
			var icon = Icon.FromHandle(iconHandle);

			var smartPart = new WindowSmartPartInfo { Title = "Packet Details", Modal = true, Icon = icon };
			view.SetContext(matter, client);
			WorkItem.Workspaces["ModalWindows"].Show(view, smartPart);

			// On success the list is narrowed to the new packet by searching on its id, and the
			// search still applies any active matter or client context.
			if (view.DialogResult == DialogResult.OK && view.ResultPacketID != 0)
				FindBySearchCriteria(new UISafeCustodySearchCriteria { PacketID = view.ResultPacketID });
		}

		public void ShowHistory(UIDocumentPacket packet, long documentId)
		{
			if (documentId is 0)
				return;

			// The work item name includes the document id, so each document gets at most one
			// history window; for document 42 the name ends in "/42".
			var wiName = string.Format("workitem://BusinessCore/SafeCustodyHistory/{0}", documentId);
			if (!WorkItem.RootWorkItem.WorkItems.Contains(wiName))
			{
				var wi = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>(wiName);
				var view = wi.SmartParts.AddNew<SafeCustodyHistoryView>();
				// Disposing the view also disposes its work item, which frees the name so a later
				// call builds a fresh window.
				view.Disposed += (sender, e) => wi.Dispose();
				// When the existing work item is reactivated, the view is shown again and its
				// history reloaded so it reflects current data.
				wi.Activated += (sender, e) =>
				{
					WorkItem.Workspaces["MainWorkspace"].Show(view);
					view.LoadHistory(documentId);
				};
				WorkItem.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo("Document History", null));
				view.SetContext(packet.Inner, matter ?? packet.Matter, client ?? packet.Client);
				view.LoadHistory(documentId);
			}
			else WorkItem.RootWorkItem.WorkItems[wiName].Activate();
		}

		public void CheckOutDocument(DocumentPacket packet, long documentId)
		{
		}

		public void CheckInDocument(DocumentPacket packet, long documentId)
		{
		}

		/// <summary>
		/// Each edit view gets its own child work item, and the presenter subscribes to that work
		/// item's "SafeCustodyCommitted" topic on the UI thread. Commits from that view then reach
		/// OnDocumentCommitted.
		/// </summary>
		private ISafeCustodyDocumentView CreateEditView()
		{
			var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
			workItem.EventTopics["SafeCustodyCommitted"].AddSubscription(
				this,
				"OnDocumentCommitted",
				workItem, ThreadOption.UserInterface);

			return workItem.SmartParts.AddNew<SafeCustodyDocumentView>();
		}

		/// <summary>
		/// Bound by its name string in CreateEditView, so renaming this method breaks the commit
		/// notification.
		/// </summary>
		public void OnDocumentCommitted(object sender, EventArgs e)
		{
			View.OnDocumentCommitted();
		}

		#endregion Called from view, therefore public

		#region Private

		private void LoadPackets(FormattedMatter matter)
		{
			// Replaces any earlier criteria, so a previous search filter is dropped when the
			// matter context loads.
			criteria = new DocumentPacketCriteria { MatterID = matter.MatterID };
			LoadPackets();
		}

		private void LoadPackets(FormattedClient client)
		{
			criteria = new DocumentPacketCriteria { ClientID = client.ClientID };
			LoadPackets();
		}

		/// <summary>
		/// Only the criteria and the list server are created here. Rows are fetched later, page by
		/// page, when the view's grid asks the async source.
		/// </summary>
		private void LoadPackets()
		{
			if (criteria == null) criteria = new DocumentPacketCriteria();
			// The server keeps a reference to the same criteria object, so sort changes it makes
			// stay on this.criteria.
			_documentPacketQuery = new SafeCustodyAsyncListServer(this, criteria);
			AsyncListSource<UIDocumentPacket> src = new AsyncListSource<UIDocumentPacket>(_documentPacketQuery);

			View.OnUpdateData(src);
		}

		public void RemovePacket(long packetId)
		{
			if (ShowMessageDialog(
				"Are you sure you want to delete the selected packet?",
				"Delete Packet",
				MessageBoxButtons.YesNo,
				MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				// After a confirmed delete the whole packet list is reloaded with the current
				// criteria.
				BusinessCoreService.DeleteDocumentPacket(packetId);
				LoadPackets();
			}
		}

		public void DeleteDocument(long documentID, long packetID)
		{
			if (ShowMessageDialog(
				"Are you sure you want to delete the selected document?",
				"Delete Document",
				MessageBoxButtons.YesNo,
				MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				BusinessCoreService.DeleteDocument(documentID);
				// Only the documents of the affected packet are reloaded, not the packet list.
				LoadDocuments(packetID);
			}
		}

		public void PrintCoversheet(DocumentPacket packet)
		{
			ReportContext context = new ReportContext();
			// The division comes from the client context when it has one, otherwise from the
			// packet's matter; the matter field is not consulted here.
			if (client != null && client.DivisionID.HasValue)
				context.State["DivisionID"] = client.DivisionID;
			else if (packet.Matter != null)
				context.State["DivisionID"] = packet.Matter.DivisionID;

			var report = ReportRegistryService.CreateReport<SafeCustodyCoversheetReport>("SafeCustodyCoversheetReport", context);
			var packetNumber = packet.PacketNumber;
			var packetLocation = packet.PacketLocation;
			// Documents come from the most recent LoadDocuments call. Client and matter prefer the
			// presenter's context and fall back to wrapping the packet's own values, or null when
			// the packet has none.
			report.SetData(new DocumentRegisterReportData
			{
				PacketNumber = packetNumber,
				PacketLocation = packetLocation,
				PacketName = packet.PacketName,
				Documents = documents.ToList(),
				Client = client ?? (packet?.Client is null ? null : new FormattedClient(packet.Client)),
				Matter = matter ?? (packet?.Matter is null ? null : new FormattedMatter(packet.Matter))
			});

			PrintingService.ShowPrintPreview("Safe Custody Coversheet", report);
		}

		public void PrintDocumentList(DocumentPacket packet)
		{
			ReportContext context = new ReportContext();
			if (client != null && client.DivisionID.HasValue)
				context.State["DivisionID"] = client.DivisionID;
			else if (packet.Matter != null)
				context.State["DivisionID"] = packet.Matter.DivisionID;

			var report = ReportRegistryService.CreateReport<PaperDocumentListReport>("PaperDocumentListReport", context);
			var packetNumber = packet.PacketNumber;
			var packetLocation = packet.PacketLocation;
			// Same data as the coversheet without PacketName, plus ShowListingReport set to true.
			report.SetData(new DocumentRegisterReportData
			{
				PacketNumber = packetNumber,
				PacketLocation = packetLocation,
				Documents = documents.ToList(),
				Client = client ?? (packet?.Client is null ? null : new FormattedClient(packet.Client)),
				Matter = matter ?? (packet?.Matter is null ? null : new FormattedMatter(packet.Matter)),
				ShowListingReport = true
			});

			PrintingService.ShowPrintPreview("Document List", report);
		}

		#region View Events

		public void FindBySearchCriteria(UISafeCustodySearchCriteria criteria)
		{
			// Context overrides what the search form supplied. With a client set, the client id is
			// forced and the free-text client name and matter number filters are cleared.
			this.criteria = criteria.GetServiceCriteria();
			if (client != null)
			{
				this.criteria.ClientID = client.ClientID;
				this.criteria.ClientName = null;
				this.criteria.MatterNumber = null;
				this.criteria.ShowUnassigned = false;
			}
			// This block runs after the client block, so a matter context overwrites ClientID with
			// the matter's client. With client 7 and a matter belonging to client 9, the search
			// uses client 9.
			if (matter != null)
			{
				this.criteria.MatterID = matter.MatterID;
				this.criteria.ClientID = matter.ClientID;
				this.criteria.ClientName = null;
				this.criteria.MatterNumber = null;
				this.criteria.ShowUnassigned = false;
			}
			LoadPackets();
		}

		public void LoadDocuments(long packetId)
		{
			// The first delegate does the service call and fills the documents field; the second
			// pushes that field to the view once the first has finished.
			ExecuteAsync(
				(e) =>
				{
					SafeCustodySearchCriteria criteria = new SafeCustodySearchCriteria
					{
						PacketID = packetId,
						ShowDispatched = true
					};

					documents = BusinessCoreService.FindSafeCustody(criteria, new PageInfo()).Select(dc => new FormattedPaperDocument(
						EntityTranslatorService.Translate<PaperDocument>(dc))).ToList();
				}
			   ,
				(e) =>
				{
					View.OnUpdateData(documents);
				});
		}

		public void OpenAttachment(Uri remoteFilePath)
		{
			if (!StorageService.Exists(remoteFilePath))
				return;

			RemoteFileInfo fileInfo = StorageService.Download(new TransferRequest { Location = remoteFilePath });

			// Each download goes into a new folder named by a fresh GUID under the temp path.
			string tempDirectory = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
			Directory.CreateDirectory(tempDirectory);

			// Only the file-name part of the server's name is kept, and a null name becomes empty.
			string fileName = Path.GetFileName(fileInfo.FileName ?? string.Empty);
			string tempFile = Path.GetFullPath(Path.Combine(tempDirectory, fileName));
			// The combined path must resolve inside the new folder; otherwise the method returns
			// without writing anything.
			if (!tempFile.StartsWith(tempDirectory + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				return;

			File.WriteAllBytes(tempFile, fileInfo.Data);

			if (File.Exists(tempFile))
				Process.Start(tempFile);
		}

		#endregion View Events

		#endregion Private

		#region Services

		[ServiceDependency]
		public IStorageService StorageService { get; set; }

		#endregion Services

		#endregion Methods

		#region Data Queries

		#region SafeCustodyAsyncListServer

		/// <summary>
		/// Feeds the grid's server mode: the grid calls GetCount, GetValues and Apply, and each
		/// call is turned into a service query built from the shared criteria.
		/// </summary>
		private class SafeCustodyAsyncListServer : AsyncListServer<UIDocumentPacket>
		{
			private SafeCustodyListViewPresenter _presenter;
			private DocumentPacketCriteria _criteria;

			public SafeCustodyAsyncListServer(SafeCustodyListViewPresenter presenter, DocumentPacketCriteria criteria)
			{
				_presenter = presenter;
				_criteria = criteria;
			}

			public DocumentPacketCriteria Criteria
			{
				get { return this._criteria; }
				set { this._criteria = value; }
			}

			/// <summary>
			/// Rows are identified by PacketID, so two packets with the same id would be treated as
			/// one row.
			/// </summary>
			protected override object GetKey(UIDocumentPacket documentPacket)
			{
				return documentPacket.PacketID;
			}

			protected override UIDocumentPacket[] GetValues(int pageIndex, int pageSize)
			{
				return FindDocumentPacket(pageIndex, pageSize).ToArray();
			}

			private ItemTrackingList<UIDocumentPacket> FindDocumentPacket(int pageIndex, int pageSize)
			{
				// Each service result is translated to a domain packet and wrapped for the UI,
				// while the paging data from the service is kept.
				var documentPackets = PagedListBuilder.Build(_presenter.BusinessCoreService.FindDocumentPackets(_criteria, new PageInfo(pageIndex, pageSize)),
										dp => { return new UIDocumentPacket(_presenter.EntityTranslatorService.Translate<DocumentPacket>(dp)); });

				return new ItemTrackingList<UIDocumentPacket>(documentPackets);
			}

			protected override void Apply(CriteriaOperator filterCriteria, ICollection<DevExpress.Data.ServerModeOrderDescriptor> sortInfo)
			{
				// A new list replaces the earlier sort so old sort columns do not pile up. Only
				// the sort info is copied into the criteria.
				_criteria.SortSpecs = new List<SortSpec>();

				foreach (var info in sortInfo)
				{
					// The bracketed property name is stripped to a plain column name, for example
					// "[PacketNumber]" becomes "PacketNumber".
					_criteria.SortSpecs.Add(new SortSpec(
						info.SortExpression.LegacyToString().Trim(new char[] { '[', ']' }),
						info.IsDesc ? LANBEREX.Infrastructure.Interface.DataTypes.SortOrder.Descending : LANBEREX.Infrastructure.Interface.DataTypes.SortOrder.Ascending));
				}
			}

			protected override int GetCount()
			{
				// Requests a single row from the first page only to read TotalCount, the number of
				// packets matching the criteria.
				return FindDocumentPacket(0, 1).TotalCount;
			}
		}

		#endregion SafeCustodyAsyncListServer

		#endregion Data Queries
	}
}
