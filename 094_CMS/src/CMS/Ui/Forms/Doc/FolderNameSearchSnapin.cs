/*
 * Adds a folder-level action that searches document names, without extension, inside the chosen
 * folder and shows the query in the shared folder search window. The host first asks IsSupported
 * whether to offer it for the selected object, then calls Invoke. Invoke collects text through
 * FindDocumentContentForm and builds a name-plus-folder query with SearchTextParser. It runs that
 * query through the search session, then hands the query text to FolderContentSearchForm.Search.
 * ShowDocuments separately presents a supplied list of documents in a FindDocumentViewer, or a
 * notice when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;

namespace CMS.Ui.Forms.Doc
{
  public class FolderNameSearchSnapin : ISnapIn
   {
        #region ISnapIn Members

        public string Product
        {
            get { return "Search"; }
        }

        public string Title
        {
            get { return "Find Documents by Name in Folder..."; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return "Search"; }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // Same condition as the content search: a folder object and the
            // cms.snapin.searchfolder.enabled setting read as true.
            return (obj is IFolderInfo) && CMSConfigurationSettings.GetConfigBoolean("cms.snapin.searchfolder.enabled", true);
        }

        /// <summary>
        /// The result is false only for NotAuthorizedException. Cancel, success and other
        /// exceptions return true, and other exceptions also log the error and set msg.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                IFolderInfo folder = obj as IFolderInfo;

                // Thrown on purpose so a non-folder obj ends in the general catch, returning true
                // with msg set.
                if (folder == null) throw new Exception(@"Folder info is null");

                FindDocumentContentForm form = new FindDocumentContentForm();
                form.StartPosition = FormStartPosition.CenterParent;
                // The dialog's Content value is the name text; on Cancel the method ends at once
                // with an empty msg.
                if (form.ShowDialog() == DialogResult.Cancel) return true;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                ISearchMgmtSession searchMgmtSession = (ISearchMgmtSession)(SessionResolver.Resolve(typeof(ISearchMgmtSession), "SearchMgmtSession"));
                // The info id that owns the folder is what the view's Search receives; the query
                // text filters on folder.ID directly.
                int folderInfoID = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID);
                List<SearchType> searchTypes = new List<SearchType> { new SearchType(DefaultInfoTypes.Instance.DocumentType) };
                List<string> searchFields = new List<string> { DocumentSearchFields.CONTENT };
                SearchTextParser parser = new SearchTextParser();
                // Clause order matters to the parser: name words, all required, then PadddedAnd,
                // then the folder-id clause.
                parser.Add(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT, form.Content, SearchFieldsAppendType.ALL_WORDS);
                parser.PadddedAnd();
                parser.Add(DocumentSearchFields.FOLDERID, folder.ID.ToString(), SearchFieldsAppendType.ALL_WORDS);
                SearchDetails searchDetails = new SearchDetails(parser.Text, searchTypes, searchFields);
                searchDetails.Total = 20;
                // The second argument to Search is false here. Result may be null, and the loop
                // below is skipped in that case.
                ISearchPagedResult result = searchMgmtSession.Search(searchDetails, false);
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                if (result != null)
                {
                    foreach (ISearchResult searchResult in result.Results)
                    {
                        if (!(searchResult.InfoDes is IDocumentInfoDescriptor)) continue;
                        // One GetDocument round trip is made per document hit; other descriptor
                        // kinds are skipped.
                        IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(searchResult.InfoDes.ID);
                        documents.Add(document);
                    }
                }

                //Show Search View
                FolderContentSearchForm view = null;
                // Name searches share the same FolderContentSearchForm window as content searches;
                // the first one found among the MDI children is reused.
                foreach (Form activeForm in DesktopMdiParent.Instance.MdiParent.MdiChildren)
                {
                    if (activeForm is FolderContentSearchForm)
                    {
                        view = activeForm as FolderContentSearchForm;
                        break;
                    }
                }
                if (view == null) view = new FolderContentSearchForm();

                FormWindowState formWindowState = FormWindowState.Minimized;
                FormWindowState results = FormWindowState.Maximized;
                // Both states copy the active child's state when one exists. Otherwise the view is
                // shown Minimized and then switched to Maximized.
                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null) results = formWindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                view.MdiParent = DesktopMdiParent.Instance.MdiParent;
                view.WindowState = formWindowState;
                view.Show();
                view.BringToFront();
                view.WindowState = results;
                view.Search(folderInfoID, parser.Text, searchTypes, searchFields);
            }
            catch (NotAuthorizedException)
            {
                msg = @"You do not have permission to preform this action.";
                return false;
            }
            catch (Exception x)
            {
                msg = @"Failed to perform document content search.";
                CMSLogger.Logger.Error(x);
                return true;
            }
            finally
            {
                // Resets the cursor on every exit path, including the early Cancel return.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Needs a non-null list. Zero documents gives an information box captioned with the domain
        /// name; otherwise a maximized viewer opens as a desktop MDI child.
        /// </summary>
        public void ShowDocuments(List<IDocumentInfo> documents, string displayText)
        {
            if (documents.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No documents were found matching '" + displayText + "'.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    FindDocumentViewer viewer = new FindDocumentViewer();
                    viewer.Text = DomainManager.Instance.Domain + " - Documents matching '" + displayText + "'.";
                    viewer.Documents = documents;
                    viewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    viewer.StartPosition = FormStartPosition.CenterParent;
                    viewer.BringToFront();
                    viewer.WindowState = FormWindowState.Maximized;
                    viewer.Show();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (NotAuthorizedException)
                {

                }
                catch (Exception x)
                {
                    // Only logged; a NotAuthorizedException above is swallowed without logging.
                    CMSLogger.Logger.Error("Error opening FindDocumentViewer", x);
                }
            }
        }
        #endregion
   }
}
