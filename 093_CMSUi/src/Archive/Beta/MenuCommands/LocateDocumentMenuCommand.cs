/*
 * Adds the context-menu command that shows where the selected documents are located. Enabling
 * follows the owner states plus retrieve permission. Clicking passes the selected document infos
 * to every registered locater that handles documents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Status;
using CMS.Ui.Util;

using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	/// <summary>
	/// Supports the Open location menu command
	/// </summary>
	public class LocateDocumentMenuCommand : ExplorerDocumentMenuCommand
	{
		public LocateDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
		{
			this.Text = "Open location";
			this.ImageIndex = CMSImageList.Instance.DOCDocument;
		}

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
                switch (value)
                {
                    case ExplorerContextState.Owner:
                    case ExplorerContextState.NoOwner:
                    case ExplorerContextState.PartialOwner:
                        {
                            List<string> actionDetails = new List<string>(0);
                            this.Enabled =
                                IsSupported(SecurityAction.RETRIEVE, actionDetails);
                            break;
                        }
                    default:
                        {
                            this.Enabled = false;
                            break;
                        }
                }
			}
		}

		/// <summary>
		/// Launch the document locater to locate the document
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
				// Each matching locater gets its own new ArrayList of the selection, so a change
				// one locater makes to its list does not reach the next.
				foreach(IUiObjectLocater locater in UiObjectLocaterCache.Instance.Locaters)
				{
					if (locater is IUiDocumentLocater)
					{
						ArrayList list = new ArrayList(this.DocumentInfos.Count);
						foreach (IDocumentInfo docInfo in this.DocumentInfos)
						{
							list.Add(docInfo);
						}
						locater.Locate(list);
					}
				
				}

			}
			catch(Exception ex)
			{
				// Errors are only logged, with no dialog, and the finally block resets the cursor
				// on both paths.
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
