using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace SelbeRa.Client.BusinessCore.Views
{
    /// <summary>
    /// The safe custody editor of one document of a packet: receiving a new document, or
    /// modifying one found by its ID.
    /// </summary>
    [SmartPart]
    public class SafeCustodyDocumentView : SafeCustodyEditView, ISafeCustodyDocumentView
    {
        private SafeCustodyDocumentViewPresenter documentPresenter;

        [CreateNew]
        public SafeCustodyDocumentViewPresenter DocumentPresenter
        {
            set
            {
                documentPresenter = value;
                documentPresenter.View = this;
            }
        }

        public void Modify(long documentId)
        {
            documentPresenter.LoadDocument(documentId);
            Modify(documentPresenter.paperDocument);
        }
    }
}
