/*
 * Menu command that, when clicked, removes a document list fixed at construction from a
 * DocumentExplorerListView, matching by ID. Any exception is logged rather than shown.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc.Library;
using CMS.Ui.MenuCommands;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Doc.Library
{
    public class RemoveDocumentsMenuCommand : CMSMenuCommand
    {
        #region Private Members

        private System.Collections.Generic.List<IDocumentInfo> _documentToRemove = null;
        private DocumentExplorerListView _listView = null;

        #endregion


        public RemoveDocumentsMenuCommand(System.Collections.Generic.List<IDocumentInfo> documentsToRemove, DocumentExplorerListView listView)
        {
            this.Text = "Remove Document(s)...";
            // The caller's list is kept by reference, so changes made to it before the click
            // change what is removed.
            _documentToRemove = documentsToRemove;
            _listView = listView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                _listView.RemoveDocuments(_documentToRemove);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
