/*
 * Opens a non-modal 800x600 print preview window for a report inside the given workspace, choosing
 * how to load the report by its runtime type, and ties cleanup to the window's lifetime.
 * LoadSmartParts must run first, because it creates the view that EmailReport uses and stores the
 * report and callback that DisposeSmartParts later invokes. When the hosting form is disposed, the
 * view is removed from the work item and DisposeSmartParts runs the caller's callback with the
 * report and then disposes the view.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.Infrastructure.Resources;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public class PrintPreviewController : WorkItemController
    {
        /// <summary>
        /// Holds the caller's callback combined with an appended handler that disposes the view;
        /// DisposeSmartParts invokes it with the stored report.
        /// </summary>
        internal Action<object> onWindowDisposed;
        internal object report;

        private PrintPreviewView view;

        public PrintPreviewController()
            : base()
        {
        }

        public void LoadSmartParts(string documentName, object report, PrintSetupInfo setupInfo, IWorkspace workspace, IList<PrintingSystemCommand> disabledCommands, Action<object> onWindowDisposed)
        {
            view = WorkItem.SmartParts.AddNew<PrintPreviewView>();

            System.Drawing.Icon icon;
            ISmartPartInfo info;
            System.Windows.Forms.Form frm;

            // An object matching more than one of these types is handled by the first matching
            // branch, so the order of these checks matters.
            if (report is XtraReport)
            {
                view.OpenReport((XtraReport)report);
            }
            else if (report is IPrintable)
            {
                // A null setup info gives no header, and a header that is not an XtraReport
                // reaches OpenReport as null through the as-cast.
                object header = setupInfo != null ? setupInfo.Header : null;
                view.OpenReport((IPrintable)report, header as XtraReport);
            }
            else if (report is IDistributableItem)
            {
                IDistributableItem printable = (IDistributableItem)report;
                view.OpenReport(printable);
            }
            else
            {
                throw new NotSupportedException(string.Format("This printing service does not support object type {0}.", report.GetType().FullName));
            }

            view.DisabledCommands = disabledCommands;

            this.onWindowDisposed = onWindowDisposed;
            // Appended after the caller's delegate, so the caller receives the report before the
            // view is disposed.
            this.onWindowDisposed += o =>
            {
                view.Dispose();
            };

            this.report = report;
            icon = System.Drawing.Icon.FromHandle(IconResources.Print_16.GetHicon());
            info = new XtraWindowSmartPartInfo()
            {
                Title = documentName,
                Modal = false,
                Icon = icon,
                Width = 800,
                Height = 600
            };
            workspace.Show(view, info);
            icon.Dispose();

            frm = view.FindForm();
            // Cleanup is wired to the form's disposal only when the view sits in a form after
            // Show; otherwise nothing here calls DisposeSmartParts.
            if (frm != null)
            {
                frm.Disposed += (object e, EventArgs s) =>
                {
                    WorkItem.SmartParts.Remove(view);
                    DisposeSmartParts();
                };
            }
        }

        public void EmailReport(EMailMessage eMailMessage)
        {
            view.EmailReport(eMailMessage);
        }

        public void DisposeSmartParts()
        {
            if (onWindowDisposed != null)
            {
                onWindowDisposed(report);
            }
        }

    }


}
