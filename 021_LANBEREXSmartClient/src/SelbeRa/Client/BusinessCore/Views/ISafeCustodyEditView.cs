/*
 * Safe custody edit contract with receive, dispatch and modify actions on a paper document. It
 * takes document type lookups, the formatted document with a cheque value, the history list, and a
 * packet, matter and client context.
 */
using SelbeRa.Client.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace SelbeRa.Client.BusinessCore.Views
{
    public interface ISafeCustodyEditView
    {
        void Receive();
        void Dispatch(PaperDocument document);
        void Modify(PaperDocument document);

        void OnUpdateLookUp(IList<PropertyValue> documentTypes);
        void OnUpdateData(FormattedPaperDocument document, UITransitMoney cheque);
        void OnUpdateHistory(IList<FormattedSafeCustodyHistory> history);

        void SetContext(DocumentPacket packet, FormattedMatter matter, FormattedClient client);
    }
}
