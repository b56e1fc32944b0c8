/*
 * Adds the documents selected in the explorer to a booklet, the domain's compound document, stored
 * under the info ID that the selection shares. The constructor decides visibility from
 * configuration and the first document's model. The state setter enables the command only for a
 * valid state and a single shared info ID. OnClick filters the selection, resolving shortcuts to
 * their targets, and warns if a booklet editor for that info is open. It then hands the documents
 * either to the fast-save name picker or to the full add-to-booklet form, offering to create a
 * booklet first when none exists.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Menu command for adding the explorer selection to a booklet; its label comes from the
    /// domain's compound-document name.
    /// </summary>
    public class BriefMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Used as the booklet name inside OnClick's message texts.
        /// </summary>
        private string title = null;

        public BriefMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = DomainManager.Instance.CompoundDocument;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Brief;
            // The command is shown only when "cms.booklet.enabled" is true (missing counts as
            // true), at least one document is given, the first one's descriptor has a model ID,
            // and that cached model has a non-empty BookletTitle. A null descriptor or an unknown
            // model makes the whole condition false, so the item is hidden.
            this.Visible = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.enabled", true) && documents != null && documents.Count > 0 && !String.IsNullOrEmpty(documents[0].InfoDescriptor?.ModelId) && !String.IsNullOrEmpty(DDMdlCache.Instance.GetModelById(documents[0].InfoDescriptor?.ModelId)?.BookletTitle);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // An invalid unique info ID disables the command whatever state is passed in,
                // because booklets are fetched per info ID in OnClick.
                if (this.UniqueInfoId == InfoBase.INVALID_ID)
                {
                    this.Enabled = false;
                    return;
                }

                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                    default:
                        // In every non-invalid state, enabling depends on RETRIEVE rights on the
                        // document library model.
                        var modelTypes = new List<string>(0)
                        {
                            DocumentLibraryUtil.Instance.ModelId
                        };
                        this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, modelTypes);
                        break;
                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // The finally block restores the default cursor on every exit path, including the
                // early returns.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (this.UniqueInfoId == InfoBase.INVALID_ID)
                {
                    // different cases on the clipboard
                    MessageBox.Show(String.Format("It is not possible to add document from different {0} to a {1} at the same time.", DomainManager.Instance.CasePlural, title), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Collects the documents that pass the checks; shortcuts are replaced by the
                    // document they point to.
                    var documents = new List<IDocumentInfo>();
                    foreach (IDocumentInfo document in this.DocumentInfos)
                    {
                        // GetExtension includes the dot, so a name needs at least four extension
                        // characters counting the dot: "a.pdf" gives ".pdf" (4) and is accepted,
                        // "notes" gives "" and "a.js" gives ".js" (3), and both are rejected with
                        // this message.
                        if (Path.GetExtension(document.Name).Length < 4)
                            MessageBox.Show("The document '" + document.Name + "' has no extension and therefore cannot be added to the " + title + ". The extension of a document tells the " + title + " editor the program needed to read the contents of that document. Try renaming the document to give it a correct extension, e.g. .doc for Microsoft Word documents or .pdf for Scanned documents.", DomainManager.Instance.Domain + " - Document Explorer - Add to " + title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                        {
                            //add document validation for all document booklets.
                            BookletDocumentValidator documentValidator = new BookletDocumentValidator();
                            string message = string.Empty;

                            // The validator fills message with the reason; a rejected document is
                            // reported and skipped, and the loop goes on with the rest.
                            if (!documentValidator.Validate(document, ref message))
                            {
                                MessageBox.Show(message, DomainManager.Instance.Domain + " - Document Explorer - Add to " + title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                continue;
                            }
                            if (document is IDocumentShortcutInfo)
                            {
                                // A shortcut whose target can't be loaded is dropped without a
                                // message.
                                IDocumentInfo info = DocumentMgmtSessionSingleton.MasterSession.GetDocument(((IDocumentShortcutInfo)document).TargetDocumentId, null);
                                if (info != null)
                                {
                                    documents.Add(info);
                                }
                            }
                            else
                                documents.Add(document);
                        }
                    }
                    // Nothing is added if every document was rejected.
                    if (documents.Count == 0)
                        return;

                    // The open-editor check uses the first original selection item's descriptor,
                    // not the filtered list; Cancel aborts before any booklet is touched.
                    if (Ui.Forms.Doc.Booklet.BookletEditor.UnsavedChangesFor(this.documents[0].InfoDescriptor.ID))
                    {
                        DialogResult result = MessageBox.Show(null, "A " + DomainManager.Instance.CompoundDocument + " Editor for " + this.documents[0].InfoDescriptor.Name + " is currently open.  If you continue all unsaved changes may be lost. Continue?"
                              , DomainManager.Instance.Domain, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                            return;
                    }

                    // "cms.booklet.fastsave.enabled" chooses between the two add paths and
                    // defaults to true.
                    bool fastSaveEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.fastsave.enabled", true);
                    // Existing booklets for the shared info ID; both paths start from this list.
                    var briefs = BookletMgmtSessionSingleton.Instance.GetBooklets(this.UniqueInfoId);
                    //place last uploaded document first into booklet list
                    documents = documents.OrderByDescending(d => d.Created).ThenByDescending(d => d.ParentDocumentId).ToList();

                    // The documents count guard protects the [0] index; with no descriptor
                    // the full form is used with a null InfoDes.
                    if (fastSaveEnabled && this.documents.Count > 0)
                    {

                        // The name-selection form receives the booklet list and writes the user's
                        // choice back into Briefs, which is then passed to the fast save.
                        BriefNameSelectionForm form1 = new BriefNameSelectionForm(this.documents[0].InfoDescriptor);
                        form1.Briefs = briefs;
                        form1.BriefTitle = DomainManager.Instance.CompoundDocument;
                        if (form1.ShowDialog() == DialogResult.Cancel)
                            return;

                        BriefFastSaveDocuments.Instance.AddDocumentsToBrief(form1.Briefs, documents, this.documents[0].InfoDescriptor);
                    }
                    else
                    {
                        // The full form receives the sorted documents, and later the booklet list.
                        AddToBookletForm form = new AddToBookletForm();
                        form.Documents = documents;
                        form.InfoDes = this.documents.Count > 0 ? this.documents[0].InfoDescriptor : null;
                        try
                        {
                            // With no existing booklet, the user may create one through
                            // NewBookletDialog; answering No or cancelling the dialog ends the
                            // click, and success reloads the list for the same info ID.
                            if (briefs == null || briefs.Count == 0)
                            {
                                DialogResult result = MessageBox.Show("No " + DomainManager.Instance.CompoundDocument + "s currently exist. Would you like to create one?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.No)
                                    return;

                                NewBookletDialog newBookLet = new NewBookletDialog();
                                newBookLet.InfoDes = form.InfoDes;
                                DialogResult newBookLetCreated = newBookLet.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                                if (newBookLetCreated == DialogResult.Cancel)
                                {
                                    return;
                                }
                                briefs = BookletMgmtSessionSingleton.Instance.GetBooklets(form.InfoDes.ID);
                            }
                        }
                        catch (Exception bookletEx)
                        {
                            // A failure while creating the booklet is only logged; the form still
                            // opens with whatever list briefs holds.
                            if (CMSLogger.Logger.IsErrorEnabled)
                                CMSLogger.Logger.Error("Failed to create new booklet: " + bookletEx);
                        }
                        form.Booklets = briefs;
                        form.StartPosition = FormStartPosition.CenterParent;
                        DialogResult formResult = form.ShowDialog();
                        if (formResult == DialogResult.Cancel)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported in one generic message box, with the
                // cursor reset first so it isn't shown with a wait cursor.
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Failed to add Document(s) to the " + DomainManager.Instance.CompoundDocument + ".", DomainManager.Instance.Domain + " - Add Documents to " + DomainManager.Instance.CompoundDocument, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
