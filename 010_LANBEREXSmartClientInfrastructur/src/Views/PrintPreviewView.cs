/*
 * A view that fills itself with a print control and gives it a printing system from one of three
 * sources. The source is an XtraReport's own document, a printable component laid out by a
 * PrintableComponentLink with an optional report's lines drawn as its header, or a distributable
 * item that is either of these. Each path sets DisplayState to GeneratingReport and builds the
 * document. Display then hands the printing system to the control, hides the disabled commands and
 * sets DisplayingReport. EmailReport exports the printing system on display to PDF and sends it
 * through the work item's messaging service.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>
    /// The print preview: shows a report's document (or a printable component's, under a report as its header)
    /// with the preview commands the caller leaves enabled, and e-mails it as a PDF through the messaging service.
    /// </summary>
    public class PrintPreviewView : BaseView, IPrintPreviewView
    {
        private readonly PrintControl printControl;
        /// <summary>
        /// Kept so the list is applied again to every printing system that is later displayed; it
        /// may be set before any document is open.
        /// </summary>
        private IList<PrintingSystemCommand> disabledCommands;

        public PrintPreviewView()
        {
            printControl = new PrintControl { Dock = DockStyle.Fill };
            Controls.Add(printControl);
            AllowClose = true;
        }

        public XtraReport Report { get; private set; }

        /// <summary>The preview's page of the shell's ribbon, which the hosting view shows while it previews.</summary>
        public DevExpress.XtraBars.Ribbon.RibbonPage RibbonPage { get; } = new DevExpress.XtraBars.Ribbon.RibbonPage { Text = "Print Preview" };

        public bool AllowClose { get; set; }

        public PrintPreviewDisplayState DisplayState { get; set; }

        public PrintingSystemBase PrintingSystem
        {
            get { return printControl.PrintingSystem; }
        }

        /// <summary>The preview commands that are hidden.</summary>
        public IList<PrintingSystemCommand> DisabledCommands
        {
            get { return disabledCommands; }
            set
            {
                disabledCommands = value;
                // Takes effect at once when a document is already shown; otherwise Display applies
                // it later.
                ApplyDisabledCommands();
            }
        }

        public void OpenReport(XtraReport report)
        {
            Report = report;
            DisplayState = PrintPreviewDisplayState.GeneratingReport;
            report.CreateDocument();
            Display(report.PrintingSystem);
        }

        public void OpenReport(IPrintable body, XtraReport header)
        {
            // The header report, possibly null, is what Report returns and what names the e-mailed
            // PDF.
            Report = header;
            DisplayState = PrintPreviewDisplayState.GeneratingReport;
            // A new PrintingSystem on each call, so each opened component gets a document of its
            // own.
            PrintableComponentLink link = new PrintableComponentLink { Component = body, PrintingSystemBase = new PrintingSystem() };
            if (header != null)
            {
                header.CreateDocument();
                link.CreateReportHeaderArea += (s, e) =>
                {
                    // Every line of every page of the generated header is drawn into the link's
                    // report header area, in page order.
                    foreach (string line in header.Pages.SelectMany(p => p.Lines))
                    {
                        e.Graph.DrawString(line, System.Drawing.Color.Black, System.Drawing.RectangleF.Empty, BorderSide.None);
                    }
                };
            }
            link.CreateDocument();
            Display(link.PrintingSystemBase);
        }

        /// <summary>Shows what the item distributes: a report, or a printable component.</summary>
        public void OpenReport(IDistributableItem item)
        {
            // Anything that isn't an XtraReport is treated as an IPrintable and shown without a
            // header.
            if (item.Distributable is XtraReport)
            {
                OpenReport((XtraReport)item.Distributable);
            }
            else
            {
                OpenReport((IPrintable)item.Distributable, null);
            }
        }

        /// <summary>Sends the message with the previewed document attached as a PDF.</summary>
        public void EmailReport(EMailMessage eMailMessage)
        {
            using (MemoryStream pdf = new MemoryStream())
            {
                PrintingSystem.ExportToPdf(pdf);
                // A message without an attachment list gets one; attachments already present are
                // kept and the PDF is added after them.
                if (eMailMessage.Attachments == null)
                {
                    eMailMessage.Attachments = new List<EMailMessageAttachment>();
                }
                // Named after the report, e.g. a report named Invoice gives "Invoice.pdf"; with no
                // report or an empty name the file is "Report.pdf".
                eMailMessage.Attachments.Add(new EMailMessageAttachment
                {
                    Name = (Report == null || string.IsNullOrEmpty(Report.Name) ? "Report" : Report.Name) + ".pdf",
                    Content = pdf.ToArray()
                });
            }
            // Passing true requires the messaging service to be registered rather than giving back
            // null.
            WorkItem.Services.Get<IMessagingService>(true).SendMail(eMailMessage);
        }

        private void Display(PrintingSystemBase printingSystem)
        {
            printControl.PrintingSystem = printingSystem;
            ApplyDisabledCommands();
            DisplayState = PrintPreviewDisplayState.DisplayingReport;
        }

        private void ApplyDisabledCommands()
        {
            // Nothing is hidden until both a printing system and a list exist, and whichever of
            // the two arrives second triggers it.
            if (PrintingSystem == null || disabledCommands == null)
            {
                return;
            }
            foreach (PrintingSystemCommand command in disabledCommands)
            {
                PrintingSystem.SetCommandVisibility(command, CommandVisibility.None);
            }
        }
    }
}
