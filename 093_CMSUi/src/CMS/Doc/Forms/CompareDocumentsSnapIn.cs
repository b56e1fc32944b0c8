/*
 * Offers a "Tools" snap-in that compares exactly two documents with WordDocCompareController.
 * IsSupported rejects a list that holds any shortcut or any name the controller cannot compare,
 * and accepts only lists of exactly two. Invoke gets a local copy of each document through
 * GetDocumentLocation. That method shows its own message and returns null or an empty string when
 * the file is open elsewhere, is absent or cannot be compared. Invoke then compares the first
 * location, as the old document, with the second, as the new one. Compare failures are logged and
 * shown, and Invoke returns true with an empty message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Controller;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.SnapIn;

namespace CMS.Doc.Forms
{
    public class CompareDocumentsSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public string Product
        {
            get { return "Tools"; }
        }

        public string Title
        {
            get { return "Compare Documents"; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 2; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            if (obj is List<IDocumentInfo>)
            {
                List<IDocumentInfo> infoList = (obj as List<IDocumentInfo>);

                // Every entry is checked before the count, so a list holding one shortcut is
                // rejected whatever its size.
                foreach (IDocumentInfo info in infoList)
                {
                    if (info is IDocumentShortcutInfo)
                    {
                        return false;
                    }

                    if (!WordDocCompareController.IsComparable(info.Name))
                    {
                        return false;
                    }
                }

                // Three comparable documents, for example, pass the loop but are rejected here;
                // only a pair can be compared.
                if (infoList.Count == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            List<IDocumentInfo> infoList = (obj as List<IDocumentInfo>);
            List<string> documentLocations = new List<string>();

            // Downloads run outside the try block below, so only failures in the compare step are
            // caught by Invoke's handler.
            foreach (IDocumentInfo info in infoList)
            {
                string documentLocation = GetDocumentLocation(info);
                documentLocations.Add(documentLocation);
            }

            try
            {
                // List order sets the roles: index 0 is the old document and index 1 the new one.
                // A null or empty location from GetDocumentLocation is passed on unchanged.
                string oldDoc = documentLocations[0];
                string newDoc = documentLocations[1];

                WordDocCompareController.Compare(oldDoc, newDoc);
                msg = string.Empty;
                return true;
            }
            catch(Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("The documents cannot be compared", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                msg = string.Empty;
                return true;
            }                     
        }

        /// <summary>
        /// Get the local version of the clicked document
        /// </summary>
        /// <returns></returns>
        private String GetDocumentLocation(IDocumentInfo documentItem)
        {
            // Returns the local path, null when the file is open in another application, and an
            // empty string when it is absent, cannot be compared, or the user cancels.
            string documentLocation;

            try
            {
                //Download the document            
                documentLocation = DocumentController.DownloadDocument(documentItem, null);

                //Determine whether the file is open by another application. Compare documents needs exclusive access to the file.
                if (FileSystemLayer.IsFileOpen(documentLocation))
                {
                    MessageBox.Show("The document '" + Path.GetFileName(documentItem.Name) + "' is currently open. Please close it before attempting to continue.", DomainManager.Instance.Domain,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // This path returns null, while the other failure paths return an empty
                    // string.
                    return null;
                }

                //Determine whether there is an accessible version of the document
                if (documentLocation == null || documentLocation == string.Empty)
                {
                    MessageBox.Show("The document associated with this change is not present in the Archive.", string.Format("{0} - Open Document Version", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return string.Empty;
                }

                // Comparability is checked again on the downloaded path, not only on the document
                // name checked in IsSupported.
                if (!WordDocCompareController.IsComparable(documentLocation))
                {
                    MessageBox.Show(string.Format("The document '{0}' cannot be compared", Path.GetFileName(documentLocation)), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return string.Empty;
                }
                else
                {
                    return documentLocation;
                }
            }
            catch (UserCancelledException)
            {
            }

            // Reached only after a UserCancelledException, which is swallowed without any message.
            return string.Empty;
        }

        #endregion
    }
}
