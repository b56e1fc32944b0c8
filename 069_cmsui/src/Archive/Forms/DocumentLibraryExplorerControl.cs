using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Business;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Archive;
using CMS.Business.Security.Shared;
using CMS.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.Util;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Document.Library;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using static CMS.Ui.Forms.Document.DocumentExplorerTreeList;
using CMS.Ui.MenuCommands;
using DotNetLib.Windows.Forms;

using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Archive.Forms
{
    public class DocumentLibraryExplorerControl : DocumentExplorerTreeListControl
    {
        public DocumentLibraryExplorerControl()
            : base()
        {
            // Sends tree key presses to the library handler, which ends by calling the base
            // HandleKeyDown unless it returned early.
            KeyDownHandler = OnLibraryTreeListKeyDown;
            this.treeView.DocumentMenuFactory = new LibraryDocumentMenuFactory(new DocumentExplorerTreeListMenuDataSource(this.treeView));

            this.gridView.KeyDownHandler = this.OnLibraryGridViewKeyDown;
            this.AllowDrop = false;
        }

        /// <summary>
        /// Each set rebuilds the grid's menu factory, because its data source is built with the
        /// descriptor; the tree factory from the constructor is kept.
        /// </summary>
        public override IDDInfoDescriptor InfoDes
        {
            get
            {
                return base.InfoDes;
            }
            set
            {
                base.InfoDes = value;

                gridView.MenuFactory = new LibraryDocumentMenuFactory(new DocumentExplorerDataGridMenuDataSource(gridView, base.InfoDes));

                IDocumentLibraryInfoDescriptor infoDesc = value as IDocumentLibraryInfoDescriptor;
                if(infoDesc == null)
                    return;

                // Shows the user's friendly name instead of the raw name only for an enabled
                // control with "cms.enable.personal.library" on (default false), a feature
                // library, and a name equal to the user's ID as text. For example, user ID 42 and
                // a library named "42" give the friendly name.
                if (this.Enabled && CMSConfigurationSettings.GetConfigBoolean("cms.enable.personal.library", false) && infoDesc.IsFeature && String.Compare(infoDesc.Name, Convert.ToString(Authentication.Instance.LoggedOnUser.ID)) == 0)
                    this.Text = Authentication.Instance.LoggedOnUser.FriendlyName;
            }
        }

        private void OnLibraryTreeListKeyDown(KeyEventArgs e)
        {
            // If compilation does not pass every selected document, normal key handling is
            // skipped. For example, with 3 selected and 1 open in another program, 2 pass, the
            // call returns false and HandleKeyDown is not reached.
            if (e.Control && e.KeyCode == Keys.I)
            {
                if (!CompileDocuments(this.treeView.SelectedDocuments, true))
                    return;
            }
            else if ((e.Control && (e.KeyCode == Keys.D || e.KeyCode == Keys.Delete)))
            {
                // Deletes one document at a time. The first CMSException is logged and shown, then
                // the method returns: documents already deleted stay deleted, the rest are left,
                // and HandleKeyDown is skipped.
                foreach (IDocumentInfo documentInfo in treeView.SelectedDocuments)
                {
                    try
                    {
                        DocumentLibraryUtil.Instance.Assembly.Delete(documentInfo);
                    }
                    catch (Business.Exceptions.CMSException _ex)
                    {
                        CMSLogger.Logger.Error(_ex.Message);
                        MessageBox.Show(_ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            HandleKeyDown(e);
        }

        /// <summary>
        /// Same rules as the tree handler, but it acts on the grid selection and ends with the
        /// grid's own HandleKeyDown.
        /// </summary>
        private void OnLibraryGridViewKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.I)
            {
                if (!CompileDocuments(this.gridView.SelectedDocuments, true))
                    return;
            }
            else if ((e.Control && (e.KeyCode == Keys.D || e.KeyCode == Keys.Delete)))
            {
                foreach (IDocumentInfo documentInfo in gridView.SelectedDocuments)
                {
                    try
                    {
                        DocumentLibraryUtil.Instance.Assembly.Delete(documentInfo);
                    }
                    catch (Business.Exceptions.CMSException _ex)
                    {
                        CMSLogger.Logger.Error(_ex.Message);

                       MessageBox.Show(_ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }
                }
            }
            gridView.HandleKeyDown(e);
        }

        /// <summary>
        /// Changes the menus of the base document menu factory for library content according to
        /// library ownership and tags.
        /// </summary>
        public class LibraryDocumentMenuFactory : DocumentMenuFactory
        {
            public LibraryDocumentMenuFactory(IDocumentExplorerMenuDataSource dataSource) : base (dataSource)
            {
            }

            /// <summary>
            /// Worked out once per factory instance, so later changes to roles or owners are not
            /// seen until a new factory is created.
            /// </summary>
            private bool? showAllCommands = null;

            public override bool ShowAllCommands
            {
                get
                {
                    if (showAllCommands == null)
                    {
                        // Reads the library's cache entry directly by ID; the user gets full
                        // commands if they hold any owner role, found by name.
                        List<UserRoleInfo> owners = DocumentLibraryUtil.Instance.LibraryCache[dataSource.InfoDes.ID].Owners;
                        showAllCommands = false;
                        foreach (UserRoleInfo r in owners)
                        {
                            if (Authentication.Instance.LoggedOnUser.HasRole(r.Name))
                            {
                                showAllCommands = true;
                                break;
                            }
                        }
                    }

                    // The default of true is never used, because the block above always sets a
                    // value first.
                    return showAllCommands.GetValueOrDefault(true);
                }
            }

            /// <summary>
            /// Command types that only owners see in tagged-library document menus; separators are
            /// also checked against this list.
            /// </summary>
            private Type[] restrictCommands = new Type[]
            {
                typeof(CheckinDocumentMenuCommand),
                typeof(CheckoutAndOpenDocumentMenuCommand),
                typeof(CheckoutAndRenameMenuCommand),
                typeof(CheckoutDocumentMenuCommand),
                typeof(CheckoutOptionsMenuCommand),
                typeof(RecursiveCheckinMenuCommand),
                typeof(RecursiveCheckoutMenuCommand),
                typeof(EditOptionsMenuCommand),
                typeof(LibraryDocumentUsageMenuCommand),
                typeof(PropertiesMenuItem),
                typeof(SharedOnPortalCommand),
                typeof(ImportLinkedDocumentMenuCommand),
                typeof(HistoryMenuCommand),
                typeof(AddToOptionsMenuCommand),
                typeof(CopyDocumentMenuCommand),
                typeof(FolderOptionsMenuCommand),
                typeof(EmailOptionsMenuCommand),
            };

            public override System.Collections.Generic.List<Ui.MenuCommands.CMSMenuCommand> InfoMenuCommands(Business.Util.IInfo info)
            {
                List<CMSMenuCommand> commands = base.InfoMenuCommands(info);

                // Non-document items or untagged libraries keep the base list. Owners get it
                // unchanged; for others every command except Open and Open With stays visible but
                // is disabled, changed in place by Select.
                if (!(info is IDocumentInfo) || !DocumentLibraryUtil.Instance.LibraryCache[dataSource.InfoDes.ID].HasTags)
                {
                    if (ShowAllCommands)
                        return commands;

                    return commands
                        .Select(c =>
                            {
                                if (c.GetType() != typeof(OpenMenuCommand) && c.GetType() != typeof(OpenWithMenuCommand))
                                    c.Enabled = false;
                                return c;
                            }
                        ).ToList();
                }
                else
                {
                    // Wraps each selected document with the library descriptor so the library
                    // commands act on the whole selection.
                    List<InfoDocument> docs = new List<InfoDocument>();
                    foreach (IDocumentInfo di in dataSource.SelectedDocuments)
                        docs.Add(new InfoDocument(dataSource.InfoDes, di));

                    List<CMSMenuCommand> retCommands = new List<CMSMenuCommand>();
                    foreach (ExplorerMenuCommand command in commands)
                    {
                        // Open grows into Open followed by add-to-quick-document, compile, usage
                        // (owners only) and show-dependents, in that order.
                        if (command is OpenMenuCommand)
                        {
                            retCommands.Add(command);
                            retCommands.Add(new LibraryAddToQuickDocumentMenuCommand(docs));
                            retCommands.Add(new LibraryCompileDocumentMenuCommand(docs));
                            if (ShowAllCommands)
                                retCommands.Add(new LibraryDocumentUsageMenuCommand(docs));
                            retCommands.Add(new LibraryShowDependentsDocumentMenuCommand(docs));
                        }
                        else if (command is CheckinDocumentMenuCommand)
                        {
                            if (ShowAllCommands)
                                retCommands.Add(new LibraryCheckinDocumentMenuCommand(docs));
                        }
                        else if (command is DeleteMenuCommand)
                        {
                            if (ShowAllCommands)
                                retCommands.Add(new LibraryDeleteDocumentMenuCommand(docs));
                        }
                        else if (command is EditOptionsMenuCommand)
                        {
                            // Copies the sub-commands first because the collection is cleared and
                            // rebuilt, replacing Delete with the library delete and keeping the
                            // order.
                            List<CMSMenuCommand> subCommands = new List<CMSMenuCommand>();
                            foreach (CMSMenuCommand subCommand in command.MenuCommands)
                            {
                                subCommands.Add(subCommand);                                
                            }
                            command.MenuCommands.Clear();
                            foreach (CMSMenuCommand subCommand in subCommands)
                            {
                                if (subCommand is DeleteMenuCommand)
                                    command.MenuCommands.Add(new LibraryDeleteDocumentMenuCommand(docs));
                                else
                                    command.MenuCommands.Add(subCommand);
                            }
                            retCommands.Add(command);
                        }
                        else if (command is ExplorerSeparatorMenuCommand)
                        {
                            // Skips a separator that would follow another one, so filtered-out
                            // commands never leave two separators in a row.
                            if (retCommands.Count > 0 && retCommands[retCommands.Count - 1] is ExplorerSeparatorMenuCommand)
                                continue;
                            if (!restrictCommands.Contains(command.GetType()) || ShowAllCommands)
                            {
                                retCommands.Add(command);
                            }
                        }
                        else if (!restrictCommands.Contains(command.GetType()) || ShowAllCommands)
                        {
                            retCommands.Add(command);
                        }
                    }

                    // Every remaining command gets the same context state, worked out from the
                    // whole selection.
                    ExplorerContextState state = ExplorerDocumentAction.Instance.GetContextState(docs);
                    foreach (ExplorerMenuCommand command in retCommands)
                        command.ContextMenuCommandState = state;

                    // Removes a trailing separator left when the commands after it were filtered
                    // out.
                    if (retCommands[retCommands.Count - 1] is ExplorerSeparatorMenuCommand)
                        retCommands.RemoveAt(retCommands.Count - 1);

                    return retCommands;
                }
            }
        }

        /// <summary>
        /// Builds a header such as "Document: a.docx, 2 Error(s), 1 Warnings(s)" and a blank line.
        /// Numbered entries follow, each with a blank line after it; an entry with an empty message
        /// drops the " - message" part, e.g. "Error\t1 : [A]". Warnings follow the errors and are
        /// numbered again from 1.
        /// </summary>
        public static string FormatCompilerOutput(IDocumentInfo documentInfo, System.Collections.Generic.List<ICompilerOutput> output)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("Document: {0}", documentInfo.Name);

            System.Collections.Generic.List<ICompilerOutput> errors = CompilerOutput.GetErrors(output);
            System.Collections.Generic.List<ICompilerOutput> warnings = CompilerOutput.GetWarnings(output);

            if (errors.Count > 0)
                sb.AppendFormat(", {0} Error(s)", errors.Count);
            if (warnings.Count > 0)
                sb.AppendFormat(", {0} Warnings(s)", warnings.Count);

            sb.AppendLine();
            sb.AppendLine();

            for (int i = 0; i < errors.Count; i++)
            {
                if (string.IsNullOrEmpty(errors[i].Message))
                {
                    sb.AppendFormat("Error\t{0} : [{1}]", i + 1, errors[i].Source);
                }
                else
                {
                    sb.AppendFormat("Error\t{0} : [{1}] - {2}", i + 1, errors[i].Source, errors[i].Message);
                }
                sb.AppendLine();
                sb.AppendLine();
            }

            for (int i = 0; i < warnings.Count; i++)
            {
                if (string.IsNullOrEmpty(warnings[i].Message))
                {
                    sb.AppendFormat("Error\t{0} : [{1}]", i + 1, warnings[i].Source);
                }
                else
                {
                    sb.AppendFormat("Error\t{0} : [{1}] - {2}", i + 1, warnings[i].Source, warnings[i].Message);
                }
                sb.AppendLine();
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Convenience overload that throws away the list of documents that passed.
        /// </summary>
        public static bool CompileDocuments(List<IDocumentInfo> documents, bool final = false)
        {
            List<IDocumentInfo> validDocuments = new List<IDocumentInfo>();
            return CompileDocuments(documents, ref validDocuments, final);
        }

        /// <summary>
        /// Adds each passing document to validDocuments. It returns true only when that list's
        /// count equals documents.Count; for example, 3 documents with 1 not owned give false.
        /// </summary>
        public static bool CompileDocuments(List<IDocumentInfo> documents, ref List<IDocumentInfo> validDocuments , bool final = false)
        {
            try
            {
                // The wait cursor is reset in the finally block, also when Cancel returns early.
                Cursor.Current = Cursors.WaitCursor;

                foreach (IDocumentInfo documentInfo in documents)
                {
                    // Documents the user doesn't own are skipped without a message but still make
                    // the result false.
                    if (ExplorerDocumentAction.Instance.GetContextState(documentInfo) != ExplorerContextState.Owner)
                        continue;

                    // Documents from cached untagged libraries need no compiling and pass at once;
                    // if the library is not cached, the document goes through the file checks and
                    // compiling.
                    if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID) && !DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID].HasTags)
                    {
                        validDocuments.Add(documentInfo);
                        continue;
                    }

                    // The checks and the compile use the non-versioned workarea copy of the
                    // document.
                    string location = DocPathFormatter.MakeNonVersionedWorkareaLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Name);
                    if (!FileSystemLayer.FileExists(location))
                    {
                        MessageBox.Show(string.Concat("The document '", documentInfo.Name, "' cannot be found."),
                            string.Concat(DomainManager.Instance.Domain, " - Compile Document"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        continue;
                    }

                    if (FileSystemLayer.IsFileOpen(location))
                    {
                        MessageBox.Show(string.Concat("The document '", documentInfo.Name, "' is currently open, please close the document before attempting to Compile."),
                            string.Concat(DomainManager.Instance.Domain, " - Compile Document"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        continue;
                    }

                    List<ICompilerOutput> output = new List<ICompilerOutput>();
                    // On failure the full output is shown, the document does not pass, and the
                    // loop moves to the next document.
                    if (AssembledDocumentFactory.Instance.CompileDocument(documentInfo, ref output, final) == false)
                    {
                        MessageBox.Show(FormatCompilerOutput(documentInfo, output),
                            string.Concat(DomainManager.Instance.Domain, " - Tag Compilation Failure"), MessageBoxButtons.OK , MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // A successful compile with warnings asks OK/Cancel. Cancel stops the
                        // whole batch and returns false, and the remaining documents are never
                        // compiled.
                        if (CompilerOutput.HasWarnings(output))
                        {
                            DialogResult result = MessageBox.Show(FormatCompilerOutput(documentInfo, CompilerOutput.GetWarnings(output)),
                                string.Concat(DomainManager.Instance.Domain, " - Tag Compilation Failure"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (result == DialogResult.Cancel)
                                return false;
                        }
                        validDocuments.Add(documentInfo);
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return validDocuments.Count == documents.Count;
        }
    }
}
