/*
 * Menu command that empties the given DocumentExplorerListView when clicked by removing every
 * document it holds; failures are logged and not shown to the user.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc.Library;
using CMS.Ui.MenuCommands;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Doc.Library
{
    public class RemoveAllDocumentsMenuCommand : CMSMenuCommand
    {
        #region Private Members

        private DocumentExplorerListView _listView = null;

        #endregion

        public RemoveAllDocumentsMenuCommand(DocumentExplorerListView listView)
        {
            this.Text = "Remove All Document(s)...";
            _listView = listView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // What is removed is read from the list view at click time, not at construction.
                _listView.RemoveDocuments();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
