/*
 * Checks out the selected explorer documents. Each document is first reloaded from the server to
 * read its current owner; documents owned by someone are listed to the user, and only unowned ones
 * go on. A cascading-checkout prompt returns yes, no or cancel. The chosen checkout then runs on a
 * new STA thread while a modal progress window, passed to the worker as its callback, blocks the
 * click handler.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Security.Shared;
using CMS.Business.Domain;
using System.Linq;
using CMS.Business.Util;
using CMS.Business.Security;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Menu command that checks out unowned documents, optionally cascading to related ones.
    /// </summary>
    public class CheckoutDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Passed to the cascading-checkout prompt so it knows where the command was raised.
        /// </summary>
        private DocumentMenuCommandsContext _context = DocumentMenuCommandsContext.EXPLORER;
        public CheckoutDocumentMenuCommand(List<InfoDocument> documents, DocumentMenuCommandsContext context)
            : base(documents)
        {
            this.Text = "Check Out (Ctrl+O)";
            _context = context;
            this.ImageIndex = CMSImageList.Instance.Modify;
            // Initial enablement needs UPDATE permission on the "oe.doc" model for the logged-on
            // user; the state setter later overwrites it.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName
                                                                                              , new string[] { "UPDATE" }
                                                                                              , Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Only the NoOwner state can enable the command, and then only with UPDATE rights;
                // every other state disables it.
                switch (value)
                {
                    case ExplorerContextState.NoOwner:
                        var modelTypes = new List<string>(0);
                        this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.UPDATE, modelTypes);
                        break;
                    default:
                        this.Enabled = false;
                        return;
                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // The original explorer infos are queued for checkout, while the refreshed server
                // copies go into the already-checked-out list, whose names are shown.
                List<IDocumentInfo> infoToCheckout = new List<IDocumentInfo>();
                List<IDocumentInfo> docsAlreadyCheckout = new List<IDocumentInfo>();

                // Each item costs a server round trip, because the cached info may hold an old
                // owner.
                foreach (IDocumentInfo info in this.DocumentInfos)
                {
                    // info doesn't have the latest checkout state so update it
                    var document = BusinessAdapter.Instance.Document.GetDocument(info.ID, null);
                    // if the document isn't found on the server ignore it
                    if (document == null)
                    {
                        // A document missing on the server is reported and skipped, and the other
                        // documents are still processed.
                        System.Windows.Forms.MessageBox.Show("The document '" + info.Name + "' could not be found on the server, please contact technical support for help.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        continue;
                    }


                    // document is not owned check it out
                    if (document.Owner == Business.Doc.DocumentHelper.NO_OWNER_ID)
                        infoToCheckout.Add(info);

                    else
                    {
                        // Any owner other than NO_OWNER_ID, including the current user, lands
                        // here.
                        docsAlreadyCheckout.Add(document);
                    }
                }
                // One message lists every owned document, one name per line, before the remaining
                // ones are checked out.
                if (docsAlreadyCheckout.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("The following documents are currently Checked Out by another user:");
                    foreach (var doc in docsAlreadyCheckout)
                    {
                        sb.Append("\n");
                        sb.Append(doc.Name);
                    }

                    System.Windows.Forms.MessageBox.Show(sb.ToString(), DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                // Stops here if nothing is left to check out, for example when all selected
                // documents are owned.
                if (infoToCheckout.Count == 0)
                    return;

                DesktopMdiParent.Instance.ClearOptions();
                
                // The nullable result has three outcomes: null means the user cancelled, true
                // picks the cascading checkout, and false picks the plain checkout.
                var result = CascadingActionsRequestHelper.PerformCascadingCheckout(infoToCheckout, _context);
               
                if (!result.HasValue)
                {
                    return;
                }
                
                var window = new ProgressWindow();
                // The case descriptor is attached to the progress window only when the selection
                // shares one info ID.
                if (this.UniqueInfoId != InfoBase.INVALID_ID)
                {
                    window.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }
                window.Text = "Checking Out";

                // The worker receives the window and the document list as a two-element array;
                // CascadingCheckoutDocuments expects exactly this shape.
                var args = new object[] { window, infoToCheckout };
                if (result.Value)
                {
                    Thread thread = new Thread(new ParameterizedThreadStart(this.CascadingCheckoutDocuments));
                    // Both workers run in a single-threaded apartment, as UI components require.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start(args);
                }
                else
                {
                    Thread thread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.CheckoutDocuments));
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start(args);
                }
                // Modal, so OnClick does not return while the progress window is open.
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Failed to Check Out the document(s).", DomainManager.Instance.Domain + " - Check out Document", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        // the object array contains a set of documents
        private void CascadingCheckoutDocuments(object threadState)
        {
            // Thread entry for the cascading checkout: unpacks the window and the documents and
            // calls the cascading checkout action.
            object[] args = threadState as object[];
            // With a malformed argument array, the progress callback is still ended when the first
            // element is one, so the modal window is told to finish instead of being left waiting.
            if (args == null || args.Length != 2)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to CheckoutDocuments");
                if (args != null && args.Length > 0 && args[0] is IProgressCallback)
                    (args[0] as IProgressCallback).End();
                return;
            }

            IProgressCallback callback = args[0] as IProgressCallback;
            List<IDocumentInfo> documents = args[1] as List<IDocumentInfo>;
            ExplorerDocumentAction.Instance.CascadingCheckoutDocuments(callback, documents);
        }

        
    }
}
