using System;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.MenuCommands
{
    public class OpenDictationDocumentMenuCommand : CMS.Ui.Dictation.MenuCommands.BaseMenuCommand
    {
        /// <summary>
        /// Menu command that opens the dictation document for the selected dictation.
        /// </summary>
        /// <param name="innerTreeView">The tree view we'll use to get the selected dictation.</param>
		public OpenDictationDocumentMenuCommand(CMS.Ui.Dictation.TreeListView.DictationTreeListView innerTreeView)
			: base(innerTreeView)
		{			
			Text = "Open Dictation Document...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Open;
		}

		/// <summary>
		/// Opens the linked document when the dictation has one; a dictation without a document ID
		/// starts the wizard so one can be created from a template.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			//get dictation from selected node in tree view
            CMS.Ui.Dictation.TreeListView.DictationTreeListNode tln = innerTreeView.SelectedNodes[0] as CMS.Ui.Dictation.TreeListView.DictationTreeListNode;

			// The selected node may be of another type, which carries no dictation, so the command
			// does nothing.
			if ( tln == null )
				return;

            if (tln.Dictation.Document.ID == CMS.Business.Doc.DocumentHelper.INVALID_DOCUMENT_ID)
                CreateAndOpenDocument(tln.Dictation);
            else
            {
                //use archive helper to open document		
                CMS.Ui.Archive.ArchiveHelper.OpenDocument(tln.Dictation.Document);
            }
		}

        /// <summary>
        /// The wizard is shown non-modally as a child of the desktop MDI parent, with the folder
        /// tree set to the dictation's case.
        /// </summary>
        private void CreateAndOpenDocument(CMS.Business.Dictation.DictationInfo dictationInfo)
        {
            CMS.Ui.Dictation.Util.DictationDocumentWizard doc
                = new Util.DictationDocumentWizard(dictationInfo);
            doc.TreeView.CaseDescriptor = dictationInfo.CaseDescriptor;
            doc.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
            doc.Show();
        }
	}
}
