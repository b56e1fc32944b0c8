/*
 * Starts an outgoing file drag from a grid of data-driven items when configuration allows it.
 * Document entries are picked out, shortcuts are resolved to their target documents, each document
 * is downloaded to a local file, and the files that exist are offered as a copy-only file drop.
 * The handler only starts drags: DragOver accepts everything and DragDrop declines every drop.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Status;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.DataDriven.Forms
{
	public class DocumentDataDrivenGridViewDragAndDropHandler: IDataDrivenGridViewDragAndDropHandler
	{
		private IDDInfoDescriptor infoDes = null;
		public IDDInfoDescriptor InfoDes
		{
			get { return  infoDes; }
			set 
			{
				infoDes = value;
			}
		}
		public DocumentDataDrivenGridViewDragAndDropHandler ()
		{
			
		}
		public DocumentDataDrivenGridViewDragAndDropHandler (IDDInfoDescriptor infoDes) 
		{
			this.infoDes = infoDes;
		}
		public bool BeginDrag(List<IDataDrivenInfo> infos)
		{
			// Dragging is off unless the explorer drag setting is true; a missing setting counts
			// as false.
			if (!CMS.Config.CMSConfigurationSettings.GetConfigBoolean (CMS.Ui.UiConstants.EXPLORER_DRAG_KEY, false))
				return false;
			List<IDocumentInfo> docInfos = new List<IDocumentInfo> ();
			foreach (IDataDrivenInfo info in infos)
			{
				if (info is IDocumentInfo) 
				  docInfos.Add (info as IDocumentInfo);
			}
			// The drag is declined when there is no document, or when there are several documents
			// and bulk export is not allowed for the descriptor.
			if (docInfos.Count == 0 || (docInfos.Count > 1 && !DocumentLibraryUtil.CanBulkExport (infoDes)))
			  return false;
			CMSStatus.Instance.Text = String.Format ("Dragging {0} document(s)", docInfos.Count);
			try 
			{
				Cursor.Current = Cursors.WaitCursor;
				Button button = new Button ();
				List<String> fileNames = new List<String> ();
				foreach (IDocumentInfo docInfo in docInfos) 
				{
				    IDocumentInfo actualDocInfo = docInfo;
				    // A shortcut whose target cannot be found is skipped, and so is a document
				    // whose download did not leave a file.
				    if (docInfo is IDocumentShortcutInfo)
				      actualDocInfo = EntityUtil.Instance.FindByPrimaryKey (KnownDataDrivenEntities.DOCUMENT,
						(docInfo as IDocumentShortcutInfo).TargetDocumentId, null) as IDocumentInfo;
			    
				    if (actualDocInfo == null)
					continue;

				    String fileName = DocumentController.DownloadDocument (actualDocInfo, null);
				    if (FileSystemLayer.FileExists (fileName))
					fileNames.Add (fileName);
				}
				// DoDragDrop blocks until the drop ends, and the temporary button serves only as
				// the drag source. True is returned even when no file was collected.
				button.DoDragDrop (new DataObject (DataFormats.FileDrop, fileNames.ToArray ()), DragDropEffects.Copy);
				return true;
			} 
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		} 
		public bool DragOver(List<IDataDrivenInfo> infos)
		{
			return true;
		}
		public bool DragDrop(List<IDataDrivenInfo> infos)
		{
			return false;
		}	
	}
}
