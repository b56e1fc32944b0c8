/*
 * Loads one safe-custody packet by ID, translates it to DocumentPacket, keeps it in the public
 * packet field and hands it to the view; it also saves packets and peeks at numbering sequences
 * through the same business-core service.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.Client.BusinessCore.Views
{
	public class SafeCustodyPacketViewPresenter : BaseBusinessCorePresenter<ISafeCustodyPacketView>
	{

		public DocumentPacket packet;

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		public void LoadPacket(long packetID)
		{

			packet = EntityTranslatorService.Translate<DocumentPacket>(BusinessCoreService.GetSafeCustodyPacket(packetID));

			if (packet.Matter != null)
			{
				FormattedMatter formattedMatter = new FormattedMatter(packet.Matter);
			}
			if (packet.Client != null)
			{
				FormattedClient client = new FormattedClient(packet.Client);
			}

			// The view receives the same object that is kept in packet.
			View.OnUpdateData(packet);
		}

		public long Commit(DocumentPacket packet)
		{
			return BusinessCoreService.SaveDocumentPacket(packet);
		}
		
		public override void OnCloseView()
		{
			CloseView();
		}

		public string PeekNextDeedNumber(string sequenceName)
		{
			try {
				return BusinessCoreService.PeekNextNumber(sequenceName);
			} catch {
				return null;
			}
		}
	}
}
