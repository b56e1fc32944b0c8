/*
 * Provides a lazily created single helper and a static routine that removes the undertaking
 * attached to a document. The undertaking is found by the document's ID and deleted in the
 * logged-on user's name. A local DOCUMENT UPDATE event is then passed to the event sink, carrying
 * the case descriptor looked up by the document's InfoID rather than its ID.
 */
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Ui.Notification;

namespace CMS.Ui.Undertaking
{
    public class UndertakingHelper
    {
        static UndertakingHelper instance;
        public static UndertakingHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UndertakingHelper();
                }
                return instance;
            }
        }

        private UndertakingHelper() { }
        public static void DeleteDocument(IDocumentInfo documentInfo)
        {
            // get the undertaking info object from the document info
            IDataDrivenInfo undertaking = BusinessAdapter.Instance.Undertaking.GetUndertaking(documentInfo.ID);

            // When the document has no undertaking, nothing is deleted and no event is raised.
            if (undertaking == null)
            {
                return;
            }

            BusinessAdapter.Instance.Undertaking.DeleteUndertakingDocument(undertaking, Authentication.Instance.LoggedOnUser);
            
            ICaseInfoDescriptor _doc = BusinessAdapter.Instance.Case.GetCaseDescriptorById(documentInfo.InfoID);
            LocalObjectEventArgs e = new LocalObjectEventArgs(
            NotificationClass.DOCUMENT, NotificationType.UPDATE, _doc);
            EventSinkResponse.Instance.Respond(e);
        }
    }
}
