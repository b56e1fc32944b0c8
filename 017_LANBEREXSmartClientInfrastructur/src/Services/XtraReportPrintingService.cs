using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>
    /// Print Preview adapter for XtraReport.  It will show print preview
    /// on a PrintPreviewControl.
    /// </summary>
    public class XtraReportPrintingService : IPrintingService
    {
        #region IPrintingService Members

        /// <summary>
        /// Show print preview.  Targeted for print previewing one report.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="report">An XtraReport from the DevExpress framework.</param>
        public void ShowPrintPreview(string documentName, object report, EMailMessage eMailMessage = null)
        {
            ShowPrintPreview(documentName, report, null, eMailMessage);
        }

        public void ShowPrintPreview(string documentName, object report, PrintSetupInfo setupInfo)
        {
            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            this.ShowPrintPreview(documentName, report, setupInfo, printWorkItem, printWorkItem.Workspaces["ModalWindows"], null, null);
        }


        /// <summary>
        /// Show print preview.  
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="report">An XtraReport from the DevExpress framework.</param>
        /// <param name="onClosed">Action to execute after the preview is closed.</param>
        public void ShowPrintPreview(string documentName, object report, Action<object> onClosed, EMailMessage eMailMessage = null)
        {
            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
           
            // Only this overload disposes the child WorkItem on close. The other overloads leave
            // it attached to the parent WorkItem.
            this.ShowPrintPreview(documentName, report, null, printWorkItem, printWorkItem.Workspaces["ModalWindows"], null, delegate(object x)
                {
                    if (onClosed != null) onClosed(x);
                    printWorkItem.Dispose();
                }, eMailMessage);
        }

 

        /// <summary>
        /// Show print preview.  Targeted for print previewing several report.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="reports">Multiple reports.</param>
        public void ShowPrintPreview(string documentName, object[] reports)
        {
            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            this.ShowPrintPreview(documentName, reports, printWorkItem.Workspaces["ModalWindows"]);
        }

        /// <summary>
        /// Show print preview within a workspace.  Targeted for print previewing one report.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="report">An XtraReport from the DevExpress framework.</param>
        /// <param name="workspace">Where to show the SmartPart.</param>
        public void ShowPrintPreview(string documentName, object report, IWorkspace workspace)
        {
            this.ShowPrintPreview(documentName, report, workspace, null);
        }

        /// <summary>
        /// Show print preview within a workspace.  Targeted for print previewing several reports.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="reports">Multiple reports.</param>
        /// <param name="workspace">Where to show the SmartPart.</param>
        public void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace)
        {
            this.ShowPrintPreview(documentName, reports, workspace, (Action<object>)null);
        }

        /// <summary>
        /// Show print preview within a workspace.  Targeted for print previewing one report.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="report">An XtraReport from the DevExpress framework.</param>
        /// <param name="workspace">Where to show the SmartPart.</param>
        /// <param name="onClosed">Action to execute after the preview is closed.</param>
        public void ShowPrintPreview(string documentName, object report, IWorkspace workspace, Action<object> onClosed)
        {
            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();

            this.ShowPrintPreview(documentName, report, null, printWorkItem, workspace, null, onClosed);
        }

        public void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace, Action<object> onClosed)
        {
            var result = MergeReport(documentName, reports) as XtraReport;

            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            this.ShowPrintPreview(documentName, result, null, printWorkItem, workspace, null, onClosed);
        }

        public void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace, PreviewOptions options)
        {
            // An empty array shows nothing. A single report is previewed as it is, without
            // merging.
            if (reports.Length == 0) return;

            WorkItem printWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            workspace = workspace ?? printWorkItem.Workspaces["ModalWindows"];

            if (reports.Length == 1)
            {
                ShowPrintPreview(documentName, reports[0], null, printWorkItem, workspace, options?.DisabledCommands, options?.OnClosed);
                return;
            }

            XtraReport result = MergeReport(documentName, reports) as XtraReport;
            ShowPrintPreview(documentName, result, null, printWorkItem, workspace, options?.DisabledCommands, options?.OnClosed);
        }

        /// <summary>
        /// Every element must be an XtraReport, or the foreach cast throws. The merged report takes
        /// A4, 50-unit margins, and the orientation of the first report.
        /// </summary>
        public object MergeReport(string documentName, object[] reports)
        {
            var result = new XtraReport();
            ((ISupportInitialize)result).BeginInit();
            result.PaperKind = PaperKind.A4;
            result.Margins = new Margins(50, 50, 50, 50);

            //DetailReportBand 使用預設設定將會強迫分頁
            //DetailBand 如果不將高度設為0在兩個報表內容過長時將會強迫分頁
            //Band 使用預設設定將會強迫分頁
            DetailBand detail = new DetailBand();
            // A zero-height detail band keeps long content from forcing page breaks.
            detail.Height = 0;
            result.Bands.Add(detail);

            int readCount = 0;
            //複製每個報表的內容到新的報表中
            foreach (XtraReport rpt in reports)
            {
                XRSubreport subRpt = new XRSubreport();
                subRpt.CanShrink = true;
                subRpt.ReportSource = rpt;                

                if (readCount == 0)
                {
                    result.Landscape = rpt.Landscape;
                    readCount += 1;
                }
                DetailReportBand detailRptBand = new DetailReportBand();
                // Each source report ends with a page break, so every report starts on a new page.
                detailRptBand.PageBreak = PageBreak.AfterBand;
                DetailBand detailBand = new DetailBand();
                detailBand.Height = 25;
                detailRptBand.Bands.Add(detailBand);
                detailRptBand.Bands[BandKind.Detail].Controls.Add(subRpt);                
                result.Bands.Add(detailRptBand);
            }

            ((ISupportInitialize)result).EndInit();
            return result;
        }

        public void PrintAll(object[] reports)
        {
            XtraReport result = new XtraReport();

            foreach (object report in reports)
            {
                if (report is XtraReport)
                {
                    XtraReport rpt = (XtraReport)report;
                    rpt.CreateDocument(false);
                    // Pages are copied from rendered documents, and non-XtraReport items are
                    // skipped. Numbering then runs continuously across all of them.
                    result.Pages.AddRange(rpt.Pages);
                }
            }
            result.PrintingSystem.ContinuousPageNumbering = true;

            result.ShowPreviewDialog();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Show print preview.
        /// </summary>
        /// <param name="documentName">Document name.</param>
        /// <param name="report">An XtraReport from the DevExpress framework.</param>
        /// <param name="workItem">The parent WorkItem.</param>
        /// <param name="workspace">Where to show the SmartPart.</param>
        private void ShowPrintPreview(string documentName, object report, WorkItem workItem, IWorkspace workspace)
        {
            this.ShowPrintPreview(documentName, report, null, workItem, workspace, null, null);
        }

        private void ShowPrintPreview(string documentName, object report, PrintSetupInfo setupInfo, WorkItem workItem, IWorkspace workspace, IList<PrintingSystemCommand> disabledCommands, Action<object> onWindowDisposed, EMailMessage eMailMessage = null)
        {
            ControlledWorkItem<PrintPreviewController> printPreviewController =
                workItem.WorkItems.AddNew<ControlledWorkItem<PrintPreviewController>>("PrintPreviewController");

            // Adds disposal of the controller to the caller's close callback, so the controller is
            // released after the caller's action.
            onWindowDisposed += delegate (object o)
            {
                printPreviewController.Dispose();
            };

            printPreviewController.Controller.LoadSmartParts(documentName, report, setupInfo, workspace, disabledCommands, onWindowDisposed);

            // Emailing starts only after LoadSmartParts, because it acts on the preview that call
            // set up.
            if (eMailMessage != null)
            {
                // 設定好內文與吉檔後，執行更新寄檔
                printPreviewController.Controller.EmailReport(eMailMessage);
            }
        }

        #endregion

        #region Dependencies

        [ServiceDependency]
        public WorkItem WorkItem { private get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { private get; set; }

        #endregion
    }
}
