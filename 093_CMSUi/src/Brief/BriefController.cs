/*
 * Opens the bundle wizard as a modal dialog for a booklet and its content, through two entry
 * points. The first counts content items whose document type is unknown and lets the user cancel
 * before the wizard opens. The second skips that check and passes no target descriptor and folder
 * -1. Both show the wait cursor, hand the booklet and content to the wizard before ShowDialog, and
 * log any exception instead of rethrowing it.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Brief.Wizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Brief 
{
    public class BriefController 
    {
        /********************************************************************/
        public static void CreateBooklet(string title, IDDInfoDescriptor infoDes, IBooklet booklet,
            List<IBookletContent> bookletContent, IDDInfoDescriptor createInInfo, int createInFolder)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
            
                // Only items with a positive DocId are checked, and a missing descriptor gives an
                // empty name rather than null; for DocIds 0, 5 and 7 where only 7 resolves to an
                // unknown type, the count is 1.
                int numUnconvertable = bookletContent.Count(bc => bc.DocId > 0 && DocumentHelper.GetDocumentType(DocumentMgmtSessionSingleton.SiteSession.GetDocumentDescriptor(bc.DocId)?.Name ?? string.Empty) == DocumentType.UNKNOWN);

                // Cancel returns without opening the wizard; OK, or a count of zero, goes on to
                // the wizard.
                if (numUnconvertable > 0 && (MessageBox.Show(string.Format("{0} unconvertable files in the bundle. These will be inserted as blank pages.", numUnconvertable) + Environment.NewLine + "Do you wish to proceed?",
                    "Unconvertable File Types", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel))
                {
                    return;
                }

                var bundletWizard = new BundleWizard(title, infoDes, createInInfo, createInFolder);
                // Booklet and content are set after construction but before ShowDialog, so the
                // wizard has them when it is shown.
                bundletWizard.Booklet = booklet;
                bundletWizard.BookletContent = bookletContent;
                bundletWizard.ShowDialog();

            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller gets no sign that the
                // wizard failed.
                CMSLogger.Logger.Error("Failed to launch bundle wizard", e);
            }

        }

        /********************************************************************/
        public static void CreateBooklet(string title, IDDInfoDescriptor infoDes, IBooklet booklet,
            List<IBookletContent> bookletContent, Form parentForm)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var bundletWizard = new BundleWizard(title, infoDes, null, -1);
                bundletWizard.Booklet = booklet;
                bundletWizard.BookletContent = bookletContent;
                bundletWizard.ShowDialog();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to launch bundle wizard", e);
            }
        
        }
    }
}
