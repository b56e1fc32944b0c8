/*
 * Shows Perfect Portal cases in an upper grid, imports the checked ones as matters, and lists
 * already-imported matters in a lower grid. LoadPerfectPortalCases fetches cases newer than the
 * "Since" date, marks each row as importable only when the shared PE model validation and the
 * contact-type mapping for its case type both pass, and pre-selects those rows.
 * CreateMattersButton_Click sends the selected cases to the management session, removes the rows
 * that produced a matter, and can open an Excel summary. SelectionChanged keeps unmapped rows
 * unselected. The validation and contact-mapping dictionaries are refreshed on every load and read
 * while rows are built.
 */
using CMS.PerfectPortal.Jalravel.Interface;
using CMS.PerfectPortal.Jalravel.Interface.Models;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Domain;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Aspose.Cells;
using System.IO;
using System.Drawing;

namespace IxmeVex.PerfectPortal.Jalravel.Client.Views
{
    /// <summary>
    /// Hosts both grids in a vertical split container: the cases grid with its date and action bar
    /// on top, the imported-matters grid below.
    /// </summary>
    public class PerfectPortalCasesControl : UserControl
    {
        /// <summary>
        /// Row Definition for Gridview
        /// </summary>
        public class PerfectPortalCaseGridRow
        {
            public int CaseID { get; set; }
            public string PECaseType { get; set; }
            /// <summary>
            /// True only when the shared validation passed and every contact type of the case type
            /// is mapped; rows where it is false are shown in red and cannot stay selected.
            /// </summary>
            public bool FullyMapped { get; set; }
            public string CaseType { get; set; }
            public string CaseStatus { get; set; }
            public string Applicants { get; set; }
            public string LeadSource { get; set; }
            public string Referrer { get; set; }
            public string Solicitor { get; set; }
            /// <summary>
            /// Kept as a string so DeleteSuccessfulRows can find the row with LocateByValue using
            /// the matter detail's case Guid converted to text.
            /// </summary>
            public string Guid { get; set; }
            /// <summary>
            /// The source case object, hidden in the grid and read back by
            /// CreateMattersButton_Click for each selected row.
            /// </summary>
            public PerfectPortalCase Case { get; set; }
            /// <summary>
            /// Text shown when hovering the mapping column; set to "Fully Mapped" when no problem
            /// text was collected.
            /// </summary>
            public string FullyMappedToolTip { get; set; }
        }

        /// <summary>
        /// Replaced on each load by GetPerfectPortalCases and read by LoadPerfectPortalCases to
        /// build the rows.
        /// </summary>
        private List<PerfectPortalCase> cases;
        /// <summary>
        /// Public and set by the owner; ImportedCasesGridView_DoubleClick calls OpenMatter on it,
        /// so it must be assigned before a row is double-clicked.
        /// </summary>
        public PerfectPortalCasesViewer view;
        /// <summary>
        /// Validation text keyed by entity name or PE case type; an empty or missing value counts
        /// as valid.
        /// </summary>
        public Dictionary<string, string> validation;
        /// <summary>
        /// Per case type Guid, whether all its contact types are mapped; a Guid missing from the
        /// map counts as not mapped.
        /// </summary>
        Dictionary<Guid, bool> contactMappingsForCaseTypeSetup = new Dictionary<Guid, bool>();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl casesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView casesGridView;
        private DevExpress.Utils.Layout.StackPanel actionStackPanel;
        private DevExpress.XtraEditors.SimpleButton createMattersButton;
        private DevExpress.XtraEditors.SimpleButton casesRefreshButton;
        private System.Windows.Forms.Label sinceLabel;
        private DevExpress.XtraEditors.DateEdit sinceDatePicker;
        private DevExpress.XtraGrid.GridControl importedCasesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView importedCasesGridView;
        private DevExpress.Utils.Layout.StackPanel importedStackPanel;
        private System.Windows.Forms.Label importedLabel;
        private DevExpress.XtraEditors.DateEdit importedDatePicker;
        private DevExpress.XtraEditors.SimpleButton importedCasesButton;
        private DevExpress.XtraEditors.SplitContainerControl ppSplitContainerControl;
        private DevExpress.Utils.ToolTipController toolTipController1;


        /// <summary>
        /// void - PerfectPortalCasesControl
        /// </summary>
        public PerfectPortalCasesControl()
        {
            // Must run first because it creates the date pickers and grids used by the next lines.
            InitializeComponent();
                 
            // Sets the since date to today minus the configured number of days, e.g. a setting of
            // 30 gives a date 30 days back.
            this.sinceDatePicker.DateTime = DateTime.Now.AddDays(
                PerfectPortalMgmtSession.GetDaysSince() * -1);

            // Starts the imported-matters filter at the same date as the cases filter.
            this.importedDatePicker.DateTime = this.sinceDatePicker.DateTime;
            
            // Runs after the since date is set because the case query reads that picker.
            this.LoadPerfectPortalCases();
            this.LoadPerfectPortalImportedCases();

            // Leaves the imported grid empty until the user clicks View Imported Cases.
            this.importedCasesGridControl.DataSource = new BindingList<MatterDetail>();
        }

        /// <summary>
        /// void - LoadPerfectPortalCases
        /// </summary>
        public virtual void LoadPerfectPortalCases()
        {
            // Stops the load when the connection check fails, leaving the previous grid contents
            // and mappings untouched.
            var connectionResponse = PerfectPortalMgmtSession.CheckConnection();
            if (!connectionResponse.Success)
            {
                MessageBox.Show(connectionResponse.ErrorMessage, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Refreshed before rows are built because CheckCaseTypeFullyMapped reads this map for
            // each case.
            contactMappingsForCaseTypeSetup = this.PerfectPortalMgmtSession.ContactMappingsForSetupCaseTypes();
            
            // Refreshed before the entity and client entries are read below.
            validation = PerfectPortalMgmtSession.ValidatePEModels();
            GetPerfectPortalCases();
            var caseTypeMappings = PerfectPortalMgmtSession.GetCaseTypeMappings(true);

            // The indexer needs ENTITY and CLIENT keys in the validation result; a missing key
            // throws instead of being treated as valid.
            var entityValid = validation[KnownDataDrivenEntities.ENTITY];
            var clientValid = validation[KnownDataDrivenEntities.CLIENT];

            BindingList<PerfectPortalCaseGridRow> gridRows = new BindingList<PerfectPortalCaseGridRow>();

            // Reset for each case so one failing case does not mark later cases as unmapped.
            bool casesMapped = true;
            foreach (var c in cases)
            {
                casesMapped = true;
                // Unmapped case types come back as the text "Case type not mapped", which is then
                // used as the validation key.
                string caseType = GetPECaseType(caseTypeMappings, c.CaseTypeGuid);

                // Case types without a validation entry are treated as valid.
                string caseTypeValid = validation.ContainsKey(caseType) ? validation[caseType] : string.Empty;
                string fullyMappedtooltip = string.Empty;

                // If PE is mapped we are only working with case types
                if (!(string.IsNullOrEmpty(entityValid) && string.IsNullOrEmpty(clientValid) && string.IsNullOrEmpty(caseTypeValid)))
                {
                    casesMapped = false;
                    // Joins the three messages and trims the spaces; with only a client message
                    // "X", the text " X " becomes "X".
                    fullyMappedtooltip = (entityValid + " " + clientValid + " " + caseTypeValid).Trim();
                }

                // Checked for every case so the tooltip reports contact-mapping gaps even when
                // validation also failed.
                bool fullyMapped = CheckCaseTypeFullyMapped(c.CaseTypeGuid);
                if (!fullyMapped)
                {
                    // Appended after any validation text; when validation passed the tooltip
                    // begins with this line break.
                    fullyMappedtooltip += "\n  Perfect Portal Contact Types Not Fully Mapped";
                }

                // FullyMapped is true only if both checks pass: validation failure forces false
                // whatever the contact mapping says.
                gridRows.Add(new PerfectPortalCaseGridRow()
                {
                    CaseID = c.CaseID,
                    PECaseType = caseType,
                    FullyMapped = (casesMapped) ? fullyMapped : false,
                    CaseType = c.CaseType,
                    CaseStatus = c.CaseStatus,
                    Applicants = FormatApplicatnts(c.CaseContacts),
                    LeadSource = c.CaseDetails.LeadSource,
                    Referrer = FormatName(c.Referrer),
                    Solicitor = FormatName(c.Solicitor),
                    Guid = c.Guid.ToString(),
                    Case = c,
                    FullyMappedToolTip = (!string.IsNullOrEmpty(fullyMappedtooltip)) ? fullyMappedtooltip : "Fully Mapped"
                });
            }

            // Binding generates one column per row property, so the column lookups below depend on
            // the property names.
            casesGridControl.DataSource = gridRows;
            // Lets toolTipController1_GetActiveObjectInfo supply per-cell mapping tooltips for
            // this grid.
            casesGridControl.ToolTipController = toolTipController1;
            // Disable Manual Selection of Rows
            this.casesGridView.Columns["FullyMapped"].OptionsColumn.ReadOnly = true;
            // Columns bound to Guid, Case and FullyMappedToolTip stay in the data source for code
            // use but are hidden from the user.
            this.casesGridView.Columns["FullyMapped"].Caption = "PE Mapping Validated";
            this.casesGridView.Columns["Guid"].Visible = false;
            this.casesGridView.Columns["Guid"].OptionsColumn.ShowInCustomizationForm = false;
            this.casesGridView.Columns["Case"].Visible = false;
            this.casesGridView.Columns["Case"].OptionsColumn.ShowInCustomizationForm = false;
            this.casesGridView.Columns["FullyMappedToolTip"].Visible = false;

            bool casesNotFullyMapped = false;
            // Pre-selects every fully mapped row after binding, so by default all importable cases
            // are checked.
            for (int r = 0; r < casesGridView.DataRowCount; r++)
            {
                // Enable Row Selection if Case Mapping matches PE Mapping
                if ((bool)casesGridView.GetRowCellValue(r, "FullyMapped"))
                {
                    // Need to select the row after you disable it
                    casesGridView.SelectRow(r);
                }
                else
                {
                    // Any single unmapped row is enough to show the warning once after the loop.
                    casesNotFullyMapped = true;
                }
            }

            // Shown after the grid is filled, so the red rows are already visible behind the
            // message.
            if (casesNotFullyMapped)
            {
                string newLine = Environment.NewLine; 
                MessageBox.Show("There are Case Types that have not had all their Perfect Portal 'Contact Types' mapped." + newLine + newLine + 
                    "You will not be able to import these Case Types until the Contact Mapping is completed", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// void - LoadPerfectPortalImportedCases
        /// </summary>
        private void LoadPerfectPortalImportedCases()
        {
            
            // Binding an empty list makes the grid generate MatterDetail columns, which must exist
            // before they can be hidden below.
            importedCasesGridControl.DataSource = new BindingList<MatterDetail>();

            // Setup Columns
            this.importedCasesGridView.Columns["MatterId"].Visible = false;
            // The hidden Id and Guid columns stay available for code such as the double-click
            // handler.
            this.importedCasesGridView.Columns["PerfectPortalCaseGuid"].Visible = false;
        }

        /// <summary>
        /// void - GetPerfectPortalCases
        /// </summary>
        private void GetPerfectPortalCases()
        {
            try
            {
                // The finally block puts the cursor back even when GetCases throws.
                Cursor.Current = Cursors.WaitCursor;

                // Loads cases changed or created on or after the since-picker date into the shared
                // cases field.
                this.cases = PerfectPortalMgmtSession.GetCases(this.sinceDatePicker.DateTime);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the CategoryInstance of the first setting whose SettingGuid matches the case
        /// type, or a fixed "not mapped" text.
        /// </summary>
        private string GetPECaseType(List<PerfectPortalSetting> ppCaseTypes, Guid ppCaseTypeGuid)
        {
            string peRemoteTable = ppCaseTypes
                .Where(e => e.SettingGuid == ppCaseTypeGuid)
                .Select(e => e.CategoryInstance)
                .FirstOrDefault();

            // No matching setting yields null from FirstOrDefault, so a readable label is shown
            // instead.
            if (peRemoteTable == null) { return "Case type not mapped"; }

            return peRemoteTable;
        }

        /// <summary>
        /// Check to see if the Case Type is fully mapped correctly between Perfect Portal
        /// and the CaseType.
        /// This checks that every case Contact Type is mapped between Perfect Portal and
        /// IxmeVex.
        /// </summary>
        /// <param name="caseTypeGuid"></param>
        /// <returns></returns>
        private bool CheckCaseTypeFullyMapped(Guid caseTypeGuid)
        {
            // A case type not present in the mapping result counts as not fully mapped.
            if (!contactMappingsForCaseTypeSetup.ContainsKey(caseTypeGuid))
            {
                return false;
            }

            return contactMappingsForCaseTypeSetup[caseTypeGuid];
        }

        /// <summary>
        /// void - CasesRefreshButton_Click
        /// </summary>
        private void CasesRefreshButton_Click(object sender, EventArgs e)
        {
            // Reloads using the current since date and rebuilds both mapping maps.
            this.LoadPerfectPortalCases();
        }

        /// <summary>
        /// void - CreateMattersButton_Click
        /// </summary>
        private void CreateMattersButton_Click(object sender, EventArgs e)
        {
            var items = new List<PerfectPortalCase>();
            // Selected row handles can include negative group-row handles, which the loop skips.
            var selectedRows = this.casesGridView.GetSelectedRows();
            
            foreach (var s in selectedRows)
            {
                if (s >= 0)
                {
                    // Reads back the hidden Case object for each selected data row.
                    items.Add(this.casesGridView.GetRowCellValue(s, "Case") 
                        as PerfectPortalCase);
                }
            }

            // Nothing is sent when no data row is selected.
            if (items.Count > 0)
            {
                MatterDetails matterDetails;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Creates matters for all selected cases in one call; the cursor is restored
                    // even if it throws.
                    matterDetails = PerfectPortalMgmtSession.CreateMatters(items);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                if (matterDetails.Success)
                {
                    // On full success every selected case produced a matter, so all selected rows
                    // are removed.
                    this.casesGridView.DeleteSelectedRows();
                    // The count uses the number of selected cases, e.g. 1 gives "1 Perfect Portal
                    // matter created".
                    if (MessageBox.Show(string.Format(
                        "{0} Perfect Portal matter{1} created successfully.{2}{2}Click OK to view Excel list of matters created.",
                        items.Count, items.Count > 1 ? "s" : "", Environment.NewLine), DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        ExportToExcel(matterDetails);
                    }
                }
                else
                {
                    // On partial failure only rows that received a MatterReference are removed,
                    // leaving failed cases to retry.
                    DeleteSuccessfulRows(matterDetails);

                    // Display error
                    var newLine = Environment.NewLine;
                    // A fatal error skips the summary so the message contains only the session
                    // messages.
                    var message = string.Empty;
                    // Example: 3 details with one lacking a MatterReference gives "There were
                    // errors ... 1 out of 3 matters had an issue."; the wording follows the total
                    // count, not the failure count.
                    if (!matterDetails.FatalError)
                    {
                        message = $"There {(matterDetails.Details.Count == 1 ? "was an" : "were")} error{(matterDetails.Details.Count == 1 ? "" : "s")} creating matters from Perfect Portal.{newLine}" +
                            $"{matterDetails.Details.Where(mm => string.IsNullOrEmpty(mm.MatterReference)).Count()} out of " +
                            $"{matterDetails.Details.Count} matter{(matterDetails.Details.Count == 1 ? "" : "s")} had an issue.{newLine}{newLine}" +
                            $"Click 'OK' to view the error{(matterDetails.Details.Count == 1 ? "" : "s")}.";
                    }
                    // Each session message is added on its own line with a dash prefix.
                    matterDetails.Messages.ForEach(m => message = message + newLine + "  - " + m);
                    // A fatal error adds a final line saying no matter can be imported until it is
                    // corrected.
                    if (matterDetails.FatalError)
                    {
                        message = message + newLine + newLine + $"No matters can be imported until this issue has been corrected";
                    }

                    // The same text shown to the user is logged as an error.
                    CMSLogger.Logger.Error(message);
                    if (MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        // The Excel list is only produced for non-fatal failures, where per-matter
                        // details exist.
                        if (!matterDetails.FatalError)
                        {
                            ExportToExcel(matterDetails);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the grid rows whose case produced a matter, matching rows by the case Guid
        /// text.
        /// </summary>
        private void DeleteSuccessfulRows(MatterDetails matterDetails)
        {
            // Every row whose Guid matches an entry in matterDetails.Details that has a
            // MatterReference is removed from the grid.
            var selectedRows = this.casesGridView.GetSelectedRows();

            // Suspends grid repainting while rows are deleted; EndUpdate below repaints once.
            this.casesGridView.BeginUpdate();

            foreach (var item in matterDetails.Details)
            {
                // Delete row from grid related to matter creation
                int handle = this.casesGridView.LocateByValue("Guid", item.PerfectPortalCaseGuid.ToString());
                // int.MinValue means no row has that Guid; rows without a MatterReference stay for
                // another attempt.
                if (handle != int.MinValue && !string.IsNullOrEmpty(item.MatterReference))
                {
                    this.casesGridView.DeleteRow(handle);
                }
            }

            this.casesGridView.EndUpdate();
        }

        /// <summary>
        /// void - ImportedCasesButton_Click
        /// </summary>
        private void ImportedCasesButton_Click(object sender, EventArgs e)
        {
            // Fetches matters imported on or after the lower date picker and replaces the grid's
            // data with them.
            var matterDetails = PerfectPortalMgmtSession.GetImportedMatters(importedDatePicker.DateTime);
            BindingList<MatterDetail> details = new BindingList<MatterDetail>();

            foreach(var matterDetail in matterDetails)
            {
                details.Add(matterDetail);
            }

            importedCasesGridControl.DataSource = details;
        }

        /// <summary>
        /// void - CasesGridView_SelectionChanged
        /// </summary>
        private void CasesGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Create Matters is enabled only while at least one row is selected.
            this.createMattersButton.Enabled = (this.casesGridView.SelectedRowsCount > 0);

            // Unselect cases that are not fully mapped
            for (int i = 0; i < casesGridView.DataRowCount; i++)
            {
                // Any unmapped row is unselected, so check boxes cannot be ticked on red rows.
                if (!(bool)casesGridView.GetRowCellValue(i, "FullyMapped"))
                {
                    this.casesGridView.UnselectRow(i);
                }
            }
        }

        /// <summary>
        /// Highlight rows that are not fully mapped
        /// If row is highlighted there was a mapping issue between PerfectPortal and PE
        /// </summary>
        private void CasesGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Ignores calls from anything that is not a GridView.
            GridView view = sender as GridView;
            if (view == null) return;

            // Negative handles are group or special rows, which have no case data to style.
            if (e.RowHandle < 0) { return; }

            if (view.GetRow(e.RowHandle) is PerfectPortalCaseGridRow row)
            {
                if (!(row.FullyMapped))
                {
                    // Unmapped rows get red text; mapped rows keep the default appearance.
                    e.Appearance.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Select tooltips in casesGridView
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Only fills in a tooltip when none is set yet and the mouse is over the cases grid.
            if (e.Info == null && e.SelectedControl == casesGridControl)
            {
                GridView view = this.casesGridControl.FocusedView as GridView;
                GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                // Reacts only to data cells in the column whose Name is "colFullyMapped".
                if (info.InRowCell && info.Column.Name == "colFullyMapped")
                {
                    if (view.GetRow(info.RowInfo.RowHandle) is PerfectPortalCaseGridRow row)
                    {
                        // The id joins row handle and column so each cell counts as a distinct
                        // tooltip object.
                        string id = info.RowHandle.ToString() + " - " + info.Column.ToString();
                        e.Info = new ToolTipControlInfo(id, row.FullyMappedToolTip);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// void - ImportedCasesGridView_DoubleClick
        /// </summary>
        private void ImportedCasesGridView_DoubleClick(object sender, EventArgs e)
        {
            // The double-click arguments are read as mouse arguments to get the click location.
            DXMouseEventArgs ea = e as DXMouseEventArgs;

            GridView view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(ea.Location);
            // Only clicks on a row or its cells open a matter; header and empty-area clicks are
            // ignored.
            if (info.InRow || info.InRowCell)
            {
                if (view.GetRow(info.RowHandle) is MatterDetail matterDetail)
                {
                    var matterId = matterDetail.MatterId;
                    // Opens the imported matter through the owning viewer.
                    this.view.OpenMatter(matterId);
                }
            }
        }

        /// <summary>
        /// Format the names of the client contacts of a case as a comma separated list
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        private string FormatApplicatnts(List<CaseContact> contacts)
        {
            // Keeps contacts whose type is "client" in any letter case and joins their names with
            // ", "; no clients yields an empty string.
            string applicantNames = string.Join(", ", 
                contacts.Where(e => e.ContactType.ToLower() == "client")
                .Select(e => FormatName(e)).ToList());

            return applicantNames;
        }

        /// <summary>
        /// Formats the applicant name and company so it is easier to see who the applicants are
        /// in the grid.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        private string FormatName(CaseContact contact)
        {
            // Uses the contact's forename, surname and company name.
            return FormatName(contact.Forename, contact.Surname, contact.CompanyName);
        }
        private string FormatName(Referrer referrer)
        {
            return FormatName(referrer.Forename, referrer.Surname, referrer.CompanyName);
        }
        private string FormatName(Solicitor solicitor)
        {
            return FormatName(solicitor.Forename, solicitor.Surname, solicitor.CompanyName);
        }
        /// <summary>
        /// Joins forename and surname and adds the company in brackets; "Ann", "" and "Co Ltd" give
        /// "Ann (Co Ltd)".
        /// </summary>
        private string FormatName(string forename, string surname, string companyName)
        {
            string name = (forename + " " + surname).Trim();
            // When both name parts are empty or null, only the company name is returned, which may
            // itself be empty.
            if (string.IsNullOrEmpty(name)) { return companyName; }
            if (string.IsNullOrEmpty(companyName)) { return name; }

            return name + " (" + companyName + ")";
        }


        /// <summary>
        /// Create Excel spreadsheet containing created matters and export it to users Temporary folder
        /// </summary>
        /// <param name="matterDetails"></param>
        private void ExportToExcel(MatterDetails matterDetails)
        {
            // Writes a title in row 0, headers in row 2 and one row per matter detail from row 3,
            // then opens the saved file.
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets[0];

            // The title includes the Perfect Portal version from the creation result.
            worksheet.Cells[0, 0].Value = "Imported Perfect Portal Matters to IxmeVex using version " + matterDetails.PerfectPortalVersion;
            SetBoldStyle(worksheet.Cells[0,0]);

            // Row 1 is left blank between the title and the header row.
            int index = 2;
            int fieldCount = 0;

            // Build header
            var headerFields = new string[] {
                    "Matter Reference", "Matter Type", "Matter Name", "Perfect Portal Case Id", "Messages" };
            foreach (var field in headerFields)
            {
                worksheet.Cells[index, fieldCount].Value = field;
                SetBoldStyle(worksheet.Cells[index, fieldCount]);
                fieldCount++;
            }
            // Moves past the header so the first detail goes on row 3.
            index++;

            foreach (var item in matterDetails.Details)
            {
                var messages = string.Empty;
                // Joins a detail's messages with line breaks; no messages leaves the cell empty.
                foreach(var msg in item.Messages) 
                {
                    if (messages == string.Empty)
                    {
                        messages = msg;
                    }
                    else
                    {
                        messages = messages + "\n" + msg; 
                    }
                }

                // Failed details have an empty Matter Reference cell, which tells failures apart
                // in the sheet.
                worksheet.Cells[index, 0].Value = item.MatterReference;
                worksheet.Cells[index, 1].Value = item.MatterType;
                worksheet.Cells[index, 2].Value = item.Name;
                worksheet.Cells[index, 3].Value = item.PerfectPortalCaseId;
                worksheet.Cells[index, 4].Value = messages;
                // Wrapping lets the multi-line message cell show each message on its own line.
                SetTestWrapStyle(worksheet.Cells[index, 4]); // Allow long string to wrap text
                index++;
            }

            // Auto adjust column width
            worksheet.AutoFitColumns();

            // The name from GetTempFileName gets ".xlsx" appended, so the workbook is saved to a
            // separate path next to that temp file.
            string fileName = Path.GetTempFileName() + ".xlsx";
            workbook.Save(fileName);
            // Opens the saved workbook with the program registered for the file type.
            ExecuteOpen(fileName);
        }

        /// <summary>
        /// Set Bold Attribute for Excel cell
        /// </summary>
        /// <param name="cell"></param>
        private void SetBoldStyle(Cell cell)
        {
            // Styles are copied out, changed and set back, because changing the copy alone does
            // not affect the cell.
            var st = cell.GetStyle();
            st.Font.IsBold = true;
            cell.SetStyle(st);
        }

        /// <summary>
        /// Wrap text for Excel cell
        /// </summary>
        /// <param name="cell"></param>
        private void SetTestWrapStyle(Cell cell)
        {
            // Same read-change-write pattern as SetBoldStyle, turning on text wrapping.
            var st = cell.GetStyle();
            st.IsTextWrapped = true;
            cell.SetStyle(st);
        }

        /// <summary>
        /// ExecuteOpen - OpenDocument
        /// </summary>
        /// <param name="docLocation"></param>
        /// <returns>bool</returns>
        static bool ExecuteOpen(string docLocation)
        {
            // Replaces "%d" in the command and argument templates with the document path; here the
            // command becomes the path and the arguments stay empty.
            ProcessStartInfo psi = new ProcessStartInfo();
            string replaceDoc = "%d";
            string fileName = replaceDoc;
            string arguments = string.Empty;

            // Shell execution lets the operating system pick the program for the file type.
            psi.UseShellExecute = true;
            psi.FileName = fileName.Replace(replaceDoc, docLocation); // replace with doc path
            psi.Arguments = arguments.Replace(replaceDoc, docLocation); // replace with doc path

            Process.Start(psi);
            // Returns true whenever Process.Start does not throw.
            return true;
        }

        /// <summary>
        /// PerfectPortalMgmtSession
        /// </summary>
        /// <returns>IPerfectPortalMgmtSession</returns>
        private IPerfectPortalMgmtSession PerfectPortalMgmtSession
        {
            // Resolved through SessionResolver on every access rather than stored in a field.
            get { return (IPerfectPortalMgmtSession)SessionResolver.Resolve(typeof(IPerfectPortalMgmtSession), "PefectPortalMgmtSession"); }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as the tooltip controller only when called from
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the grid, button and tooltip events; Create Matters starts
        /// disabled until a row is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.casesGridControl = new DevExpress.XtraGrid.GridControl();
            this.casesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.importedCasesGridControl = new DevExpress.XtraGrid.GridControl();
            this.importedCasesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.actionStackPanel = new DevExpress.Utils.Layout.StackPanel();
            this.sinceLabel = new System.Windows.Forms.Label();
            this.sinceDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.casesRefreshButton = new DevExpress.XtraEditors.SimpleButton();
            this.createMattersButton = new DevExpress.XtraEditors.SimpleButton();
            this.importedStackPanel = new DevExpress.Utils.Layout.StackPanel();
            this.importedLabel = new System.Windows.Forms.Label();
            this.importedDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.importedCasesButton = new DevExpress.XtraEditors.SimpleButton();
            this.ppSplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.casesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.casesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedCasesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedCasesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionStackPanel)).BeginInit();
            this.actionStackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sinceDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sinceDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedStackPanel)).BeginInit();
            this.importedStackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importedDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl.Panel1)).BeginInit();
            this.ppSplitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl.Panel2)).BeginInit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.ppSplitContainerControl.Panel2.SuspendLayout();
            this.ppSplitContainerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // casesGridControl
            // 
            this.casesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.casesGridControl.Location = new System.Drawing.Point(3, 39);
            this.casesGridControl.MainView = this.casesGridView;
            this.casesGridControl.Name = "casesGridControl";
            this.casesGridControl.Size = new System.Drawing.Size(1102, 341);
            this.casesGridControl.TabIndex = 2;
            this.casesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.casesGridView});
            // 
            // casesGridView
            // 
            this.casesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.casesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.casesGridView.GridControl = this.casesGridControl;
            this.casesGridView.Name = "casesGridView";
            this.casesGridView.OptionsBehavior.Editable = false;
            this.casesGridView.OptionsDetail.EnableDetailToolTip = true;
            this.casesGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.casesGridView.OptionsSelection.MultiSelect = true;
            this.casesGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.casesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.casesGridView.OptionsView.ShowGroupPanel = false;
            this.casesGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.CasesGridView_SelectionChanged);
            this.casesGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.CasesGridView_RowStyle);
            // 
            // importedCasesGridControl
            // 
            this.importedCasesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.importedCasesGridControl.Location = new System.Drawing.Point(0, 34);
            this.importedCasesGridControl.MainView = this.importedCasesGridView;
            this.importedCasesGridControl.Name = "importedCasesGridControl";
            this.importedCasesGridControl.Size = new System.Drawing.Size(1105, 282);
            this.importedCasesGridControl.TabIndex = 2;
            this.importedCasesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.importedCasesGridView});
            // 
            // importedCasesGridView
            // 
            this.importedCasesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.importedCasesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.importedCasesGridView.GridControl = this.importedCasesGridControl;
            this.importedCasesGridView.Name = "importedCasesGridView";
            this.importedCasesGridView.OptionsBehavior.Editable = false;
            this.importedCasesGridView.OptionsDetail.EnableDetailToolTip = true;
            this.importedCasesGridView.OptionsDetail.EnableMasterViewMode = false;
            this.importedCasesGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.importedCasesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.importedCasesGridView.OptionsView.ShowGroupPanel = false;
            this.importedCasesGridView.DoubleClick += new System.EventHandler(this.ImportedCasesGridView_DoubleClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // actionStackPanel
            // 
            this.actionStackPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.actionStackPanel.Controls.Add(this.sinceLabel);
            this.actionStackPanel.Controls.Add(this.sinceDatePicker);
            this.actionStackPanel.Controls.Add(this.casesRefreshButton);
            this.actionStackPanel.Controls.Add(this.createMattersButton);
            this.actionStackPanel.Location = new System.Drawing.Point(3, 2);
            this.actionStackPanel.Name = "actionStackPanel";
            this.actionStackPanel.Size = new System.Drawing.Size(1102, 35);
            this.actionStackPanel.TabIndex = 0;
            // 
            // sinceLabel
            // 
            this.sinceLabel.AutoSize = true;
            this.sinceLabel.Location = new System.Drawing.Point(3, 11);
            this.sinceLabel.Margin = new System.Windows.Forms.Padding(3, 0, 2, 3);
            this.sinceLabel.Name = "sinceLabel";
            this.sinceLabel.Size = new System.Drawing.Size(36, 13);
            this.sinceLabel.TabIndex = 2;
            this.sinceLabel.Text = "Since:";
            // 
            // sinceDatePicker
            // 
            this.sinceDatePicker.EditValue = null;
            this.sinceDatePicker.Location = new System.Drawing.Point(42, 7);
            this.sinceDatePicker.Margin = new System.Windows.Forms.Padding(1, 4, 5, 3);
            this.sinceDatePicker.Name = "sinceDatePicker";
            this.sinceDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sinceDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sinceDatePicker.Size = new System.Drawing.Size(130, 20);
            this.sinceDatePicker.TabIndex = 3;
            this.sinceDatePicker.ToolTip = "Only get matters from Perfect Portal from this date or later";
            // 
            // casesRefreshButton
            // 
            this.casesRefreshButton.Location = new System.Drawing.Point(180, 6);
            this.casesRefreshButton.Name = "casesRefreshButton";
            this.casesRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.casesRefreshButton.TabIndex = 0;
            this.casesRefreshButton.Text = "Refresh";
            this.casesRefreshButton.Click += new System.EventHandler(this.CasesRefreshButton_Click);
            // 
            // createMattersButton
            // 
            this.createMattersButton.Enabled = false;
            this.createMattersButton.Location = new System.Drawing.Point(268, 6);
            this.createMattersButton.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.createMattersButton.Name = "createMattersButton";
            this.createMattersButton.Size = new System.Drawing.Size(90, 23);
            this.createMattersButton.TabIndex = 1;
            this.createMattersButton.Text = "Create Matters";
            this.createMattersButton.Click += new System.EventHandler(this.CreateMattersButton_Click);
            // 
            // importedStackPanel
            // 
            this.importedStackPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.importedStackPanel.Controls.Add(this.importedLabel);
            this.importedStackPanel.Controls.Add(this.importedDatePicker);
            this.importedStackPanel.Controls.Add(this.importedCasesButton);
            this.importedStackPanel.Location = new System.Drawing.Point(2, -3);
            this.importedStackPanel.Name = "importedStackPanel";
            this.importedStackPanel.Size = new System.Drawing.Size(1102, 35);
            this.importedStackPanel.TabIndex = 0;
            // 
            // importedLabel
            // 
            this.importedLabel.AutoSize = true;
            this.importedLabel.Location = new System.Drawing.Point(3, 11);
            this.importedLabel.Margin = new System.Windows.Forms.Padding(3, 0, 2, 3);
            this.importedLabel.Name = "importedLabel";
            this.importedLabel.Size = new System.Drawing.Size(183, 13);
            this.importedLabel.TabIndex = 2;
            this.importedLabel.Text = "Perfect Portal Cases Imported From:";
            // 
            // importedDatePicker
            // 
            this.importedDatePicker.EditValue = null;
            this.importedDatePicker.Location = new System.Drawing.Point(189, 7);
            this.importedDatePicker.Margin = new System.Windows.Forms.Padding(1, 4, 5, 3);
            this.importedDatePicker.Name = "importedDatePicker";
            this.importedDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.importedDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.importedDatePicker.Size = new System.Drawing.Size(130, 20);
            this.importedDatePicker.TabIndex = 3;
            this.importedDatePicker.ToolTip = "Get matters imported from Perfect Portal from this date or later";
            // 
            // importedCasesButton
            // 
            this.importedCasesButton.Location = new System.Drawing.Point(327, 6);
            this.importedCasesButton.Name = "importedCasesButton";
            this.importedCasesButton.Size = new System.Drawing.Size(119, 23);
            this.importedCasesButton.TabIndex = 0;
            this.importedCasesButton.Text = "View Imported Cases";
            this.importedCasesButton.Click += new System.EventHandler(this.ImportedCasesButton_Click);
            // 
            // ppSplitContainerControl
            // 
            this.ppSplitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppSplitContainerControl.Horizontal = false;
            this.ppSplitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.ppSplitContainerControl.Name = "ppSplitContainerControl";
            // 
            // ppSplitContainerControl.Panel1
            // 
            this.ppSplitContainerControl.Panel1.Controls.Add(this.actionStackPanel);
            this.ppSplitContainerControl.Panel1.Controls.Add(this.casesGridControl);
            this.ppSplitContainerControl.Panel1.Text = "Panel1";
            // 
            // ppSplitContainerControl.Panel2
            // 
            this.ppSplitContainerControl.Panel2.Controls.Add(this.importedCasesGridControl);
            this.ppSplitContainerControl.Panel2.Controls.Add(this.importedStackPanel);
            this.ppSplitContainerControl.Panel2.Text = "Panel2";
            this.ppSplitContainerControl.Size = new System.Drawing.Size(1108, 715);
            this.ppSplitContainerControl.SplitterPosition = 386;
            this.ppSplitContainerControl.TabIndex = 3;
            // 
            // PerfectPortalCasesControl
            // 
            this.Controls.Add(this.ppSplitContainerControl);
            this.Name = "PerfectPortalCasesControl";
            this.Size = new System.Drawing.Size(1108, 715);
            ((System.ComponentModel.ISupportInitialize)(this.casesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.casesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedCasesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedCasesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionStackPanel)).EndInit();
            this.actionStackPanel.ResumeLayout(false);
            this.actionStackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sinceDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sinceDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedStackPanel)).EndInit();
            this.importedStackPanel.ResumeLayout(false);
            this.importedStackPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importedDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl.Panel1)).EndInit();
            this.ppSplitContainerControl.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl.Panel2)).EndInit();
            this.ppSplitContainerControl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ppSplitContainerControl)).EndInit();
            this.ppSplitContainerControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
