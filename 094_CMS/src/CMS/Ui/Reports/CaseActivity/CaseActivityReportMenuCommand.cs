/*
 * Builds a spreadsheet of one chosen case's documents, grouped by category, and opens it. Invoke
 * calls RunCaseActivityReport inside a try block, so any failure is logged and shown in a message
 * box rather than passed on. RunCaseActivityReport shows CaseReportSelectionForm, looks up the
 * case's client and documents, and writes a title and a document count. It then uses
 * FormatDocuments to group the documents by category and writes each group as a bold heading
 * followed by one row per document, sorted by creation date. The workbook is saved to a temporary
 * .xls file and opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Reports;
using CMS.Ui.Reports.Forms;
using CMS.Ui.Util;

using Aspose.Cells;

using CMS.Business.User;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Config;
using System.Windows.Forms;
using System.Reflection;
using CMS.Documents.Legacy.UI;
using CMS.Business.Client;
using CMS.Business.Domain;

namespace CMS.Ui.Reports.CaseActivity
{
    /// <summary>
    /// Summary description for CaseActivityReportMenuCommand.
    /// </summary>
    public class CaseActivityReportMenuCommand : IReportSnapIn
    {
        /// <summary>
        /// Title returns whatever this field holds at the time it is read.
        /// </summary>
        public static string TITLE = "Case Activity";

        #region IReportSnapIn Members

        public string Category
        {
            get { return "Case Reports"; }
        }

        public string Title
        {
            get { return TITLE; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Groups documents into a Hashtable keyed by the category DocumentController returns for
        /// each document's folder; each value is an ArrayList of IDocumentInfo in input order. For
        /// example, if folders 1 and 2 map to one category and folder 3 to another, the result has
        /// two keys holding two documents and one document. An empty list gives an empty table.
        /// </summary>
        private Hashtable FormatDocuments(List<IDocumentInfo> documents)
        {
            Hashtable ret = new Hashtable();
            foreach (IDocumentInfo d in documents)
            {
                string category = DocumentController.GetDocumentCategory(d.FolderID);
                // The as-cast gives null for a category not seen yet, and that creates the
                // category's list.
                ArrayList arr = ret[category] as ArrayList;
                if (arr == null)
                {
                    arr = new ArrayList();
                    ret[category] = arr;
                }
                arr.Add(d);
            }
            return ret;
        }

        public void RunCaseActivityReport()
        {
            CaseReportSelectionForm caseSelector = new CaseReportSelectionForm();
            caseSelector.StartPosition = FormStartPosition.CenterParent;
            if (caseSelector.ShowDialog() == DialogResult.Cancel) { return; }

            Cursor.Current = Cursors.WaitCursor;

            CaseInfo caseInfo = caseSelector.SelectedCase;
            // A null selection ends the run without writing anything.
            if (caseInfo == null) { return; }

            // Wraps the selected case in a descriptor, the form the client and document lookups
            // take.
            ICaseInfoDescriptor caseDes = new CaseInfoDescriptor(string.Empty, caseInfo.ID, caseInfo.ClientId, caseInfo.Name, caseInfo.Reference, false);
            IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);
            List<IDocumentInfo> docs = BusinessAdapter.Instance.Document.GetDocuments(caseDes);

            // Start constructing the report
            AsposeLicenceHelper.SetLicences();
            Workbook workbook = new Workbook();
            workbook.Worksheets.Add();
            Cells cells = workbook.Worksheets[0].Cells;

            Aspose.Cells.Style boldStyle;
            // The bold style is copied from A1 and reused for the title, the total label and every
            // category heading.
            boldStyle = cells["A1"].GetStyle();
            boldStyle.Font.IsBold = true;

            cells["A1"].PutValue("Case Activity for " + clientDes.Name + " - " + caseInfo.Name);
            cells["A1"].SetStyle(boldStyle);

            // Column A is set wide to hold the title and file names; column B holds the count and
            // creation dates.
            cells.SetColumnWidth(0, 100.0);

            cells["A3"].PutValue("Total Documents");
            cells["A3"].SetStyle(boldStyle);

            // The count is written as text, not as a number.
            cells["B3"].PutValue(docs.Count.ToString());

            cells.SetColumnWidth(1, 20.0);


            // Category sections start at row 5, leaving row 4 blank under the total.
            int startIndex = 5;

            Hashtable formattedDocs = FormatDocuments(docs);
            // Hashtable key order is not defined, so the order of category sections can change
            // between runs; only the documents inside a section are sorted.
            foreach (string category in formattedDocs.Keys)
            {
                cells["A" + startIndex.ToString()].PutValue(category);
                cells["A" + startIndex.ToString()].SetStyle(boldStyle);
                // For example, a category with two documents uses rows 5 to 7, and the next
                // category heading goes on row 8.
                startIndex++;

                ArrayList documents = formattedDocs[category] as ArrayList;
                // Sorts this category's documents in place by Created, ascending.
                documents.Sort(new DocumentDateComparer());

                foreach (IDocumentInfo d in documents)
                {
                    // Path.GetFileName drops any directory part, so a stored name of a\b\c.doc is
                    // shown as c.doc.
                    cells["A" + startIndex.ToString()].PutValue(Path.GetFileName(d.Name));
                    cells["B" + startIndex.ToString()].PutValue(d.Created.ToShortDateString());
                    startIndex++;
                }
            }

            // Save and open the document
            string path = FileSystemLayer.GetTempDocumentName(string.Format("Case Activity Report - {0:dd-MM-yy HHmm}", DateTime.Now), ".xls");

            // Any file already at the temp path is removed so Save writes a fresh workbook.
            FileSystemLayer.TryDeleteIfExists(path);

            workbook.Save(path);

            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + path + "'");
            DocumentOpenHelper.OpenDocument(path);

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region IReportSnapIn Members


        public bool IsSupported(IUserInfo userInfo)
        {
            return CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT);
        }

        #endregion

        #region IReportSnapIn Members


        /// <summary>
        /// Always returns true, whether the report ran, was cancelled or failed; failures are
        /// logged and shown to the user with the domain name as the caption.
        /// </summary>
        public bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl)
        {
            try
            {
                this.RunCaseActivityReport();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to run the case Activity report at this time.", DomainManager.Instance.Domain
                    , MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return true;
        }

        #endregion
    }
}
