/*
 * Fetches a safe-custody paper document by id through the business core service and keeps it in
 * the public paperDocument field, which stays null until LoadDocument runs.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Library;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;

namespace SelbeRa.Client.BusinessCore.Views
{
    public class SafeCustodyDocumentViewPresenter : BaseBusinessCorePresenter<ISafeCustodyDocumentView>
    {
        public PaperDocument paperDocument;

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }
        public void LoadDocument(long documentId)
        {
            // Each call overwrites any previously loaded document with whatever the service
            // returns for this id.
            paperDocument = BusinessCoreService.GetSafeCustody(documentId);
        }

        public void Commit()
        {

        }
        public override void OnCloseView()
        {
            base.CloseView();
        }
    }
}
