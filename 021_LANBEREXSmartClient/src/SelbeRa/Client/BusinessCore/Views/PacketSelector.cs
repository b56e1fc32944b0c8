/*
 * Connects a search lookup edit to document packets. FindItems and GetTotalCount query the
 * business-core service by packet name, and each result is wrapped as a UIDocumentPacket keyed by
 * PacketID. CreateSearchLookUpEditView and CreateItemListView lazily share one PackListView from
 * the WorkItem's smart parts.
 */
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.Client.BusinessCore.Views
{
	public class PacketSelector : ItemSelector<UIDocumentPacket>
	{

		#region Services

		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		#endregion
		public PacketSelector(RepositoryItemSearchLookUpEdit lookUpEdit) : base(lookUpEdit)
		{
		}

		private PackListView selectorView;

		protected override GridView CreateSearchLookUpEditView()
		{
			// Created once and shared with CreateItemListView; whichever method runs first builds
			// it at 250 by 250.
			if (selectorView == null) {
				selectorView = WorkItem.SmartParts.AddNew<PackListView>();
				// Clearing the field on dispose makes the next call build a new view instead of
				// returning a disposed one.
				selectorView.Disposed += (s, e) => { selectorView = null; };
				selectorView.Size = new System.Drawing.Size(250, 250);
			}

			return selectorView.SelectorGridView;
		}

		protected override UIDocumentPacket[] FindItems(string keyword, int pageIndex, int pageSize)
		{

			// The keyword is matched against PacketName only; each returned packet is translated
			// to DocumentPacket and then wrapped for the UI.
			UIDocumentPacket[] items = BusinessCoreService.FindDocumentPackets(
				new DocumentPacketCriteria() { PacketName = keyword }, new PageInfo(pageIndex, pageSize)).
				Select(dp => new UIDocumentPacket(EntityTranslatorService.
					Translate<DocumentPacket>(dp))).ToArray();
			return items;
		}

		protected override string ItemSelectorTitle
		{
			get { return "Select Packet"; }
		}

		public override object GetKey(UIDocumentPacket item)
		{
			return item.PacketID;
		}

		protected override int GetTotalCount(string keyword)
		{
			// Asks for a one-item page with the same criteria as FindItems, only to read
			// TotalCount.
			return BusinessCoreService.FindDocumentPackets(new DocumentPacketCriteria() { PacketName = keyword }, new PageInfo(1, 1)).TotalCount;
		}

		protected override IItemListView CreateItemListView()
		{
			if (selectorView == null) {
				selectorView = WorkItem.SmartParts.AddNew<PackListView>();
				selectorView.Disposed += (s, e) => { selectorView = null; };
				selectorView.Size = new System.Drawing.Size(250, 250);
			}

			return selectorView;
		}

		protected override void OnItemSelectionCommitted(object selectedItem)
		{
			// A null selection is still passed to the base, so clearing the choice is committed
			// too.
			if (selectedItem == null) {
				base.OnItemSelectionCommitted(null);
				return;
			}

			// Non-null values must be UIDocumentPacket; any other type throws here.
			UIDocumentPacket item = (UIDocumentPacket)selectedItem;

			base.OnItemSelectionCommitted(item);
		}
	}
}
