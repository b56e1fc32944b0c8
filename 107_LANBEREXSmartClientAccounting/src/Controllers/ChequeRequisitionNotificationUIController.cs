/*
 * Builds the notification menu for one cheque requisition and carries out the chosen action. The
 * constructor creates four menu items, each bound to a private handler. GetActions and
 * ShouldDismiss decide from the requisition passed in at construction. Approve saves a status
 * change through the accounting service and shows the printable form. Reject and Issue open the
 * edit view with a target status. Open reloads the requisition and routes it by its current
 * status.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using IxmeVex.Infrastructure.Client.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class ChequeRequisitionNotificationUIController : NotificationUIController
    {
        /// <summary>
        /// Snapshot given at construction; GetActions and ShouldDismiss read its Status and
        /// LastUpdatedOn, so they reflect that moment, whereas OnOpen fetches the current
        /// requisition from the service.
        /// </summary>
        private UIChequeRequisition _uiChequeReq;

        /// <summary>
        /// Created once in the constructor and reused, so GetOpenAction and GetActions hand back
        /// the same instances on every call.
        /// </summary>
        private ActionMenuItem approveAction, rejectAction, issueAction, openAction;

        public ChequeRequisitionNotificationUIController(UIChequeRequisition cr)
        {
            _uiChequeReq = cr;
            approveAction = new ActionMenuItem { ActionName = "Approve", Action = OnApprove, Glyph = Properties.Resources.ChequeRequisition_Approve_16 };
            rejectAction = new ActionMenuItem { ActionName = "Reject", Action = OnReject, Glyph = Properties.Resources.ChequeRequisition_Reject_16 };
            issueAction = new ActionMenuItem { ActionName = "Issue", Action = OnIssue, Glyph = Properties.Resources.ChequeRequisition_Issue_16 };
            openAction = new ActionMenuItem { ActionName = "Open", Action = OnOpen, Glyph = Properties.Resources.ChequeRequisition_Edit_16 };
        }

        public override ActionMenuItem GetOpenAction(IxmeVex.Infrastructure.Client.Interface.UINotification notification)
        {
            return openAction;
        }

        public override IList<ActionMenuItem> GetActions(IxmeVex.Infrastructure.Client.Interface.UINotification instance)
        {
            // Approved offers Issue and Reject, and Pending offers Approve. Any other status, such
            // as Issued or Rejected, gets an empty array rather than null.
            if (_uiChequeReq.Status == (int)ChequeRequisitionStatus.Approved)
                return new ActionMenuItem[] { issueAction, rejectAction };
            if (_uiChequeReq.Status == (int)ChequeRequisitionStatus.Pending)
                return new ActionMenuItem[] { approveAction };
            if (_uiChequeReq.Status == (int)ChequeRequisitionStatus.Pending)
                return new ActionMenuItem[] { approveAction, rejectAction };
            return new ActionMenuItem[0];
        }

        public override bool CanOpen
        {
            get { return true; }
        }

        public override bool CanDismiss
        {
            get { return true; }
        }

        public override bool ShouldDismiss
        {
            // True only for Issued or Rejected requisitions once
            // DateUtils.AddWeekday(LastUpdatedOn, 1) is earlier than the current UTC time, so
            // finished items linger about a working day before dismissal.
            get { return (_uiChequeReq.Status == (int)ChequeRequisitionStatus.Issued || _uiChequeReq.Status == (int)ChequeRequisitionStatus.Rejected) && DateUtils.AddWeekday(_uiChequeReq.LastUpdatedOn, 1) < DateTime.UtcNow; }
        }

        private void OnApprove(UINotification notification)
        {
            // Approval is saved here directly as a status change, with no form. The aggregate the
            // service returns is translated to the domain type and wrapped for the report, so the
            // preview prints the saved requisition.
            var chequeReq = AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
            {
                Action = ChequeRequisitionAction.StatusChange,
                ChequeRequisitionID = notification.SubjectID.Value,
                Status = ChequeRequisitionStatus.Approved,
            });

            var report = ReportRegistryService.CreateReport<ChequeRequisitionFormReport>("report://Accounting/ChequeRequisitionForm");
            report.SetData(new ChequeRequisitionFormReportData
            {
                ChequeRequisition = new UIChequeRequisition(EntityTxService.Translate<ChequeRequisition>(chequeReq), WorkItem),
            });
            PrintingService.ShowPrintPreview("Payment Requisitions Forms", report);
        }

        /// <summary>
        /// Reject opens the edit view in a new child work item with Rejected as the target status,
        /// so rejection goes through the form rather than being saved here.
        /// </summary>
        private void OnReject(UINotification notification)
        {
            var root = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var chequeReqView = root.SmartParts.AddNew<ChequeRequisitionEditView>();
            root.Workspaces["MainWorkspace"].Show(chequeReqView, new RibbonWindowSmartPartInfo("Edit Requisition", ""));
            chequeReqView.LoadForStatusChange(notification.SubjectID.Value, ChequeRequisitionStatus.Rejected);
        }

        private void OnOpen(UINotification notification)
        {
            // The child work item and view are created before the status is known; for Issued or
            // Rejected the view is never shown and the requisition list action runs instead.
            var chequeReqEditWorkItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var chequeReqView = chequeReqEditWorkItem.SmartParts.AddNew<ChequeRequisitionEditView>();
            // Single throws if the service returns no requisition or more than one for the ID.
            var chequeReq = new UIChequeRequisition(EntityTxService.Translate<ChequeRequisition>(AccountingService.GetChequeRequisitions(new[] { notification.SubjectID.Value }).Single()), WorkItem);

            if (chequeReq.Status == (int)ChequeRequisitionStatus.Issued || chequeReq.Status == (int)ChequeRequisitionStatus.Rejected)
            {
                ActionCatalogService.Execute("O:Accounting.ListChequeRequisition", WorkItem, this, null);
                return;
            }
            chequeReqEditWorkItem.Workspaces["MainWorkspace"].Show(chequeReqView, new RibbonWindowSmartPartInfo("Modify Requisition", ""));

            // Pending opens for full editing; any other status reaching here, e.g. Approved, loads
            // for a status change with its current status as the target.
            if (chequeReq.Status == (int)ChequeRequisitionStatus.Pending)
            {
                chequeReqView.LoadForEdit(chequeReq.ChequeRequisitionID);
            }
            else
            {
                chequeReqView.LoadForStatusChange(chequeReq.ChequeRequisitionID, (ChequeRequisitionStatus)chequeReq.Status);
            }
        }

        private void OnIssue(UINotification notification)
        {
            var root = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var chequeReqView = root.SmartParts.AddNew<ChequeRequisitionEditView>();
            root.Workspaces["MainWorkspace"].Show(chequeReqView, new RibbonWindowSmartPartInfo("Edit Requisition", ""));
            // Mirrors OnReject with Issued as the target status, so issuing is also completed in
            // the form.
            chequeReqView.LoadForStatusChange(notification.SubjectID.Value, ChequeRequisitionStatus.Issued);
        }

        /// <summary>
        /// These properties are filled by CompositeUI injection; each handler uses them and assumes
        /// they were set before an action runs.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalogService { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTxService { get; set; }
    }
}
