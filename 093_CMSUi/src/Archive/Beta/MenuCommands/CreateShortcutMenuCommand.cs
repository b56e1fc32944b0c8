/*
 * Adds the context-menu command that creates a shortcut for each selected document. The state
 * setter enables it only when the user passes a READ role check on both the document and shortcut
 * models, no selected item is already a shortcut, and the base class allows creation. Clicking
 * builds each shortcut, saves it through the master document session and raises a local
 * document-create notification carrying the saved shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Doc;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	/// <summary>
	/// Supports the Create Shortcut menu command
	/// </summary>
	public class CreateShortcutMenuCommand : ExplorerDocumentMenuCommand
	{
		public CreateShortcutMenuCommand(List<InfoDocument> documents) : base(documents)
		{
			this.Text = "Create Shortcut...(Ctrl+S)";
		}

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				switch(value)
				{
					case ExplorerContextState.NoOwner:
					case ExplorerContextState.PartialOwner:
					case ExplorerContextState.Owner:
					{
						bool enable = true;

                        // Both models must pass. Any exception from the lookup or the role check
                        // counts as a denial, disables the command and stops checking the
                        // remaining model.
                        List<string> ddModels = new List<string>() { "oe.doc", "oe.docshortcut" };
                        foreach (var ddModel in ddModels)
                        {
                            var modelInfo = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(ddModel);
                            try
                            {
                                // Check if the user have the right security on the doc and docshortcut dd
                                CMS.Business.Security.Shared.RoleController.Instance.Check(
                                    modelInfo.ModelName, new List<string>() { "READ" },
                                    Authentication.Instance.LoggedOnUser.ID);
                            }
                            catch (Exception)
                            {
                                enable = false;
                                break;
                            }
                        }

						if (enable)
						{
							// One shortcut anywhere in the selection disables the command for the
							// whole selection, so no shortcut is made to a shortcut.
							foreach(InfoDocument i in this.documents)
							{
								if ((i.Document is IDocumentShortcutInfo))
								{
									enable = false;
									break;
								}
							}
						}

						Enabled = enable && IsSupported(SecurityAction.CREATE, new List<string>(0));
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
		/// Event handler for the create shortcut event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			try
			{
				base.OnClick(e);
			
				// All documents are handled inside one try block. An error stops the loop, and
				// shortcuts already created for earlier documents are kept.
				foreach(InfoDocument i in this.documents)
				{
					IDocumentInfo info = i.Document;
					IDocumentShortcutInfo sh = DocumentShortcutHelper.CreateNewShortcut(info);
					sh = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(sh, null);

					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, sh));
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("An error occurred creating the shortcut", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				CMSLogger.Logger.Error(ex);
			}
		}
	}
}
