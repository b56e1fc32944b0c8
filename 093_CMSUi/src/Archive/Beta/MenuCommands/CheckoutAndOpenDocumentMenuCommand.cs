/*
 * Checks out the selected documents that have no owner and then opens them, as a two-phase
 * explorer context-menu action. The click handler re-reads each document from the server and
 * splits the selection into free documents and ones that already have an owner. It reports the
 * owned ones, and asks for confirmation when more than one free document is left and the warning
 * setting is on. Checkout runs on an STA worker thread behind a modal progress window. The object
 * array handed to that thread is read again afterwards, so its list slot feeds the open phase,
 * which runs the same way behind a second window.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Util;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using System.Text;
using CMS.Config;
using CMS.Ui.Desktop;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CheckoutAndOpenDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        public CheckoutAndOpenDocumentMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            // Kept in this class's own field because the click handler reads documents[0] to find
            // the case descriptor for the progress window.
            this.documents = documents;

            Text = "Open";
            ImageIndex = CMSImageList.Instance.Modify;
            // Starting state from the role check on the "oe.doc" model; setting
            // ContextMenuCommandState later overwrites it.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    // Checkout is only offered when the selection is in the NoOwner state, and
                    // then both UPDATE and RETRIEVE must be supported for the selection; every
                    // other state disables the item.
                    case ExplorerContextState.NoOwner:
                        var parameters = new List<string>(0);

                        Enabled = IsSupported(SecurityAction.UPDATE, parameters) && IsSupported(SecurityAction.RETRIEVE, parameters);
                        break;

                    default:
                        Enabled = false;
                        break;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                List<IDocumentInfo> curCheckOut = new List<IDocumentInfo>();

                foreach (var d in DocumentInfos)
                {
                    // Each document is fetched again, so ownership reflects the server now and not
                    // the possibly stale explorer data.
                    var doc = BusinessAdapter.Instance.Document.GetDocument(d.ID);
                    if (doc == null)
                    {
                        // A document missing on the server gets its own message and is dropped
                        // from both lists, so one failure does not stop the others.
                        MessageBox.Show("The document '" + d.Name +
                            "' could not be found on the server, please contact technical support for help.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Any owner at all, including the current user, puts the document on the
                        // reported list instead of the checkout list; the explorer info d is kept
                        // for checkout, while the fetched server record supplies the reported
                        // name.
                        if (doc.Owner == DocumentHelper.NO_OWNER_ID)
                        {
                            docs.Add(d);
                        }
                        else
                        {
                            curCheckOut.Add(doc);
                        }
                    }
                }

                if (curCheckOut.Count > 0)
                {
                    StringBuilder bld = new StringBuilder();
                    bld.Append("The following documents are currently Checked Out by another user:");
                    foreach (var doc in curCheckOut)
                    {
                        bld.Append("\n");
                        bld.Append(doc.Name);
                    }
                    MessageBox.Show(bld.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Example: with three selected, two owned and one free, the two names are listed,
                // one document goes on, and no multi-document prompt appears because the count is
                // 1.
                if (docs.Count == 0)
                {
                    return;
                }

                if (docs.Count > 1)
                {
                    // The confirmation is shown only for more than one document, and true is
                    // passed as the fallback for this setting.
                    if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.SHOW_MULTI_DOCS_OPEN_WARNING_KEY, true))
                    {
                        if (MessageBox.Show("Are you sure you wish to Check Out and Open " + docs.Count.ToString() + " Documents?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                DesktopMdiParent.Instance.ClearOptions();

                ProgressWindow pw = new ProgressWindow();
                int uniqueInfoId = UniqueInfoId;

                // The as cast leaves TimesheetCase null when the first document's descriptor is
                // not a case descriptor.
                if (uniqueInfoId != InfoBase.INVALID_ID)
                {
                    pw.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }
                pw.Text = "Checking Out";

                var pars = new object[] { pw, docs };
                var thread = new Thread(ExplorerDocumentAction.Instance.CheckoutDocuments);
                // The worker is put in a single-threaded apartment so it can use components that
                // require one.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(pars);
                // ShowDialog blocks the UI thread until the progress window closes, so the lines
                // after it run only once the checkout phase's window has gone.
                pw.ShowDialog();

                // A cancel ends the window and returns before anything is opened.
                if (pw.UserCanceled)
                {
                    pw.End();
                    return;
                }
				
                // pars is the same array the checkout thread received, so whatever list that
                // thread leaves in slot 1 is what gets opened.
                var opendocs = pars[1] as List<IDocumentInfo>;

                pw = new ProgressWindow();

                if (UniqueInfoId != InfoBase.INVALID_ID)
                {
                    // The second window gets its case descriptor from the business layer by id
                    // instead of from the first selected document.
                    pw.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(uniqueInfoId);
                }

                pw.Text = "Opening";

                pars = new object[] { pw, opendocs };
                thread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(pars);
                pw.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Check Out and Open the document(s).", DomainManager.Instance.Domain + " - Check Out and Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
