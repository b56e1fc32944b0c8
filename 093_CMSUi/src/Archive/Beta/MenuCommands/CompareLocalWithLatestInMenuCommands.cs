/*
 * Adds a snap-in action that compares the user's workarea copy of a document with the latest
 * version checked in on the server. IsSupported decides whether the action applies to an object.
 * Invoke turns the object into a document, checks that the local file is newer than the server
 * record, downloads the latest version and passes both paths to the Word comparison controller.
 * Failures come back through the msg out parameter and a false return instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CompareLocalWithLatestInMenuCommands : ISnapIn
    {
        public string Product
        {
            get { return "Compare"; }
        }

        public string Title
        {
            get { return "Compare local"; }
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
            get { return "History"; }
        }

        /// <summary>
        /// Shortcuts are rejected before descriptors and documents are tested, so an object that is
        /// a shortcut always gets false. A plain document is wrapped in a one-item list so the
        /// explorer context rules decide, and any state other than Invalid enables the action.
        /// </summary>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            if (obj is IDocumentShortcutInfo)
                return false;

            if (obj is IDocumentInfoDescriptor)
                return true;

            IDocumentInfo docInfo = obj as IDocumentInfo;
            if (docInfo == null)
                return false;

            List<IDocumentInfo> documents = new List<IDocumentInfo>();
            documents.Add(docInfo);
            return ExplorerDocumentAction.Instance.GetContextState(documents) != ExplorerContextState.Invalid;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            msg = string.Empty;

            try
            {
                IDocumentInfo docInfo = obj as IDocumentInfo;

                // A descriptor carries only an ID, so the full document is fetched by that ID. Any
                // other non-document object falls through to the null check below.
                if(docInfo == null && obj is IDocumentInfoDescriptor)
                {
                    docInfo = CMS.Ui.Util.BusinessAdapter.Instance.Document.GetDocument(
                        (obj as IDocumentInfoDescriptor).ID, null);
                }

                if (docInfo == null)
                {
                    msg = "Failed to lookup document.";
                    return false;
                }

                string localDocPath = DocPathFormatter.MakeCurrentWorkareaLocation(docInfo, Authentication.Instance.LoggedOnUser.ID);

                // The local file counts as changed only when it exists and its last write time is
                // strictly later than the server's Modified time. For example, a file stamped at
                // the same tick as Modified gets the no-difference message, and the method still
                // returns true.
                if (!System.IO.File.Exists(localDocPath) ||
                    (System.IO.File.GetLastWriteTime(localDocPath).Ticks <= docInfo.Modified.Ticks))
                {
                    MessageBox.Show("There is no difference between your local version and the last version checked in on the server.",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }

                List<IDocumentVersionInfo> docVersions = BusinessAdapter.Instance.Document.GetDocumentVersions(docInfo.ID);
                if (docVersions == null || docVersions.Count < 1)
                {
                    msg = "A checked in version do not exist on the server.";
                    return false;
                }

                //Last on the list is the latest version
                IDocumentVersionInfo latestVersion = docVersions[docVersions.Count - 1];

                //Download the latest version
                string filepath = DocumentController.DownloadVersionedDocument(latestVersion, null);

                //Compare the latest version with the local document
                WordDocCompareController.Compare(filepath, localDocPath);
            }
            catch (Exception e)
            {
                // Any exception from lookup, download or compare is logged and turned into this
                // generic message rather than passed to the caller.
                msg = "An unexpected error occurred while comparing versions";
                CMSLogger.Logger.Error(msg, e);
                return false;
            }
            return true;
        }
    }
}
