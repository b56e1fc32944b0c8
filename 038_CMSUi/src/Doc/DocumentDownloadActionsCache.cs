/*
 * Holds the document download actions fetched from the file transfer session and answers lookups
 * by action type from that in-memory list. The single instance is created on first access to
 * Instance, and its constructor does the only fetch, so actions added on the server later are not
 * seen by this instance.
 */
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;

namespace CMS.Ui.Doc
{
    /// <summary>
    /// Caches download actions
    /// </summary>
    public class DocumentDownloadActionsCache
    {
        #region instance

        private static DocumentDownloadActionsCache _instance;

        public static DocumentDownloadActionsCache Instance
        {
            get
            {
                return _instance ?? (_instance = new DocumentDownloadActionsCache());
            }
        }

        #endregion

        private List<IDocumentDownloadActionDescriptor> _actions = new List<IDocumentDownloadActionDescriptor>(); 

        private DocumentDownloadActionsCache()
        {
            //get all actions
            _actions =
                FileTransferMgmtSessionSingleton.MasterSession.GetDocumentDownloadActions();
        }

        /// <summary>
        /// Get action names of action type
        /// </summary>
        public List<string> GetActionNames(DocumentDownloadActionType actionType)
        {
            // Filters by exact action type and keeps the list's order; returns an empty list when
            // no action matches.
            return _actions.Where(action => action.ActionType == actionType).Select(action => action.Name).ToList();
        }

    }
}
