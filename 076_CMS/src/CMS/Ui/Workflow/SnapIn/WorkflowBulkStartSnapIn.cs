/*
 * Starts one workflow template, a .xoml document, for many records at once. Invoke collects the
 * reports whose models are all case or client models and lets the user pick one. It runs that
 * report into rows and passes the template, the report and the rows to a non-modal
 * BulkStartWorkflowForm shown in the desktop's MDI window. The form runs in client mode when any
 * of the report's models is a client model. If the user cancels report selection, Invoke ends with
 * an empty message. If the report returns no rows, the form still opens, but without a report,
 * workflow or rows assigned.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Data.Workflow;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.Workflow.Util;
using CMS.Business.Reports;
using CMS.Ui.Reports;
using CMS.Business.DataDriven.Case;
using CMS.Ui.SnapIn;
using ZalvoRia;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class WorkflowBulkStartSnapIn : ISnapIn
	{
		#region ISnapIn Members

		public string Product
		{
			get
			{
				return Local.Instance.GetText( 8000001 );
			}
		}

		public string Title
		{
			get
			{
                return Local.Instance.GetText(8000020);
			}
		}

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 2; }
        }

        public string IconName {
            get {
                return "Case";
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo) {
            if((!(obj is IDocumentInfoDescriptor) && !(obj is IDocumentInfo))) return false;
            string name = obj is IDocumentInfo ? (obj as IDocumentInfo).Name : (obj as IDocumentInfoDescriptor).Name;
            if(System.Collections.CaseInsensitiveComparer.Default.Compare(Path.GetExtension(name), ".xoml") != 0)
                return false;
            return true;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg) {

            // Reports are collected before the object type is checked, so this lookup runs even
            // for objects that are then rejected.
            List<IReportInfo> allReports = FindCaseAndClientReports();
            IReportInfo selectedReport;
            List<IReportRow> reportRows = new List<IReportRow>(); 

            if (!(obj is IDocumentInfo) && !(obj is IDocumentInfoDescriptor))
            {
                msg = "Workflow cannot be started for this object.";
                // Both early exits return true, just like success. Only the message tells them
                // apart.
                return true;
            }
            else if (allReports == null || allReports.Count == 0)
            {
                msg = "No Case or Client reports exist in Genreal Reports.";
                return true;
            }
 
            // The result pairs the dialog outcome (Key) with the chosen report (Value). Only OK
            // goes on.
            var result = ReportsUtil.Instance.SelectReportAndDialogResult(allReports);

            if (result.Key == DialogResult.OK)
            {
                selectedReport = result.Value;
            }
            else
            {
                msg = "";
                return true;
            }

            bool clientWorkflow = ReportUsesClientModel(selectedReport);
             
            BulkStartWorkflowForm startForm = new BulkStartWorkflowForm(clientWorkflow);

            // If RunReport returns null or an empty list, the block below is skipped and the form
            // opens without data.
            if(selectedReport != null) 
            {
                //Converts report into a list of report rows with each row containing object
                //information intended for a workflow. 
                reportRows = ReportsUtil.Instance.RunReport(selectedReport, false);
            }

            if(reportRows != null && reportRows.Count > 0){
                //Passes the workflow and report rows to the form for bulk start of the workflow. 
                startForm.Report = selectedReport;
                // A descriptor is loaded as a full document, so the form gets the workflow either way.
                startForm.Workflow = obj as IDocumentInfo ?? DocumentMgmtSessionSingleton.MasterSession.GetDocument((obj as IDocumentInfoDescriptor).ID, null);
                startForm.ReportRows = reportRows;
            } 

            msg = string.Empty;

            //Form display settings
            startForm.StartPosition = FormStartPosition.CenterParent;
            startForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
            // The form copies the window state of the active MDI child so that it matches what the
            // user is already viewing. With no active child it opens maximized.
            startForm.WindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null ? DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState : System.Windows.Forms.FormWindowState.Maximized;
            startForm.Show();

            return true;
        }

        /// <summary>
        /// Keeps a report only if it lists at least one model id and every model that resolves in
        /// DDMdlCache is a case, generic case or client model. Ids missing from the cache are
        /// skipped and do not count against the report. Example: models {case, client} are kept.
        /// {case, id not in cache} is kept. {case, any other model} is dropped. An empty list is
        /// dropped.
        /// </summary>
        private List<IReportInfo> FindCaseAndClientReports() {

            List<IReportInfo> clientCaseReports = new List<IReportInfo>();
            List<IReportInfo> allReports = ReportsUtil.Instance.Session.GetAll();
            foreach(IReportInfo report in allReports)
            {
                // The flag starts false for an empty model list, which excludes reports that have
                // no models.
                bool caseOrClient = report.ModelIds.Count != 0;
                foreach(string modelID in report.ModelIds)
                {
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelID);
                    if(model == null)
                        continue;
                    if(model is IDataDrivenCaseModel || model is IGenericCaseDataDrivenModel || model is IDataDrivenClientModel)
                    {
                        // OK
                    }
                    else
                    {
                        // One model of another kind rules out the whole report, so the loop stops
                        // early.
                        caseOrClient = false;
                        break;
                    }

                }
                if(caseOrClient)  
                {
                    // OK
                    clientCaseReports.Add(report);
                }
            }
            return clientCaseReports;
        }

        /// <summary>
        /// Returns true at the first resolvable client model, so a report that mixes case and
        /// client models counts as a client report. Unresolved ids are ignored, and a report with
        /// no client model returns false.
        /// </summary>
        private bool ReportUsesClientModel(IReportInfo report)
        {
            foreach (string modelID in report.ModelIds)
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelID);
                if (model == null)
                    continue;
                if (model is IDataDrivenClientModel)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
