/*
 * Opens a document-library picker preloaded with the documents whose integer ids arrive as the
 * single input, and returns the picker's list through output unless the user cancels. Bad input,
 * cancel or any exception returns false and leaves output untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Forms.Doc.Library;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Editors
{
    public class DocumentLibraryAttributeEditor : IActivityAttributeEditor
    {
        public bool Invoke(object[] inputs, ref object output)
        {
            // Exactly one input is allowed, and it must be a List<int>; an empty list is accepted
            // and opens an empty picker.
            if (inputs.Length != 1 || (inputs[0] as List<int>) == null)
                return false;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DocumentLibrarySelectionForm form = new DocumentLibrarySelectionForm();
                form.ShowFeatureLibraries = false;
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                foreach (int docId in inputs[0] as List<int>)
                {
                    IDocumentInfo document =
                        DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
                    // Ids the master session cannot resolve are dropped silently, so ids 4, 7 and
                    // 9 with 7 unknown preload two documents.
                    if (document != null)
                        documents.Add(document);
                }
                    

                form.Documents = documents;
                form.StartPosition = FormStartPosition.CenterParent;
                // Only Cancel aborts; any other dialog result counts as acceptance.
                if (form.ShowDialog() == DialogResult.Cancel)
                    return false;

                output = form.Documents;
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
