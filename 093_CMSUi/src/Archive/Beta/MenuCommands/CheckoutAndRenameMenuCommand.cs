/*
 * Checks out the selected documents that have no owner and then starts renaming them, as an
 * explorer context-menu action. The click handler re-reads every document from the server and
 * lists the ones that already have an owner. If more than one free document remains and the
 * warning setting is on, it asks the user to confirm. Checkout runs on an STA worker thread behind
 * a modal progress window. The list left in the shared parameter array is then handed to the
 * rename action, which is called directly on the UI thread with a fresh progress window.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Util;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using System.Text;
using CMS.Config;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CheckoutAndRenameMenuCommand : ExplorerDocumentMenuCommand
    {
        public CheckoutAndRenameMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Rename";
            ImageIndex = CMSImageList.Instance.Modify;
            // Starting state from the role check on the "oe.doc" model; the context-state setter
            // replaces it whenever the explorer sets it.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    // Renaming through checkout needs only UPDATE support and only in the NoOwner
                    // state; all other states disable it.
                    case ExplorerContextState.NoOwner:
                        var parameters = new List<string>(0);
                        Enabled = IsSupported(SecurityAction.UPDATE, parameters);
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
                    // Ownership is read from the server record, not the explorer snapshot, so a
                    // document checked out since the view loaded is caught here.
                    var doc = BusinessAdapter.Instance.Document.GetDocument(d.ID);
                    if (doc == null)
                    {
                        MessageBox.Show("The document '" + d.Name +
                            "' could not be found on the server, please contact technical support for help.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // A document with any owner goes on the reported list, while a free one
                        // keeps its explorer info for the checkout step.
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

                // If nothing is free, for example because every selected document was missing or
                // owned, the handler stops after the messages.
                if (docs.Count == 0)
                {
                    return;
                }

                if (docs.Count > 1)
                {
                    if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.SHOW_MULTI_DOCS_OPEN_WARNING_KEY, true))
                    {
                        if (MessageBox.Show("Are you sure you wish to Check Out and Rename " + docs.Count.ToString() + " Documents?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }


                CMS.Ui.Desktop.DesktopMdiParent.Instance.ClearOptions();

                ProgressWindow pw = new ProgressWindow();
                int uniqueInfoId = UniqueInfoId;

                if (uniqueInfoId != InfoBase.INVALID_ID)
                {
                    // The as cast yields null when the first document's descriptor is not a case
                    // descriptor, so the window then has no case.
                    pw.TimesheetCase = this.documents[0].InfoDescriptor as ICaseInfoDescriptor;
                }
                pw.Text = "Checking Out";

                var pars = new object[] { pw, docs };
                var thread = new Thread(ExplorerDocumentAction.Instance.CheckoutDocuments);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(pars);
                // ShowDialog blocks until the checkout progress window closes; the rename step
                // cannot start while checkout is still showing.
                pw.ShowDialog();

                if (pw.UserCanceled)
                {
                    return;
                }

                // Slot 1 of the array the checkout thread received is read back, so renaming works
                // on whatever list that thread left there.
                var renamedocs = pars[1] as List<IDocumentInfo>;

                // An empty list after checkout means there is nothing to rename, so no rename
                // window is prepared.
                if (renamedocs.Count == 0)
                {
                    return;
                }

                pw = new ProgressWindow();

                if (UniqueInfoId != InfoBase.INVALID_ID)
                {
                    pw.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(uniqueInfoId);
                }

                pw.Text = "Renaming";

                pars = new object[] { pw, renamedocs };
                // Unlike the checkout step, the rename action is called on the UI thread, and the
                // two-element array carries no extension flag.
                ExplorerDocumentAction.Instance.RenameDocuments(pars);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Check Out and Rename the document(s).", DomainManager.Instance.Domain + " - Check out Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
