/*
 * Handles the find-by-contents menu command: it asks the user for text, runs a content search over
 * all document types for the logged-on user, and shows the matching documents. Result descriptors
 * are reduced to distinct document IDs, and the full documents are then loaded from the master
 * document session. When the command was built for a case or a client, only documents belonging to
 * that owner are kept. Authorization failures show a no-access box, other errors are logged and
 * reported, and the wait cursor is reset afterwards in each case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Ui.Archive.Forms;
using CMS.Business.Doc;
using CMS.Business.Search;
using CMS.Business.Exceptions;
using CMS.Security.Ui.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Archive.MenuCommands {
    public class FindDocumentsByContents : FindMenuCommandBase {

        public override string DisplayName {
            get { return "Find Documents by Contents..."; }
        }

        public FindDocumentsByContents(CMS.Business.DataDriven.IClientInfoDescriptor clientInfo)
            : base(clientInfo) {
            this.Text = "Find by Contents...";
        }

        public FindDocumentsByContents(CMS.Business.DataDriven.ICaseInfoDescriptor caseInfo)
            : base(caseInfo) {
            this.Text = "Find by Contents...";
        }

        protected override void OnClick(EventArgs e) {
            FindDocumentContentForm findContentForm = new FindDocumentContentForm();
            findContentForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // Cancelling the dialog ends the command before any search starts or the cursor
            // changes.
            if (findContentForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            try {
                Cursor.Current = Cursors.WaitCursor;

                #region Search

                int parentId = -1;

                // A case descriptor takes precedence over a client descriptor when both are set.
                if (caseInfoDes != null) parentId = caseInfoDes.ID;
                else if (clientInfoDes != null) parentId = clientInfoDes.ID;

                ISearchMgmtSession searchSession = (ISearchMgmtSession)CMS.Business.Util.SessionResolver.Resolve(typeof(ISearchMgmtSession), "SearchMgmtSession");

                // use a base search type that will search all document types
                List<SearchType> searchTypes = new List<SearchType>() 
                { new SearchType(DefaultInfoTypes.Instance.DocumentType, String.Empty, false) };

                List<String> columns = new List<String>() { DocumentSearchFields.CONTENT };

                SearchTextParser textParser = new SearchTextParser();

                // The content words are combined with ALL_WORDS, so the query text built by the
                // parser asks for every entered word.
                textParser.Add(DocumentSearchFields.CONTENT, findContentForm.Content, SearchFieldsAppendType.ALL_WORDS);

                SearchDetails searchDetails = new SearchDetails(textParser.Text, searchTypes, columns);
                searchDetails.UserId = CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID;

                ISearchPagedResult pagedResults = CMS.Business.Search.SearchMgmtSessionSingleton.Session.Search(searchDetails, false);

                #region Collect documents

                // collect current document ids
                List<int> documentIds = new List<int>();

                foreach (ISearchResult result in SearchPagedResultUtil.GetResults(ref pagedResults, true))
                {
                    // Only results that describe documents are kept, and the ID list skips repeats
                    // so each document is fetched once.
                    if (!(result.InfoDes is IDocumentInfoDescriptor)) continue;

                    if (!documentIds.Contains(result.InfoDes.ID))
                        documentIds.Add(result.InfoDes.ID);
                }

                List<IDocumentInfo> documents = new List<IDocumentInfo>();

                foreach (IDocumentInfo doc in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(documentIds))
                {
                    // A document is dropped when an owner ID is in effect and the document's
                    // InfoID differs from it.
                    if (parentId != InfoBase.INVALID_ID && doc.InfoID != parentId) continue;

                    documents.Add(doc);
                }

                #endregion
                #endregion

                ShowDocuments(documents, string.Format("Documents matching Content '{0}'", findContentForm.Content));
            }
            catch (NotAuthorizedException) {
                MessageHelper.ShowNoAccessBox();
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to preform this action due to an unexpected error.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                // This runs after success and after either caught exception, so the busy cursor
                // does not remain.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
