/*
 * Builds the context menus for the archive explorer: one list for a folder and one for a selection
 * of documents. Each list is assembled from fixed command groups plus commands gated by lockdown,
 * paste contents, case plugins, configuration switches and the DocuSign and custom-DMS flags read
 * at construction. After assembly, every command in the list receives the same context state from
 * ExplorerFolderAction or ExplorerDocumentAction, and that is how commands set their own enabled
 * state. Commands added after that loop keep whatever their constructor decided. Selections that
 * contain any document shortcut get a reduced menu from a separate builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;

using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Doc.Folder;
using CMS.Security;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class DocumentMenuCommandFactory
    {
        #region Singleton Support

        /// <summary>
        /// Created eagerly by the static initializer, so the session lookups in the constructor run
        /// the first time the type is touched.
        /// </summary>
        private static DocumentMenuCommandFactory instance = new DocumentMenuCommandFactory();

        public static DocumentMenuCommandFactory Instance
        {
            get { return instance; }
        }
        
        #endregion

        private IDocuSignMgmtSession docuSignMgmtSession;
        /// <summary>
        /// The constructor reads these flags once and nothing here reads them again.
        /// </summary>
        public bool docuSignEnabled;
        public bool useCustomDMS;

        private DocumentMenuCommandFactory()
		{
            docuSignMgmtSession = CMS.Business.Util.SessionResolver.Resolve(typeof(IDocuSignMgmtSession), "DocuSignMgmtSession") as IDocuSignMgmtSession;
            docuSignEnabled = docuSignMgmtSession.DocuSignEnabled;
            useCustomDMS = CMS.Business.Util.SessionResolver.Resolve<ICustomDMS>("DocumentMgmtSession").UseCustomDMS();
		}                                                                                                                                  

        #region Public Methods
        
        public List<ExplorerMenuCommand> GetMenuCommands(InfoFolder folderInfo)
        {
            // A locked-down descriptor gets an empty menu for its folders.
            if (InfoSecurityLockdown.Instance.IsLockedDown(folderInfo.InfoDescriptor.ModelId, folderInfo.InfoDescriptor.ID))
            {
                return new List<ExplorerMenuCommand>();
            }

            // The groups come in a fixed order: add/import commands, then folder
            // create/rename/delete, then cut/copy. The second AddFromLibrary entry is the same
            // command built with localized texts.
            List<ExplorerMenuCommand> commands = new List<ExplorerMenuCommand>
            {
                new ImportNewMenuCommand(folderInfo),
                new AddQuickMenuCommand(folderInfo),
                new AddFromLibraryMenuCommand(folderInfo),
                new AddFromLibraryMenuCommand(folderInfo,
                    Business.Localisation.Local.Instance.GetText(200105), string.Format("Add {0}", Business.Localisation.Local.Instance.GetText(200033))),
                new AddNewEmailMenuCommand(folderInfo),
                new ImportExistingMenuCommand(folderInfo),
                new ImportScanMenuCommand(folderInfo),
                new ExplorerSeparatorMenuCommand(),
                new CreateFolderMenuCommand(folderInfo),
                new RenameFolderMenuCommand(folderInfo),
                new DeleteFolderMenuCommand(folderInfo),
                new ExplorerSeparatorMenuCommand(),
                new CutFolderMenuCommand(folderInfo),
                new CopyFolderMenuCommand(folderInfo)
            };

            // Paste is offered when either a document or a folder is waiting in its cut-and-paste
            // manager.
            if (Archive.Util.DocumentCutAndPasteManager.Instance.HasPaste ||
                Archive.Util.FolderCutAndPasteManager.Instance.HasPaste)
            {
                commands.Add(new ImportPasteMenuCommand(folderInfo));                
            }
            #region Recurssive Check-in Checkout

            commands.Add(new RecursiveCheckoutMenuCommand(folderInfo));
            commands.Add(new RecursiveCheckinMenuCommand(folderInfo));
            // check if case plugin is present / only show for case folders
            if (folderInfo.InfoDescriptor is ICaseInfoDescriptor)
            {
                // Check-in with cost is added only for case folders, and only when at least one
                // time-entry plugin is loaded; the plugin list is handed to the command.
                ArrayList cplugins = new PluginManager()
                { InterfacePlugin = true, PluginType = typeof(IAccountsTimeEntryClientControl) }
                    .GetPlugins();
                if (cplugins != null && cplugins.Count > 0)
                    commands.Add(new RecursiveCheckinAndCostMenuCommand(folderInfo, cplugins));
            }

            #endregion

            #region Set The Context

            // The state is computed once for the folder and pushed into every command built so
            // far, including separators, which ignore it.
            ExplorerContextState state = ExplorerFolderAction.Instance.GetContextState(folderInfo);

            foreach (ExplorerMenuCommand command in commands)
            {
                command.ContextMenuCommandState = state;
            }

			#endregion

            #region Tools

            // Only for a top-level folder (one with no parent): a Tools group holding a command
            // that creates a new root folder. It is built with a null folder, so it targets the
            // descriptor. Because it is added after the state loop, its enabled value comes from
            // its constructor's permission check.
            if (folderInfo.Folder != null && folderInfo.Folder.ParentFolderId == InfoBase.INVALID_ID)
            {
                ExplorerSeparatorMenuCommand separatorCommand = new ExplorerSeparatorMenuCommand() { Text = "Tools" };
                commands.Add(separatorCommand);
                separatorCommand.MenuCommands.Add(new CreateFolderMenuCommand("Create Root Folder...", new InfoFolder(folderInfo.InfoDescriptor, null)));
            }

            #endregion

            return commands;
        }

        /// <summary>
        /// Wraps a single document in a list so both entry points share one builder.
        /// </summary>
        public List<ExplorerMenuCommand> GetMenuCommands(InfoDocument document, DocumentMenuCommandsContext context)
        {
            List<InfoDocument> docList = new List<InfoDocument> { document };
            return GetMenuCommands(docList, context);
        }

        public List<ExplorerMenuCommand> GetMenuCommands(List<InfoDocument> documents, DocumentMenuCommandsContext context)
        {
            bool documentShortcuts = documents.Exists(id => id.Document is IDocumentShortcutInfo);

            // True when every selected document's Owner equals NO_OWNER_ID; DocuSign is offered
            // only then.
            bool allUnlocked = !documents.Exists(d => d.Document.Owner != DocumentHelper.NO_OWNER_ID);

            List<ExplorerMenuCommand> commands;

            // Stays true for a single document, because the descriptor check below only runs for
            // multi-document selections.
            bool bulkExportAvailable = true;

            //make sure that only unique descriptors are responsible for controlling the bulk export
            if (documents.Count > 1)
            {
                List<int> descriptorIds = new List<int>();

                foreach (IDDInfoDescriptor ddId in documents
                    .Where(doc => doc.InfoDescriptor != null)
                    .Select(doc => doc.InfoDescriptor))
                {
                    // Each descriptor is asked once: for descriptors 5, 5, 7, only 5 and then 7
                    // are checked. The first one that refuses bulk export stops the loop.
                    if (descriptorIds.Contains(ddId.ID))
                    {
                        continue;
                    }

                    descriptorIds.Add(ddId.ID);
                    
                    if (!DocumentLibraryUtil.CanBulkExport(ddId))
                    {
                        bulkExportAvailable = false;
                        break;
                    }
                }
            }

            commands = new List<ExplorerMenuCommand>();

            //if the first selected document is locked down, then provide read only menu commands only
            if (documents.Count > 0 && documents[0].InfoDescriptor != null &&
                InfoSecurityLockdown.Instance.IsLockedDown(documents[0].InfoDescriptor.ModelId, documents[0].InfoDescriptor.ID))
            {
                // Only the first document's descriptor decides lockdown. A locked selection gets
                // read-only commands and skips the context-state step.
                commands.Add(new OpenMenuCommand(documents));
                commands.Add(new LocateDocumentMenuCommand(documents));
                commands.Add(new OpenWithMenuCommand(documents));
                commands.Add(new HistoryMenuCommand(documents));
                    
                return commands;
            }

            // Any shortcut in the selection switches the whole menu to the shortcut set, but only
            // after the lockdown test above.
            if (documentShortcuts)
            {
                return GetDocumentShortcutMenuCommands(documents, context);
            }

            #region common commands

            commands.Add(new OpenMenuCommand(documents));
            commands.Add(new OpenWithMenuCommand(documents));
            commands.Add(new PropertiesMenuItem(documents));
            commands.Add(new ExplorerSeparatorMenuCommand());
            
            // The portal sharing group is skipped under a custom DMS, and also when it has no
            // sub-commands, so no empty group or stray separator appears.
            if (!useCustomDMS)
            {
                SharedOnPortalCommand sharedOnPortalCommand = new SharedOnPortalCommand(documents);
                if (sharedOnPortalCommand.MenuCommands.Count > 0)
                {
                    commands.Add(sharedOnPortalCommand);
                    commands.Add(new ExplorerSeparatorMenuCommand());     
                }
            }
			
			// The print entries and the email entry each depend on their own configuration switch.
			if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.menu.print.on", true))
			{
				commands.Add(new PrintMenuCommand(documents));
				commands.Add(new PrintWithoutMenuCommand(documents));
			}

            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.explorer.menu.email.on", true))
            {
                commands.Add(new EmailOptionsMenuCommand(documents));
            }           
                        
            commands.Add(new ImportLinkedDocumentMenuCommand(documents));
            commands.Add(new ExplorerSeparatorMenuCommand());

            commands.Add(new HistoryMenuCommand(documents));
            // The single & evaluates both flags; DocuSign needs the feature on and every document
            // unowned.
            if (docuSignEnabled & allUnlocked) commands.Add(new DocuSignMenuCommand(documents));
            // Locate is added only for the search, internal mail and tree navigator contexts;
            // other contexts fall through with nothing added.
            switch (context)
            {
                case DocumentMenuCommandsContext.SEARCH:
                case DocumentMenuCommandsContext.INTERNAL_MAIL:
                case DocumentMenuCommandsContext.TREE_NAVIGATOR:
                    commands.Add(new LocateDocumentMenuCommand(documents));
                    break;
            }

            #region Tools

            commands.Add(new ExplorerSeparatorMenuCommand());
            commands.Add(new AddToOptionsMenuCommand(documents));

            #endregion

            commands.Add(new ExplorerSeparatorMenuCommand());

            #endregion

            #region Advanced commands (checkin, checkout, etc)

            // Copy is hidden when any descriptor in a multi-document selection refuses bulk
            // export, and the same flag is passed to the edit options command.
            if (bulkExportAvailable)
            {
                commands.Add(new CopyDocumentMenuCommand(documents));
            }

            commands.Add(new CheckoutDocumentMenuCommand(documents, context));
            commands.Add(new CheckoutOptionsMenuCommand(documents));
            commands.Add(new EditOptionsMenuCommand(documents, bulkExportAvailable, false));
            commands.Add(new CheckinDocumentMenuCommand(documents));
            
            // check if case plugin is present / only allow case docs
            if (documents.Exists(doc => doc.InfoDescriptor is ICaseInfoDescriptor))
            {
                // Same plugin gate as for folders, but triggered when any one document belongs to
                // a case descriptor.
                ArrayList cplugins = new PluginManager()
                { InterfacePlugin = true, PluginType = typeof(IAccountsTimeEntryClientControl) }
                    .GetPlugins();
                if (cplugins != null && cplugins.Count > 0)
                    commands.Add(new CheckinAndCostDocumentMenuCommand(documents, cplugins));                
            }


            #endregion

            #region Set The Context

            // The state is computed for the whole selection and shared by every command.
            ExplorerContextState state = ExplorerDocumentAction.Instance.GetContextState(documents);

            foreach (ExplorerMenuCommand command in commands)
            {
                command.ContextMenuCommandState = state;
            }
            
            #endregion

            return commands;
        }
        #endregion

        //--------- Document Shortcuts -----------
        #region Document Shortcuts
        private List<ExplorerMenuCommand> GetDocumentShortcutMenuCommands(List<InfoDocument> documents, DocumentMenuCommandsContext context)
        {
            // The shortcut menu has no print, email, check-in or check-out commands. Copy is
            // always offered, and the edit options command gets true for both of its flags instead
            // of the bulk-export check.
            List<ExplorerMenuCommand> commands = new List<ExplorerMenuCommand>
            {
                new OpenMenuCommand(documents),
                new LocateDocumentMenuCommand(documents),
                new OpenWithMenuCommand(documents),
                new PropertiesMenuItem(documents),
                new ExplorerSeparatorMenuCommand()
            };

            if (!useCustomDMS)
            {
                SharedOnPortalCommand sharedOnPortalCommand = new SharedOnPortalCommand(documents);
                if (sharedOnPortalCommand.MenuCommands.Count > 0)
                {
                    commands.Add(sharedOnPortalCommand);
                    commands.Add(new ExplorerSeparatorMenuCommand());
                }
            }

            commands.Add(new HistoryMenuCommand(documents));
            commands.Add(new ExplorerSeparatorMenuCommand());

            // tools
            commands.Add(new AddToOptionShortCutDocumentMenuCommand(documents));
            commands.Add(new LocateDocumentMenuCommand(documents));
            commands.Add(new ExplorerSeparatorMenuCommand());


            // copy
            commands.Add(new CopyDocumentMenuCommand(documents));
            commands.Add(new EditOptionsMenuCommand(documents, true, true));
            

            #region Set The Context

            // Same context-state step as the normal document menu.
            ExplorerContextState state = ExplorerDocumentAction.Instance.GetContextState(documents);

            foreach (ExplorerMenuCommand command in commands)
            {
                command.ContextMenuCommandState = state;
            }

            #endregion

            return commands;
        }
        #endregion

    }
}
