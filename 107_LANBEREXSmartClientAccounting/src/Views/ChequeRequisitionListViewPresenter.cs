/*
 * Presenter for a payment requisition list. It loads requisitions matching the search criteria and
 * pushes them to the view. The list is narrowed to the current matter, and to the user's own
 * requests when they lack approve, issue and modify-all permission. Cancel, approve, release and
 * mark-as-issued each save a status change per requisition on a background thread, one after
 * another, then reload. Modify, reject and single issue instead open ChequeRequisitionEditView in
 * a new child work item. The matter context arrives through an event and drives both the view mode
 * and the permission checks. ReloadData writes into serviceCriteria, which only LoadData sets, so
 * LoadData has to run first.
 */
#region

using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;
using DistributionItemArgKey = LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionItemArgKey;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class ChequeRequisitionListViewPresenter : BaseAccountingPresenter<IChequeRequisitionListView>
    {
        /// <summary>
        /// Matter the list is scoped to, set only by the matter-changed event and null when none
        /// has arrived; it picks the view mode, feeds the payment permission checks and pins
        /// MatterID on every reload.
        /// </summary>
        private FormattedMatter contextMatter;
        /// <summary>
        /// Service criteria built by LoadData; ReloadData mutates it in place, so MatterID and
        /// RequesterEmployeeID stay set for later reloads.
        /// </summary>
        private ChequeRequisitionCriteria serviceCriteria;
        /// <summary>
        /// Last list shown in the view; PrintList returns early while it is null and fills
        /// Requester and Approver on these same objects.
        /// </summary>
        private IList<UIChequeRequisition> _requisitions;

        /// <summary>
        /// Loaded once in OnViewSet; ApproveRequisitions reads DefaultChequeFormPrintStage from it
        /// to decide whether forms are printed on approval.
        /// </summary>
        private AccountingConfig aConfig;
        /// <summary>
        /// Used as the print preview title and as the distributable type name for printed forms.
        /// </summary>
        private const string  FormName = "Payment Requisitions Form";

        protected override void OnViewSet()
        {
            base.OnViewSet();
            // Lookups come from the two status and type enums plus every employee returned by an
            // empty search criteria.
            View.OnUpdateLookUp(EnumUtils.ToBindingList<ChequeRequisitionType, ChequeRequisitionTypeInfo>(),
                                EnumUtils.ToBindingList<ChequeRequisitionStatus, ChequeRequisitionStatusInfo>(),
                                ModuleServices.FindEmployeesByCriteria(new EmployeeSearchCriteria(), false));
            this.aConfig = this.AccountingService.GetAccountingConfig();
        }

        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // Only stores the matter; nothing is reloaded here, so the next reload or permission
            // check picks it up.
            contextMatter = e.Data;
        }

        [EventSubscription("event://LANBEREX.Accounting/ChequeRequisitionCommitted", ThreadOption.UserInterface)]
        public void OnChequeRequisitionCommitted(object sender, EventArgs<ChequeRequisition> e)
        {
            // The handler runs on the UI thread, so the continuation after ReloadData's background
            // fetch returns there before View.OnUpdateData is called.
            ReloadData();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Hosted mode only when a matter was received before the view became ready; otherwise
            // the standalone manage mode is used.
            View.ListViewMode = contextMatter != null ? ListViewModes.HostedManageMode : ListViewModes.ManageMode;
        }

        public void CreateRequisition()
        {
            // With no matter context the permission check receives a null MatterID.
            if (AccountingService.IsMatterPaymentRequestPermitted(contextMatter?.MatterID))
            {
                // Each editor window gets its own child work item under the root, so its smart
                // parts and services are kept separate from this list.
                var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
                ChequeRequisitionEditView view = workItem.SmartParts.AddNew<ChequeRequisitionEditView>();
                SmartPartInfo windowInfo = new RibbonWindowSmartPartInfo("Create Requisition", "");
                workItem.Workspaces[WorkspaceNames.MainWorkspace].Show(view, windowInfo);
                // The view is shown before CreateNew so the editor is already in the workspace
                // when it is initialised with the matter.
                view.CreateNew(contextMatter, null);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("A restriction is in place preventing the creation of new requisitions for " +
                    contextMatter.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        public async Task CancelRequisitions(UIChequeRequisition[] requisitions)
        {
            // The default button is No, so only an explicit Yes goes on to cancel anything.
            if (MessageBoxService.Show("Are you sure you want to cancel the selected eft requisition?",
                    "Cancel Payment Requisition", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) !=
                DialogResult.Yes)
            {
                return;
            }

            // Saves run one at a time, each awaited on the thread pool; if one throws, the loop
            // and the reload stop, but earlier cancellations stay saved.
            foreach (UIChequeRequisition requisition in requisitions)
            {
                await Task.Run(() =>
                {
                    // Cancelling is a status change to WaitingForCancle, not a removal of the
                    // requisition.
                    return AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
                    {
                        Action = ChequeRequisitionAction.StatusChange,
                        ChequeRequisitionID = requisition.ChequeRequisitionID,
                        Status = ChequeRequisitionStatus.WaitingForCancle,
                    });

                });
            }

            await ReloadData();
        }

        public void RejectRequisition(UIChequeRequisition requisition)
        {
            var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            ChequeRequisitionEditView view = workItem.SmartParts.AddNew<ChequeRequisitionEditView>();
            SmartPartInfo windowInfo = new RibbonWindowSmartPartInfo("Edit Requisition", "");
            workItem.Workspaces[WorkspaceNames.MainWorkspace].Show(view, windowInfo);
            // Rejection is not saved here; the editor is opened in status-change mode with
            // Rejected so the user completes it there.
            view.LoadForStatusChange(requisition.ChequeRequisitionID, ChequeRequisitionStatus.Rejected);
        }

        public async Task ApproveRequisitions(UIChequeRequisition[] requisitions)
        {
            // Unlike cancel, approval checks the matter's payment permission before touching any
            // requisition.
            if (!AccountingService.IsMatterPaymentRequestPermitted(contextMatter?.MatterID))
            {
                System.Windows.Forms.MessageBox.Show("A restriction is in place preventing the approval of requisitions for " +
                    contextMatter.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Holds the translated aggregates returned by each save, so printed forms reflect the
            // saved state rather than the list's copies.
            var results = new List<UIChequeRequisition>();

            foreach (UIChequeRequisition requisition in requisitions)
            {
                ChequeRequisitionAggregate aggregate = await Task.Run(() =>
                     {
                         // Approval moves each requisition to WaitingForIssue.
                         return AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
                         {
                             Action = ChequeRequisitionAction.StatusChange,
                             ChequeRequisitionID = requisition.ChequeRequisitionID,
                             Status = ChequeRequisitionStatus.WaitingForIssue,
                         });

                     });

                results.Add(new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(aggregate), WorkItem));
            }

            // Exact string match: only the value "Approval" prints forms here; any other stage
            // skips printing and just reloads.
            if (this.aConfig.DefaultChequeFormPrintStage == "Approval")
            {
                var reports = new List<ChequeRequisitionFormReport>();

                foreach (UIChequeRequisition result in results)
                {
                    var report = this.ReportRegistryService.CreateReport<ChequeRequisitionFormReport>("report://Accounting/ChequeRequisitionForm");
                    report.SetData(new ChequeRequisitionFormReportData { ChequeRequisition = result });
                    reports.Add(report);
                }

                // All forms for the approved batch are merged into one report, so a single preview
                // shows every page.
                var report1 = this.PrintingService.MergeReport(FormName, reports.ToArray());

                this.PrintingService.ShowPrintPreview(FormName, report1);
            }
            
            
            await this.ReloadData();
        }

        public async Task ReleaseRequisitions(UIChequeRequisition[] requisitions)
        {
            if(!AccountingService.IsMatterPaymentRequestPermitted(contextMatter?.MatterID))
            {
                System.Windows.Forms.MessageBox.Show("A restriction is in place preventing the release of requisitions for " +
                    contextMatter.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            var results = new List<UIChequeRequisition>();

            foreach (UIChequeRequisition requisition in requisitions)
            {
                ChequeRequisitionAggregate aggregate = await Task.Run(() =>
                     {
                         // Release moves each requisition back to Pending.
                         return AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
                         {
                             Action = ChequeRequisitionAction.StatusChange,
                             ChequeRequisitionID = requisition.ChequeRequisitionID,
                             Status = ChequeRequisitionStatus.Pending,
                         });

                     });

                results.Add(new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(aggregate), WorkItem));
            }

            await ReloadData();
        }

        public void PrintRequisition(UIChequeRequisition requisition)
        {
            // Re-fetches the requisition by ID so the form uses current server data; Single throws
            // unless exactly one aggregate comes back.
            var aggregate = AccountingService.GetChequeRequisitions(new long[] { requisition.ChequeRequisitionID }).Single();
            requisition = new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(aggregate), WorkItem);

            // get payment property -- purposeCode
            ILookup<string, string> result = BusinessCoreService.FindPropertyValues(32L).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv))
                                          .ToLookup(v => v.Name, v => v.Value.StringValue);
            // The lookup is keyed by property Name; when the purpose code matches a name, its
            // first Value replaces the code, e.g. a code "A" with an entry named "A" valued
            // "Alpha" prints "Alpha"; an unmatched code prints as null.
            string code = aggregate.Payment.EFTPurposeCode;
            string key = null;
            if (result != null && result.Contains(code))
            {
                key = result[code].First().ToString();
            }
           
            // Only the re-fetched UI object is changed; the aggregate keeps the raw purpose code.
            requisition.Payment.EFTPurposeCode = key;

            var report = this.ReportRegistryService.CreateReport<ChequeRequisitionFormReport>("report://Accounting/ChequeRequisitionForm");
            report.SetData(new ChequeRequisitionFormReportData { ChequeRequisition = requisition });


            // With a matter, the report is wrapped in a distributable item carrying title, matter,
            // client and item type, so the preview can file it against the matter; without one,
            // the bare report is shown.
            if (requisition.Matter != null)
            {
                var item = new GenericDistributableItem { Distributable = report };
                // Title is built as matter display name, type name and ID, e.g. "M1-Cheque
                // Requisition-42".
                item.DistributionArgs[DistributionItemArgKey.DistributableTitle] = requisition.Matter.DisplayName + "-" +
                    requisition.RequisitionTypeName + " Requisition-" + requisition.ChequeRequisitionID;
                item.DistributionArgs[DistributionItemArgKey.MatterID] = requisition.Matter.MatterID;
                item.DistributionArgs[DistributionItemArgKey.ClientID] = requisition.Matter.ClientID;
                item.DistributionArgs[DistributionItemArgKey.DistributableItemType] =
                    DistributionItemType.ChequeRequisition;
                item.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] =
                    FormName;
                this.PrintingService.ShowPrintPreview(FormName, item);
            }
            else
            {
                this.PrintingService.ShowPrintPreview(FormName, report);
            }
        }

        public void IssueCheque(UIChequeRequisition[] requisitions)
        {
            // Exactly one selection opens the editor in Issued status-change mode; zero or several
            // go to the batch action.
            if (requisitions.Length == 1)
            {
                UIChequeRequisition requisition = requisitions[0];
                var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
                ChequeRequisitionEditView view = workItem.SmartParts.AddNew<ChequeRequisitionEditView>();
                SmartPartInfo windowInfo = new RibbonWindowSmartPartInfo("Edit Requisition", "");
                workItem.Workspaces[WorkspaceNames.MainWorkspace].Show(view, windowInfo);
                view.LoadForStatusChange(requisition.ChequeRequisitionID, ChequeRequisitionStatus.Issued);
            }
            else
            {
                IssueMultipleCheques(requisitions);
            }
        }

        private void IssueMultipleCheques(UIChequeRequisition[] requisitions)
        {
            // Runs the batch issue action against the parent work item, passing the whole array as
            // the target.
            ActionCatalog.Execute("O:Accounting.IssueChequeRequisitions", WorkItem.Parent, this, new IssueChequesRequisitionTarget
            {
                Requisitions = requisitions,
            });
        }

        public void LoadData(ChequeRequisitionSearchCriteria criteria)
        {
            // Replaces the criteria entirely, dropping any matter or requester restriction set by
            // earlier reloads; the reload is started without awaiting it.
            this.serviceCriteria = criteria.GetServiceCriteria();
            this.ReloadData();
        }

        public async Task ReloadData()
        {
            if (contextMatter != null)
            {
                // The matter context overrides any matter chosen in the search criteria on every
                // reload.
                serviceCriteria.MatterID = contextMatter.MatterID;
            }

            // If the user doesn't have permission to see all or print
            // Only display the requests that they have requested
            if (!new ChequeRequisitionPermission { CanApprove = true }.IsGranted())
            {
                if (!new ChequeRequisitionPermission { CanIssue = true }.IsGranted())
                {
                    if (!new ChequeRequisitionPermission { CanModifyAll = true }.IsGranted())
                    {

                        // The requester filter is applied only when all three permissions are
                        // denied.
                        serviceCriteria.RequesterEmployeeID = BDIdentity.GetCurrent().Employee.EmployeeID;
                    }
                }
            }
            
            // The search runs on the thread pool so the UI stays responsive; the paged result is
            // translated below.
            PagedList<ChequeRequisitionSimpleAggregate> aggregates =  await Task.Run(() =>
                    {
                        return AccountingService.FindChequeRequisition(serviceCriteria);
                    });
            
            _requisitions =
                aggregates.Select(ra => new UIChequeRequisition(EntityTranslatorService.Translate<ChequeRequisition>(ra), WorkItem)).ToList();

            // Blank or whitespace storage IDs become null, so the view sees a single "no
            // attachment" value.
            _requisitions.ForEach(r => { r.StorageID = string.IsNullOrWhiteSpace(r.StorageID) ? null : r.StorageID; });

            // The view receives the same list instance that PrintList later enriches.
            View.OnUpdateData(_requisitions);
        }

        public async Task MarkAsIssued(IList<UIChequeRequisition> requisitions)
        {
            // will issue all items in list
            foreach (UIChequeRequisition requisition in requisitions)
            {
                // Unlike IssueCheque, this sets Issued directly with no editor and no
                // confirmation, one save at a time.
                await Task.Run(() =>
                     {
                         return AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
                         {
                             Action = ChequeRequisitionAction.StatusChange,
                             ChequeRequisitionID = requisition.ChequeRequisitionID,
                             Status = ChequeRequisitionStatus.Issued,
                         });

                     });
            }

            await ReloadData();
        }

        public void ModifyRequisition(UIChequeRequisition requisition)
        {
            // Same permission gate as create; the editor opens in full edit mode by ID.
            if (AccountingService.IsMatterPaymentRequestPermitted(contextMatter?.MatterID))
            {
                var workItem = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
                ChequeRequisitionEditView view = workItem.SmartParts.AddNew<ChequeRequisitionEditView>();
                SmartPartInfo windowInfo = new RibbonWindowSmartPartInfo("Modify Requisition", "");
                workItem.Workspaces[WorkspaceNames.MainWorkspace].Show(view, windowInfo);
                view.LoadForEdit(requisition.ChequeRequisitionID);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("A restriction is in place preventing the modification of requisitions for " +
                    contextMatter.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void PrintList()
        {
            if (_requisitions == null)
            {
                return;
            }

            // Employees keyed by EmployeeID; every RequesterID and any ApproverID must be in this
            // result, or the dictionary indexer throws.
            Dictionary<long, FormattedEmployee> requestors = ModuleServices.FindEmployeesByCriteria(new EmployeeSearchCriteria(), false)
                .ToDictionary(em => em.EmployeeID);

            foreach (UIChequeRequisition requisition in _requisitions)
            {
                // Sets Requester and Approver on the cached objects themselves, so they remain set
                // after printing.
                requisition.Requester = requestors[requisition.RequesterID].Inner;
                if (requisition.ApproverID.HasValue)
                {
                    requisition.Approver = requestors[requisition.ApproverID.Value].Inner;
                }
            }

            var report = this.ReportRegistryService.CreateReport<ChequeRequisitionListReport>("report://Accounting/ChequeRequisitionList");
            // The report gets a BindingList wrapper over the cached list.
            report.SetData(new ChequeRequisitionListReportData { Requisitions = new BindingList<UIChequeRequisition>(_requisitions) });

            this.PrintingService.ShowPrintPreview("Payment Requisition List", report);
        }

        public void OpenMatter(UIChequeRequisition selected)
        {
            // A missing selection or a requisition without a matter returns quietly instead of
            // opening anything.
            if (selected == null)
            {
                return;
            }

            if (selected.Matter == null)
            {
                return;
            }

            // Runs the edit-matter action against this work item, passing only the matter ID.
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, selected.Matter.MatterID);
        }

        public void OpenAttachment(Uri remoteFilePath)
        {
            // A remote path that does not exist returns without downloading or showing anything.
            if (!StorageService.Exists(remoteFilePath))
            {
                return;
            }

            RemoteFileInfo file = StorageService.Download(new TransferRequest { Location = remoteFilePath });
            // A new GUID folder under the temp path for each open keeps same-named attachments
            // from overwriting each other; this method never removes it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // GetFileName strips any directory part of the stored name; an empty result falls back
            // to the fixed name "attatchment".
            string fileName = Path.GetFileName(file.FileName);
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = "attatchment";
            }

            string filepath = Path.Combine(dir, fileName);

            // Obligatory File name too long exception
            try
            {
                // On PathTooLongException the file is written again under the fallback name with
                // the original extension, e.g. "report.pdf" becomes "attatchment.pdf"; other
                // exceptions propagate.
                File.WriteAllBytes(filepath, file.Data);
            }
            catch (PathTooLongException)
            {
                filepath = Path.Combine(dir, "attatchment" + Path.GetExtension(fileName));
                File.WriteAllBytes(filepath, file.Data);
            }

            if (File.Exists(filepath))
            {
                // Process.Start on a file path opens it with the application associated with its
                // extension.
                System.Diagnostics.Process.Start(filepath);
            }
        }
    }
}
