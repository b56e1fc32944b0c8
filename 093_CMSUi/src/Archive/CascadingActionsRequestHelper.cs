using System;
using System.Collections.Generic;
using System.Text;
using CMS.Ui.Archive.Beta;
using CMS.Business.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Config;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Localisation;

namespace CMS.Ui.Archive
{
    /// <summary>
    /// This is a Helper Class to handle all the Ui pop-up requests required for Cascading Document Action requests.
    /// </summary>
    public static class CascadingActionsRequestHelper
    {
        /// <summary>
        /// Asks whether a check out should also apply to sub documents.
        /// Returns null when the user cancels.
        /// </summary>
        public static bool? PerformCascadingCheckout(List<IDocumentInfo> documentsToCheckout, DocumentMenuCommandsContext context)
        {
            // If it isn't from Archive Explorer return false (currently only used by explorer implementation).
            if (context != DocumentMenuCommandsContext.EXPLORER)
                return false;

            // Outside the cascading branch this false is returned unchanged, so callers treat
            // "setting disabled" the same as "user answered No".
            bool? performCascadingCheckout = false;
            // If cascading check out is enabled in the system.conf
            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.checkout.cascading", true) == true)
            {
                // With the setting on and no child documents the user is not asked, so the check
                // out cascades by default.
                performCascadingCheckout = true;
                // If one of the documents has sub documents, usually will be and folder, return the perform Cascading checkout value.
                if (DocumentHelper.DocumentsHaveChildren(documentsToCheckout))
                {
                  
                    // Only reached when at least one selected document has children; Cancel or
                    // closing the box yields null so the caller can abort the whole check out.
                    DialogResult resultOfCascading = MessageBox.Show(Local.Instance.GetText(200196), DomainManager.Instance.Domain,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (resultOfCascading == DialogResult.Yes)
                    {
                        performCascadingCheckout = true;
                    }
                    else if (resultOfCascading == DialogResult.No)
                    {
                        performCascadingCheckout = false;
                    }
                    else
                    {
                        //Cancel
                        performCascadingCheckout = null;
                    }
                }
            }

            // Three-way result: true cascades, false applies to the selected documents only, null
            // means cancelled.
            return performCascadingCheckout;
        }

        /// <summary>
        /// Asks whether a delete should also apply to sub documents, or confirms a plain delete.
        /// Returns null when the user cancels.
        /// </summary>
        public static bool? PerformCascadingDelete(List<IDocumentInfo> documentsToDelete, DocumentMenuCommandsContext context)
        {
            // If it isn't from Archive Explorer return false (currently only used by explorer implementation).
            if (context != DocumentMenuCommandsContext.EXPLORER)
                return false;

            // Unlike check out and check in, the delete setting defaults to off, and every path
            // below ends in a confirmation dialog.
            bool? isDeleteCascading = false;
            //if cascading boolean is enabled
            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.delete.cascading", false))
            {
                //if the documents has children which will usually be in the fact of folders.
                if (DocumentHelper.DocumentsHaveChildren(documentsToDelete))
                {
                    // Delete all sub documents below the this folder?
                    DialogResult resultOfCascading = MessageBox.Show(Local.Instance.GetText(200197), DomainManager.Instance.Domain,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (resultOfCascading == DialogResult.Yes)
                    {
                        isDeleteCascading = true;
                    }
                    else if (resultOfCascading == DialogResult.No)
                    {
                        isDeleteCascading = false;
                    }
                    else
                    {
                        //Cancel
                        isDeleteCascading = null;
                    }
                }
                // No child documents. it's probably a file just do regular confirmation.
                else
                {
                    // The No answer maps to null (abort) rather than false; Yes leaves the value
                    // false, a plain non-cascading delete.
                    DialogResult result = MessageBox.Show(GetDeleteConfirmMessage(documentsToDelete), DomainManager.Instance.Domain +
                          " - Delete Document", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (result == DialogResult.No)
                        isDeleteCascading = null;
                }
            }
            // Cascading Disabled, do regular confirmation.
            else
            {
                // Same plain confirmation as the no-children branch, so a delete is never carried
                // out without a prompt.
                DialogResult result = MessageBox.Show(GetDeleteConfirmMessage(documentsToDelete), DomainManager.Instance.Domain +
                    " - Delete Document", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result == DialogResult.No)
                    isDeleteCascading = null;
            }
            // Null aborts, true deletes sub documents too, false deletes only the selected
            // documents.
            return isDeleteCascading;
        }

        /// <summary>
        /// Request that displays a basic message for either Cascading or normal folder delete
        /// </summary>
        public static bool? PerformCascadingFolderDelete(string folderName, DocumentMenuCommandsContext context, int childItems)
        {
            if (context != DocumentMenuCommandsContext.EXPLORER)
                return false;

            // Read once because both the cascading prompt and the plain confirmation below depend
            // on it.
            bool cascadingEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.document.delete.cascading", false);

            bool? isCascadingDelete = false;
            if (cascadingEnabled)
            {
                // A negative child count gets neither dialog and returns false without asking,
                // because the plain confirmation below only covers a count of exactly zero.
                if (childItems > 0)
                {
                    // Documents in this folder, asking if documents inside the folder should be deleted
                    DialogResult cascadingResult = MessageBox.Show(Local.Instance.GetText(200206), DomainManager.Instance.Domain, 
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (cascadingResult == DialogResult.Yes)
                    {
                        isCascadingDelete = true;
                    }
                    else if (cascadingResult == DialogResult.No)
                    {
                        isCascadingDelete = false;
                    }
                    else
                        isCascadingDelete = null;
                }
            }

            // Plain confirmation when cascading is off or the folder is empty; when the cascading
            // prompt was already shown, it is not shown a second time.
            if (!cascadingEnabled || (cascadingEnabled && childItems == 0))
            {
                if (MessageBox.Show("Are you sure you want to permanently Delete the folder '" + folderName +
                    "' from the Explorer?", DomainManager.Instance.Domain + " - Delete Folder", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    // Null means the user declined, so the caller must not delete the folder.
                    return null;
                }
            }
            return isCascadingDelete;
        }

        /// <summary>
        /// Asks whether a check in should also apply to sub documents.
        /// Returns null when the user cancels.
        /// </summary>
        public static bool? PerformCascadingCheckin(List<IDocumentInfo> documentsToCheckin, DocumentMenuCommandsContext context)
        {
            // If it isn't from Archive Explorer return false (currently only used by explorer implementation).
            if (context != DocumentMenuCommandsContext.EXPLORER)
                return false;

            // Mirrors the check out logic, and this setting also defaults to on.
            bool? performCascadingCheckin = false;
            // If cascading Check in is enabled in the system.conf
            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.checkin.cascading", true) == true)
            {
                // With no child documents, cascading is assumed without asking.
                performCascadingCheckin = true;
                // Some document has children (i.e. Folder)
                if (DocumentHelper.DocumentsHaveChildren(documentsToCheckin))
                {
                    DialogResult resultOfCascading = MessageBox.Show(Local.Instance.GetText(200205), DomainManager.Instance.Domain,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (resultOfCascading == DialogResult.Yes)
                    {
                        performCascadingCheckin = true;
                    }
                    else if (resultOfCascading == DialogResult.No)
                    {
                        performCascadingCheckin = false;
                    }
                    else
                    {
                        //Cancel
                        performCascadingCheckin = null;
                    }
                }
            }
            // True cascades, false checks in the selection only, null means the user cancelled.
            return performCascadingCheckin;
        }


        /// <summary>
        /// Return Delete confirmation message for a list of documents, whether there is a single document selected or
        /// there are multiple selections.
        /// </summary>
        private static string GetDeleteConfirmMessage(List<IDocumentInfo> documents)
        {
            // Pluralises "document" only when more than one item is selected; an empty list reads
            // as singular.
            StringBuilder sb = new StringBuilder();
            sb.Append("This will completely remove the document");
            if (documents.Count > 1)
                sb.Append("s");
            sb.Append(" from the Explorer. Are you sure you want to continue?");
            return sb.ToString();
        }

    }
}
