/*
 * Presenter for the matter edit view. CreateMatter or EditMatter stores a FormattedMatter in the
 * shared matter field and pushes it to the view. SaveMatter, ManagePermission and
 * PrintFileCoverSheet then all act on that field, so one of the first two must run before them.
 * Saving fires a committing event that can cancel with error messages, then a commit event whose
 * handlers can veto or replace the matter, then committed events, then reloads rules alerts.
 * Client summaries and alerts load on background tasks, and their continuations update the view
 * through the synchronization context captured at the call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Events;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.EvlaLin.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.BusinessCore.Client.Properties;
using IxmeVex.Jalravel.Interface.Services;
using Task = System.Threading.Tasks.Task;
using MatterCommittingEventArgs = LANBEREX.SmartClient.BusinessCore.BusinessEntities.MatterCommittingEventArgs;

namespace IxmeVex.BusinessCore.Client.Views
{
    public class IntegratedMatterEditViewPresenter : SmartClientPresenter<IIntegratedMatterEditView>
    {
        /// <summary>
        /// The matter currently being edited. NotifyMatterCommit can swap it for the instance that
        /// commit handlers return.
        /// </summary>
        private FormattedMatter matter;
        /// <summary>
        /// Alert text for the matter, set only by EditMatter when an alert descriptor is supplied.
        /// </summary>
        private string alert;

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #region Create Matter

        /// <summary>
        /// Prepares to create matter.
        /// </summary>
        public void CreateMatter(long? c1ClientId)
        {
            matter = new FormattedMatter(new Matter());
            // Without a client ID the new matter is left with no client.
            if (c1ClientId != null)
            {
                matter.Client = BusinessCoreClientService.GetClientByID(c1ClientId.Value);
            }

            // Listeners receive the changed event before the view is updated with the new matter.
            NotifyMatterChanged();
            View.OnUpdateData(matter);
        }

        #endregion

        #region Edit Matter

        /// <summary>
        /// Prepares to edit matter.
        /// </summary>
        public void EditMatter(MatterEditWorkItemArgs args)
        {
            try
            {
                // If C1MatterID is null, .Value throws InvalidOperationException inside this try.
                // That error is reported and rethrown just like a load failure.
                matter = BusinessCoreClientService.GetMatterByIDForEditing(args.C1MatterID.Value);
            }
            catch (Exception ex)
            {
                ShowMessageDialog("Cannot open matter: " + ex.Message, "Matter Editor", MessageBoxIcon.Error, MessageBoxButtons.OK);
                // Rethrowing skips the rest of EditMatter. Because the assignment never completed,
                // matter keeps its previous value.
                throw;
            }

            // Unlike in SaveMatter, a failure here is not caught and ends EditMatter.
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<MatterSimpleAggregate>(matter.Inner),
                fc => fc.Matter.MatterID);

            View.OnUpdateData(matter);

            if (args.OEMatterInfoDesc != null)
            {
                // An empty or whitespace result shows no dialog. Otherwise the dialog title is the
                // domain name followed by ": Alert".
                this.alert = CMS.Business.DataDriven.EntityUtil.Instance.Alert(args.OEMatterInfoDesc);
                if (!string.IsNullOrWhiteSpace(this.alert))
                {
                    ShowMessageDialog(alert, string.Format("{0}: Alert", CMS.Business.Domain.DomainManager.Instance.Domain), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                }
            }

            if (args.OEClientInfoDesc != null)
            {
                CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor entityInfoDesc = null;
                // The task writes the captured local entityInfoDesc, and the continuation reads it
                // only after the task has finished.
                Task.Factory.StartNew(() => entityInfoDesc = BusinessCoreClientService.GetClientSummary(args.OEClientInfoDesc))
                    .ContinueWith(t =>
                    {
                        // A faulted summary load is dropped silently and the view keeps its
                        // current summary.
                        if (t.Exception != null)
                        {
                            return;
                        }

                        object summaryValue;
                        // This continuation runs on the UI synchronization context, so the view is
                        // updated on the UI thread.
                        if (entityInfoDesc.SummaryAttributes.TryGetValue(DocEntityConstants.Summary, out summaryValue))
                        {
                            // The "as" cast passes null if the summary value is not a string.
                            View.OnUpdateData(summaryValue as string);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Alerts arrive later, after EditMatter has already returned.
            LoadMatterAlerts(args.C1MatterID.Value);

            NotifyMatterChanged();
        }

        #endregion

        private void LoadMatterAlerts(long matterID)
        {
            // FindAlerts runs on the thread pool. The continuation uses the synchronization
            // context current at this call, so the method must be called from the UI thread, where
            // such a context exists.
            Task.Run(() => RulesService.FindAlerts(new ConditionArgs { TargetType = "Matter", TargetID = matterID })).ContinueWith(t =>
            {
                View.OnUpdateData(t.Result, string.Empty);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #region SaveMatter

        /// <summary>
        /// Saves the matter.
        /// </summary>
        public bool SaveMatter()
        {
            // Captured before the commit, because commit handlers may replace matter with a saved
            // instance that already has an ID. A MatterID of 0 counts as new.
            bool isNew = (matter.MatterID == 0);

            var committingArgs = new MatterCommittingEventArgs(matter);
            // Handlers raised here may set Cancel and add ErrorMessages, which are read as soon as
            // Fire returns.
            NotifyMatterCommitting(committingArgs);

            if (committingArgs.Cancel)
            {
                // Each error goes on its own tab-indented line. For errors "A" and "B" the message
                // ends with "saving.\n\tA\n\tB".
                ShowMessageDialog("Cannot save matter. Please correct the following before saving.\n\t" +
                    string.Join("\n\t", committingArgs.ErrorMessages), "Matter Editor", MessageBoxButtons.OK);
                return false;
            }

            // Returns false when any commit handler cleared Handled; in that case the save stops
            // here.
            bool success = NotifyMatterCommit();
            if (!success)
            {
                MessageBox.Show(
                    "The matter was not saved. Please correct the validation errors and try again.",
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }

            // Committed events fire only after a successful commit, using the possibly replaced
            // matter.
            NotifyMatterCommitted(isNew);

            // Failures while recording recent use are swallowed so that the save still reports
            // success.
            try
            {
                SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<MatterSimpleAggregate>(matter.Inner),
                    mt => mt.Matter.MatterID);
            }
            catch
            {
                //ignore it
            }

            View.OnUpdateData(matter);

            //Load the Alerts on reflect the most recent set of the alerts
            if (matter != null && matter.MatterID != 0)
            {
                LoadMatterAlerts(matter.MatterID);
            }

            // The changed event fires last, after the view and the work item ID already reflect
            // the saved matter.
            NotifyMatterChanged();

            return true;
        }

        #endregion

        #region ManagePermission

        /// <summary>
        /// Manages the permission.
        /// </summary>
        public  void ManagePermission()
        {
            // The ACL action may change matter.Inner.ACLGuid in place, so the value is read both
            // before and after it runs.
            var oldACLGuid = matter.Inner.ACLGuid;

            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, new ACLConfigTarget()
            {
                Resource = matter.Inner,
                Operations = typeof(MatterOperations)
            });

            var newACLGuid = matter.Inner.ACLGuid;

            // The ACL is saved only when the GUID changed and the new one is not Guid.Empty.
            // Cancelling the dialog therefore saves nothing.
            if (newACLGuid != oldACLGuid && newACLGuid.Value != Guid.Empty)
            {
                // The update carries only the matter ID and the new ACL GUID.
                BusinessCoreService.SaveMatterUpdate(new LANBEREX.BusinessCore.Interface.DataTypes.MatterUpdateSimpleAggregate()
                {
                    MatterID = matter.MatterID,
                    ACLGuid = newACLGuid
                });
            }
        }

        #endregion

        #region PrintFileCoverSheet

        /// <summary>
        /// Print file cover sheet.
        /// </summary>
        public void PrintFileCoverSheet()
        {
            var context = new ReportContext();
            // DivisionID is placed in the report context before the report is created from it.
            context.State["DivisionID"] = matter.DivisionID;
            var report = ReportRegistryService.CreateReport<FileCoverSheetReport>("report://LANBEREX.SmartClient.BusinessCore/FileCoverSheet", context);
            report.SetData(matter);

            if (matter != null)
            {
                var item = new GenericDistributableItem()
                {
                    Distributable = report
                };

                // The keys are literal strings and consumers must use the same text. With
                // DisplayName "Estate" and MatterNumber "1001", the title becomes "Estate-File
                // Cover Sheet (1001)".
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] =
                    string.Concat(matter.DisplayName, "-", "File Cover Sheet", " (", matter.MatterNumber, ")");
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matter.MatterID;
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matter.ClientID;
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet";
                item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "File Cover Sheet";

                // The preview window is titled, for example, "File Cover Sheet (1001)".
                PrintingService.ShowPrintPreview(string.Concat("File Cover Sheet", " (", matter.MatterNumber, ")"), item);
            }
            else
            {
                PrintingService.ShowPrintPreview(string.Concat("File Cover Sheet", " (", matter.MatterNumber, ")"), report);
            }
        }

        #endregion

        #region Event Notifications

        /// <summary>
        /// Notifies that the matter edit is committing.
        /// </summary>
        private void NotifyMatterCommitting(MatterCommittingEventArgs args)
        {
            // Published to descendant work items. The args instance is shared, so every handler
            // can add to the same error list.
            WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitting"].Fire(this, args,
                WorkItem, PublicationScope.Descendants);
        }

        /// <summary>
        /// Notifies that the Matter is being committed.
        /// </summary>
        private bool NotifyMatterCommit()
        {
            // Handled starts as true. Any handler can veto the commit by setting it to false, and
            // can put a replacement matter in State.
            var args = new CommitEventArgs<FormattedMatter>(matter)
            {
                Handled = true
            };

            // Scoped to this work item only, unlike the other matter edit events, which reach
            // descendants.
            WorkItem.EventTopics["BusinessCore.MatterEditMatterCommit"].Fire(this, args, WorkItem,
                PublicationScope.WorkItem);

            if (!args.Handled)
            {
                return false;
            }

            // The matter that handlers leave in State becomes the presenter's matter, for example
            // a saved copy that now carries its ID.
            matter = args.State;
            return true;
        }

        /// <summary>
        /// Notifies that the matter changed.
        /// </summary>
        private void NotifyMatterChanged()
        {
            WorkItem.EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(this,
                new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(matter), WorkItem,
                PublicationScope.Descendants);
        }


        /// <summary>
        /// Notifies that the Matter has been committed.
        /// </summary>
        /// <param name="creatingNew">Whether or not the Matter was new.</param>
        private void NotifyMatterCommitted(bool creatingNew)
        {
            // update work item...
            var newWorkItemId = string.Format("workitem://BusinessCore/EditMatter/{0}", matter.MatterID);
            if (WorkItem.ID != newWorkItemId)
            {
                WorkItem.ID = newWorkItemId;
            }

            WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitted"].Fire(this,
                new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(matter), WorkItem,
                PublicationScope.Descendants);
            // Global publication with no work item, so listeners outside this editor learn whether
            // the matter was Created or Updated.
            WorkItem.EventTopics["event://LANBEREX.BusinessCore/MatterCommitted"].Fire(this,
                new MatterCommittedEventArgs(
                    creatingNew ? ChangedEventType.Created : ChangedEventType.Updated,
                    EntityTranslatorService.Translate<MatterSimpleAggregate>(matter.Inner)), null, PublicationScope.Global);
        }

        #endregion

        /// <summary>
        /// The services below are injected by the CompositeUI container when the presenter is
        /// built. BusinessCoreService can only be read from this class and its subclasses.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { protected get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }
        
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        [ServiceDependency]
        public IRulesEngine RulesService { get; set; }
    }
}
