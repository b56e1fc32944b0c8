/*
 * Runs saved reports for the user interface. The preview entry point reloads the report by ID and
 * sends multi-reports and single reports to their own Run overloads. It then shows the result in a
 * preview control or, for a large report, writes it to an XLS file and opens that file. Both paths
 * refuse the report if any referenced data model fails the security check, ask for criteria and
 * rewrite prefixed column attributes. They query through a safe call that can fall back to an
 * unsafe one after confirmation, and return null on cancel, no rows or error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Business.Exceptions;
using CMS.Security.Ui.Forms;
using CMS.Business.Security;
using CMS.Ui.Util;
using System.Diagnostics;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// Keeps no fields, so a new instance per run is enough.
    /// </summary>
    public class ReportRunner
    {
        public ReportRunner()
        {
        }

        /// <summary>
        /// Returns null when the report no longer exists in the session, or when a run is refused,
        /// cancelled or finds nothing; the preview is left untouched in those cases.
        /// </summary>
        public GenericReport Run(ReportPreviewControl preview, IReportInfo reportInfo, bool includeDeleted = false)
        {
            // Refresh the report.
            reportInfo = ReportsUtil.Instance.Session.Get(reportInfo.ID);
            // The reloaded object replaces the argument, so everything below works on the
            // session's current definition.
            if (reportInfo == null)
                return null;

            GenericReport report = null;

            // The multi-report check comes first; the includeDeleted flag is passed only to the
            // single-report path.
            IMultiReportInfo multiReport = reportInfo as IMultiReportInfo;
            if (multiReport != null)
            {
                report = Run(multiReport);
            }
            else
            {
                report = Run(reportInfo, includeDeleted);
            }

            if (report != null)
            {
                // LargeReport is true only when the user accepted an unsafe query after a
                // RetrieveException. Such reports go to a spreadsheet file opened through the
                // shell instead of the preview.
                if(report.LargeReport)
                {
                    string fileName = ReportsUtil.Instance.ReportUiFactory.SaveReportToXLS(reportInfo, report.LargeDataSet, report.Title);
                   
                    // Create / Bring up as a new window.
                    Process.Start(fileName);
                   
                }
                else
                    preview.Report = report;
            }
            return report;
        }

        /// <summary>
        /// Convenience overload for callers that do not need the row list.
        /// </summary>
        public GenericReport Run(IReportInfo reportInfo, bool includeDeleted = false)
        {
            List<IReportRow> results = null;
            return Run( reportInfo, out results, includeDeleted );
        }

        /// <summary>
        /// The out list starts empty, so callers get a non-null list even when the method returns
        /// before querying.
        /// </summary>
        public GenericReport Run(IReportInfo reportInfo, out List<IReportRow> results, bool includeDeleted = false)
        {
            // Timing starts before the criteria dialog, so the logged duration includes the time
            // the dialog is open.
            Stopwatch watch = Stopwatch.StartNew();
            results = new List<IReportRow>();

            try
            {
                // Determine the visibility of the report.
                List<IDataDrivenModel> ddMdlList = new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values);
                // Each cached model is compared, ignoring case, with every model ID of the report.
                // A match that fails the security evaluation for the logged-on user ends the run
                // with a warning log; IDs with no cached model are not checked.
                foreach (IDataDrivenModel existingModel in ddMdlList)
                {
                    foreach (string modId in reportInfo.ModelIds)
                    {
                        if (String.Compare(existingModel.ID, modId, true) == 0)
                        {
                            if (SecurityListManager.Instance.Evaluate(existingModel,
                                Authentication.Instance.LoggedOnUser) == false)
                            {
                                CMSLogger.Logger.WarnFormat("The User '{0}' no longer has visibility of '{1}'",
                                    Authentication.Instance.LoggedOnUser.FriendlyName, reportInfo.Name);
                                return null;
                            }
                        }

                    }
                }

                List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                string filterString = string.Empty;
                // With no criteria, the query runs with an empty parameter list and an empty
                // filter text.
                if (reportInfo.Criteria.Count > 0)
                {
                    RunReportCriteriaForm reportCriteriaForm = new RunReportCriteriaForm();
                    reportCriteriaForm.StartPosition = FormStartPosition.CenterParent;
                    reportCriteriaForm.Report = reportInfo;
                    // Only save if the DialogResult is OK. The Canel button will close this form
                    // without saving any criteria.
                    if (!reportInfo.Criteria.All(c => c.IsPrivate == true) && reportCriteriaForm.ShowDialog() == DialogResult.Cancel) 
                        return null;
                    // The dialog is skipped when every criterion is private, so the parameters
                    // come from a form that was given the report but never shown; only Cancel ends
                    // the run.
                    parameters = reportCriteriaForm.Parameters;
                    filterString = reportCriteriaForm.ParametersText;
                }

                // Replace any dummy column names with actual names.
                foreach (IReportColumn column in reportInfo.Columns)
                {
                    // An attribute starting with the generic model prefix, ignoring case, becomes
                    // "Case", the separator and the rest of the name. For a prefix P, P followed
                    // by "Name" becomes Case, separator, Name. The passed report's columns are
                    // changed in place.
                    column.Attribute = column.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase)
                        ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, column.Attribute.Substring(
                              ReportsUtil.Instance.GenericMatterModelPrefix.Length,
                              column.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length))
                        : column.Attribute;
                }

                //Chnage the mouse pointer to the wait  cursor
                Cursor.Current = Cursors.WaitCursor;
                // Becomes true only when the safe query overflows and the user agrees to the
                // unsafe one; it then marks the report as large.
                bool showWarningMessage = false;
                try
                {
                    // QuerySafe signals a result that is too large with RetrieveException, whose
                    // message is shown to the user as the item count.
                    results = ReportsUtil.Instance.Session.QuerySafe(reportInfo, parameters,
                        Authentication.Instance.LoggedOnUser.ID, includeDeleted);
                
                }
                catch(RetrieveException e)
                {
                    showWarningMessage = true;
                    if (MessageBox.Show(String.Format("The report '{0}' has resulted in {1} items being found. Are you sure you want to run this as an external report?", reportInfo.Name, e.Message), String.Format("{0} - Large Volume Report", DomainManager.Instance.Domain),
                              MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                     {
                         // Yes reruns the same query with the same parameters through QueryUnsafe;
                         // No ends the run with null.
                         results = ReportsUtil.Instance.Session.QueryUnsafe(reportInfo, parameters, Authentication.Instance.LoggedOnUser.ID, includeDeleted);
                     }
                     else
                         return null;
                }

                // An empty result shows an information box and returns null rather than an empty
                // report.
                if (results.Count == 0)
                {
                    MessageBox.Show("No report information was found.",
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                GenericReport report = new GenericReport();
                report.Title = reportInfo.Name;
                report.FilterText = filterString;
                report.Report = reportInfo;
                report.LargeReport = showWarningMessage;

                // Cells holding a List<String> are flattened in place into one comma-separated
                // string, so ["A", "B"] becomes "A, B".
                foreach (IReportRow row in results)
                {
                    foreach (IReportCell cell in row.Cells)
                    {
                        if (cell.Value is List<String>)
                        {
                            var valueList = cell.Value as List<String>;
                            cell.Value = string.Join(", ", valueList);
                        }
                    }
                }

                report.Data = results;
                watch.Stop();

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Ran and generated report in " + watch.Elapsed.ToString()));
                }

                return report;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, including in the dialogs, is shown in an
                // information box, logged and turned into null.
                MessageBox.Show(string.Format("An unexpected problem occurred while attempting to run the report '{0}'.", reportInfo.Name), DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                CMSLogger.Logger.Error(ex);
                return null;
            }
            finally
            {
                // Runs on every exit, including the early returns taken before the wait cursor was
                // set.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs every sub-report and merge report of a multi-report into one report created with
        /// the true flag. It returns null on the first model that fails security, a cancelled
        /// criteria dialog, a refused large query, no rows in total, or any exception.
        /// </summary>
        public GenericReport Run(IMultiReportInfo multiReportInfo)
        {
            try
            {
                // Determine the visibility of the report.
                List<IDataDrivenModel> ddMdlList = new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values);
                List<IReportInfo> reportInfoList = new List<IReportInfo>();
                // Regular reports come before merge reports, and this order is used for both the
                // checks and the queries.
                reportInfoList.AddRange(multiReportInfo.Reports);
                reportInfoList.AddRange(multiReportInfo.MergeReports);

                int criteriaCount = 0;

                foreach (IReportInfo reportInfo in reportInfoList)
                {
                    // Criteria are summed across all sub-reports, so one shared dialog is shown if
                    // at least one of them has criteria.
                    criteriaCount += reportInfo.Criteria.Count;
                    foreach (IDataDrivenModel existingModel in ddMdlList)
                    {
                        foreach (string modId in reportInfo.ModelIds)
                        {
                            if (String.Compare(existingModel.ID, modId, true) == 0)
                            {
                                if (SecurityListManager.Instance.Evaluate(existingModel,
                                    Authentication.Instance.LoggedOnUser) == false)
                                {
                                    CMSLogger.Logger.WarnFormat("The User '{0}' no longer has visibility of '{1}'",
                                        Authentication.Instance.LoggedOnUser.FriendlyName, reportInfo.Name);
                                    return null;
                                }
                            }

                        }
                    }

                    // Replace any dummy column names with actual names.
                    foreach (IReportColumn column in reportInfo.Columns)
                    {
                        column.Attribute = column.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase)
                            ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, column.Attribute.Substring(7,
                                  column.Attribute.Length - 7))
                            : column.Attribute;
                    }
                }

                // Created even without criteria, because ParametersText and GetParameters are read
                // from it for every sub-report.
                RunReportCriteriaForm reportCriteriaForm = new RunReportCriteriaForm();

                if (criteriaCount > 0 )
                {
                    reportCriteriaForm.StartPosition = FormStartPosition.CenterParent;
                    reportCriteriaForm.MultiReport = multiReportInfo;
                    // Only save if the DialogResult is OK. The Canel button will close this form
                    // without saving any criteria.
                    if (reportCriteriaForm.ShowDialog() == DialogResult.Cancel)
                        return null;

                }
 

                // Report
                GenericReport report = new GenericReport( true );
                report.Title = multiReportInfo.Name;
                report.FilterText = reportCriteriaForm.ParametersText;

                //Chnage the mouse pointer to the wait  cursor
                Cursor.Current = Cursors.WaitCursor;

                // Run all of reports now
                bool showWarningMessage = false;
                int totalRows = 0;
                foreach( IReportInfo reportInfo in reportInfoList )
                {
                    // Each sub-report gets its own parameter list from the shared criteria form.
                    List<DDQueryParameter> parameters = reportCriteriaForm.GetParameters(reportInfo);
                    List<IReportRow> results = null;

                    try
                    {
                        results = ReportsUtil.Instance.Session.QuerySafe(reportInfo, parameters,
                            Authentication.Instance.LoggedOnUser.ID, false);
                    }
                    catch (RetrieveException e)
                    {
                        // After the user has agreed once, later large sub-reports go straight to
                        // QueryUnsafe without asking again; a No to any prompt abandons the whole
                        // multi-report.
                        if (showWarningMessage || MessageBox.Show(
                                String.Format(
                                    "The report '{0}' has resulted in {1} items being found. Are you sure you want to retrieve this report?",
                                    reportInfo.Name, e.Message),
                                String.Format("{0} - Large Volume Report", DomainManager.Instance.Domain),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            showWarningMessage = true;
                            results = ReportsUtil.Instance.Session.QueryUnsafe(reportInfo, parameters,
                                Authentication.Instance.LoggedOnUser.ID, false);
                        }
                        else
                            return null;
                    }

                    // Row counts are summed, so the empty check below fires only when every
                    // sub-report returned nothing.
                    totalRows += results.Count;
                    // Each sub-report's definition and rows are handed to the combined report in
                    // list order.
                    report.Report = reportInfo;
                    report.Data = results;
                }
     
                if(totalRows == 0)
                {
                    MessageBox.Show("No report information was found.",
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                return report;
            }
            catch(Exception ex)
            {
                MessageBox.Show( string.Format("An unexpected problem occurred while attempting to run the report '{0}'.", multiReportInfo.Name),DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                CMSLogger.Logger.Error(ex);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
