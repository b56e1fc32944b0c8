/*
 * Packet view that receives a new packet or modifies one by id, shows a packet, and takes a matter
 * and client context.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.Client.BusinessCore.Views
{
    public interface ISafeCustodyPacketView
    {
        void Receive();
        void Modify(long packetId);

        void OnUpdateData(DocumentPacket packet);
        void SetContext(FormattedMatter matter, FormattedClient client);
    }
}
