/*
 * Safe custody list that shows packets through an async list source and documents as a plain list.
 * It can be scoped to a client, a matter or no context, and is told when a document is committed.
 */
using SelbeRa.Client.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using System.Collections.Generic;

namespace SelbeRa.Client.BusinessCore.Views
{
    public interface ISafeCustodyListView
    {
        void OnUpdateData(AsyncListSource<UIDocumentPacket> packets);
        void OnUpdateData(IList<FormattedPaperDocument> documents);

        void SetContext(FormattedClient client);
        void SetContext(FormattedMatter matter);
        void SetContext();

        void OnDocumentCommitted();

    }
}
