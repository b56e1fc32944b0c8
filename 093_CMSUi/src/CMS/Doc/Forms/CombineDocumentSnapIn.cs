/*
 * Offers a "Tools" snap-in that combines a list of documents through DocumentCombineForm.
 * IsSupported accepts any List<IDocumentInfo>. Invoke casts the object back to that list and gives
 * it to the form, together with the container descriptor of the first document's InfoID, then
 * shows the form modally. Any exception is logged and reported in an error message box. The wait
 * cursor set at the start is restored in finally. Invoke returns true with an empty message on
 * every path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Combine.Forms;
using CMS.Business.Util;
using CMS.Ui.SnapIn;

namespace CMS.Doc.Forms
{
    public class CombineDocumentSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public string Product
        {
            get { return "Tools"; }
        }

        public string Title
        {
            get { return "Combine Documents"; }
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
            // An empty list also passes this check; Invoke then throws on documents[0], and its
            // catch block logs and reports that.
            return obj is List<IDocumentInfo>;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                List<IDocumentInfo> documents = obj as List<IDocumentInfo>;

                DocumentCombineForm form = new DocumentCombineForm();
                form.Documents = documents;
                // Only the first document's InfoID is used to pick the container descriptor for
                // the whole list.
                form.InfoDes = ArchiveHelper.GetDocumentContainerDescriptor(documents[0].InfoID);
                form.StartPosition = FormStartPosition.CenterParent;

                // Cancel returns early, but any other dialog result also ends at the same true and
                // empty message below.
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    msg = string.Empty;
                    return true;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // The cursor is restored before the message box so the user does not see a wait
                // cursor while reading the error; finally restores it again.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to add Document(s) to the " + DomainManager.Instance.CompoundDocument + ".", DomainManager.Instance.Domain + " - Add Documents to " + DomainManager.Instance.CompoundDocument, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
                        

            msg = string.Empty;
            return true;
        }

        #endregion
    }
}
