/*
 * Safe custody document view that receives a new document or modifies one by id, within a packet,
 * matter and client context.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.Client.BusinessCore.Views
{
    public interface ISafeCustodyDocumentView
    {
        void Receive();
        void Modify(long documentId);

        void SetContext(DocumentPacket packet, FormattedMatter matter, FormattedClient client);
    }
}
