/*
 * Adds a folder-level search action that asks the user for text and runs a content search limited
 * to the chosen folder. The host calls IsSupported to decide whether to offer the action, then
 * calls Invoke with the selected object. Invoke builds one query with SearchTextParser, runs it
 * through the search session and loads each document hit. It then passes the same query text,
 * types and fields to a shared FolderContentSearchForm, which runs its own Search. ShowDocuments
 * is a separate entry point that shows a given document list, or a notice when the list is empty.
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
  public class FolderContentSearchSnapin : ISnapIn
   {
        #region ISnapIn Members

        public string Product
        {
            get { return "Search"; }
        }

        public string Title
        {
            get { return "Find Document Content in Folder..."; }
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
            // Offered only when obj is an IFolderInfo and the cms.snapin.searchfolder.enabled
            // setting reads as true.
            return (obj is IFolderInfo) && CMSConfigurationSettings.GetConfigBoolean("cms.snapin.searchfolder.enabled", true);
        }

        /// <summary>
        /// Returns false only on NotAuthorizedException, with msg set to the permission text. A
        /// cancelled dialog, a success and any other exception all return true; in the last case
        /// msg holds the failure text and the exception is logged.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                IFolderInfo folder = obj as IFolderInfo;

                // A non-folder obj is handled by the general catch below, so the caller gets true
                // with the failure message instead of an exception.
                if (folder == null) throw new Exception(@"Folder info is null");

                FindDocumentContentForm form = new FindDocumentContentForm();
                form.StartPosition = FormStartPosition.CenterParent;
                // Cancelling returns with msg empty; the finally block still resets the cursor on
                // this path.
                if (form.ShowDialog() == DialogResult.Cancel) return true;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                ISearchMgmtSession searchMgmtSession = (ISearchMgmtSession)(SessionResolver.Resolve(typeof(ISearchMgmtSession), "SearchMgmtSession"));
                int folderInfoID = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID);
                List<SearchType> searchTypes = new List<SearchType> { new SearchType(DefaultInfoTypes.Instance.DocumentType) };
                List<string> searchFields = new List<string> { DocumentSearchFields.CONTENT };
                SearchTextParser parser = new SearchTextParser();
                // The query is built in a fixed order: the typed text against the content field
                // with all words required, then PadddedAnd, then folder.ID against the folder-id
                // field.
                parser.Add(DocumentSearchFields.CONTENT, form.Content, SearchFieldsAppendType.ALL_WORDS);
                parser.PadddedAnd();
                parser.Add(DocumentSearchFields.FOLDERID, folder.ID.ToString(), SearchFieldsAppendType.ALL_WORDS);
                SearchDetails searchDetails = new SearchDetails(parser.Text, searchTypes, searchFields);
                // Total is set to 20 only on this details object; the view's Search call below
                // receives the text, types and fields, not this object.
                searchDetails.Total = 20;
                ISearchPagedResult result = searchMgmtSession.Search(searchDetails, false);
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                if (result != null)
                {
                    foreach (ISearchResult searchResult in result.Results)
                    {
                        // Hits whose descriptor is not an IDocumentInfoDescriptor are skipped;
                        // each remaining hit costs one GetDocument call.
                        if (!(searchResult.InfoDes is IDocumentInfoDescriptor)) continue;
                        IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(searchResult.InfoDes.ID);
                        documents.Add(document);
                    }
                }

                //Show Search View
                FolderContentSearchForm view = null;
                // The first FolderContentSearchForm already open as an MDI child is reused, so
                // repeated searches land in one window.
                foreach (Form activeForm in DesktopMdiParent.Instance.MdiParent.MdiChildren)
                {
                    if (activeForm is FolderContentSearchForm)
                    {
                        view = activeForm as FolderContentSearchForm;
                        break;
                    }
                }
                if (view == null) view = new FolderContentSearchForm();

                // With no active MDI child the view is set Minimized, shown, then Maximized. With
                // an active child both values take that child's state, e.g. Normal stays Normal.
                FormWindowState formWindowState = FormWindowState.Minimized;
                FormWindowState results = FormWindowState.Maximized;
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
                // Runs on every exit path, so the wait cursor never outlives the call.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// documents must not be null; displayText appears only in the message and in the window
        /// title.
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
                    // NotAuthorizedException is dropped silently above and other errors are only
                    // logged, so no failure here reaches the caller.
                    CMSLogger.Logger.Error("Error opening FindDocumentViewer", x);
                }
            }
        }
        #endregion
   }
}
