/*
 * Print preview and printing for one or several report objects. The preview overloads vary in an
 * optional email message, print setup, target workspace, close callback and preview options.
 * PrintAll prints a set of reports, and MergeReport combines several reports under one document
 * name into a single object.
 */
#region using...

using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI.Services;

using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI.SmartParts;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IPrintingService
    {
        void ShowPrintPreview(string documentName, object report, EMailMessage eMailMessage = null);

        /// <summary>
        /// Only the first overload can be called with just a name and a report, because onClosed
        /// here and printSetup below are required. So such a call binds to the first overload.
        /// </summary>
        void ShowPrintPreview(string documentName, object report, Action<object> onClosed, EMailMessage eMailMessage = null);

        void ShowPrintPreview(string documentName, object report, PrintSetupInfo printSetup);

        void ShowPrintPreview(string documentName, object[] reports);

        /// <summary>
        /// The overloads that take an IWorkspace show the preview inside that workspace.
        /// </summary>
        void ShowPrintPreview(string documentName, object report, IWorkspace workspace);

        void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace);

        void ShowPrintPreview(string documentName, object report, IWorkspace workspace, Action<object> onClosed);

        void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace, Action<object> onClosed);

        void ShowPrintPreview(string documentName, object[] reports, IWorkspace workspace, PreviewOptions options);

        void PrintAll(object[] report);

        object MergeReport(string documentName, object[] reports);
    }
}
