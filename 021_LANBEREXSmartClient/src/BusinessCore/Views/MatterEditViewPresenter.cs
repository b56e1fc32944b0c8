/*
 * Presenter for a matter edit view that keeps one FormattedMatter as shared state between the view
 * and the services. When the view is set, it fetches divisions, a category property and
 * matter–employee association types through ExecuteAsync, pushes them to the view and then signals
 * lookupsReady. CreateMatter and LoadMatter wait on that signal before binding their matter, so
 * the view gets its lookups before any data. CommitMatter raises a committing event that can
 * cancel, then a commit event that may take over the save, then saves, refreshes the view, records
 * recent use and raises the committed and changed events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using SmartParts = Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Infrastructure.Module;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Resources;

using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Security;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;

using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Events;
using MatterCommittingEventArgs = LANBEREX.SmartClient.BusinessCore.BusinessEntities.MatterCommittingEventArgs;
using System.Threading;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;


namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class MatterEditViewPresenter : BaseBusinessCorePresenter<IMatterEditView>
    {
        private readonly string LoadNotificationTaskID = Guid.NewGuid().ToString();
        /// <summary>
        /// A fresh ID per presenter instance, passed to ExecuteAsync to identify the load task.
        /// </summary>
        private readonly string LoadMatterTaskID = Guid.NewGuid().ToString();
        private readonly DateTime matterOpenedDateTime = DateTime.Now;

        private FormattedMatter formattedMatter;
        private IClientListView clientListView;
        private IList<UIDivision> divisions;
        private IList<LANBEREX.SmartClient.BusinessCore.BusinessEntities.DirectedAssociationType> matterEmployeeAssociationTypes;
        private UIProperty categoryProperty;
        /// <summary>
        /// Starts unset and is set only after the lookups reach the view. The completion callbacks
        /// of CreateMatter and LoadMatter poll it every 10 ms and bind the matter only after it is
        /// set.
        /// </summary>
        private ManualResetEvent lookupsReady = new ManualResetEvent(false);

        #region Presenter
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
#endregion

            #region View Initialization
        protected override void OnViewSet()
        {
            base.OnViewSet();
            // The first delegate only fetches and fills fields. The second hands the results to
            // the view and then releases waiters.
            ExecuteAsync(
                es =>
                {
                    // Each division returned is wrapped in a UIDivision. CreateMatter later takes
                    // the first one as its default division.
                    this.divisions = BusinessCoreService.FindDivisions(null)
                        .Select(dv => new UIDivision(dv))
                        .ToList();

                    this.categoryProperty = new UIProperty(
                        EntityTranslatorService.Translate<Property>(
                            BusinessCoreService.GetProperty(9L)));
                    // Only association types whose Category is "ME" are kept, each wrapped as a
                    // DirectedAssociationType with false passed in.
                    matterEmployeeAssociationTypes =
                        new List<DirectedAssociationType>(
                            from at in BusinessCoreService.FindAssociationTypes()
                            where at.Category == "ME"
                            select new DirectedAssociationType(at, false));
                },


                es =>
                {
                    this.View.UpdateLookUps(EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>(), divisions, matterEmployeeAssociationTypes, categoryProperty);
                    // Set after UpdateLookUps so that a waiting bind never sees a view without its
                    // lookup lists.
                    this.lookupsReady.Set();
                    
                }, null
            );
        }

        public override void OnCloseView()
        {
            this.CloseView();
        }

        public void CreateMatter()
        {
            this.CreateMatter(null);
        }

        /// <summary>
        /// Builds an empty matter, optionally tied to the given client, and fires the changed event
        /// before the view is bound.
        /// </summary>
        public void CreateMatter(FormattedClient client)
        {
            formattedMatter = new FormattedMatter(new Matter());

            // divisions stays null until the lookup fetch in OnViewSet finishes, so the default
            // division may not be known yet at this point.
            var div = divisions == null ? null : divisions.FirstOrDefault();
            if (div != null)
                formattedMatter.DivisionID = div.DivisionID;

            if (client != null)
                formattedMatter.Client = client;

            formattedMatter.SetMatterProperty(11L, DateTime.Today);
            NotifyMatterChanged();

            ExecuteAsync(delegate(ExecutionState es)
                             {
                             },
                         delegate(ExecutionState es)
                             {
                                 while (!lookupsReady.WaitOne(10)) ;
                                 // Retries the default division after the wait. For example, if
                                 // CreateMatter runs before the lookups arrive, div is null here,
                                 // and it becomes the first loaded division once they do.
                                 if (div == null && divisions != null && (div = divisions.FirstOrDefault()) != null)
                                     formattedMatter.DivisionID = div.DivisionID;
                                 this.View.UpdateData(formattedMatter);
                             }
                );
        }

        public void LoadMatter(long matterId)
        {
            // The work delegate replaces formattedMatter. The completion delegate either reports
            // the error or notifies and then binds.
            base.ExecuteAsync(LoadMatterTaskID, delegate(ExecutionState e)
            {
                this.DoLoadMatter(matterId);
            }
            , delegate(ExecutionState e)
            {
                // On a load error the dialog is shown and the view closed, and nothing is notified
                // or bound.
                if (e.Error != null)
                {
                    this.ShowMessageDialog("Cannot open matter: " + e.Error.Message,
                        "Matter Editor", MessageBoxButtons.OK);
                    this.CloseView();
                    return;
                }
                // Subscribers hear of the loaded matter before the wait for lookups, while the
                // view is bound only after it.
                this.NotifyMatterChanged();
                
                while (!lookupsReady.WaitOne(10)) ;
                this.View.UpdateData(formattedMatter);
                
            }
            );

        }

        /// <summary>
        /// Fetches the editable matter into the shared field, then adds it to the recently used
        /// list, keyed by MatterID.
        /// </summary>
        private void DoLoadMatter(long matterId)
        {
            formattedMatter = ModuleService.GetMatterByIDForEditing(matterId);
            /*recently used*/
            this.SmartClientService.RecordRecentlyUsed<MatterSimpleAggregate>(
                EntityTranslatorService.Translate<MatterSimpleAggregate>(this.formattedMatter.Inner),
                fc => fc.Matter.MatterID);
        }

        public void SetViewReadOnly(bool readOnly)
        {
            IsViewReadOnly = readOnly;
        }

        /// <summary>
        /// Checked by CommitMatter. When true, the save and the view refresh are skipped, but the
        /// committed and changed events still fire.
        /// </summary>
        public bool IsViewReadOnly
        {
            get;
            private set;
        }

        public void OpenClient()
        {
            // Does nothing when no matter is loaded or the matter has no client (ClientID 0).
            if (formattedMatter == null || formattedMatter.ClientID == 0) return;
            ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem, this, formattedMatter.ClientID);
        }

        /// <summary>
        /// Uses the matter number sequence configured for the division. If no division config
        /// matches divisionId, the built-in sequence name below is used instead.
        /// </summary>
        public string PeekNextMatterNumber(long divisionId)
        {
            BusinessDivisionConfig bdConfig = BusinessCoreConfig.Divisions.
                FirstOrDefault(dv => dv.DivisionID == divisionId);
            string seqName = "sequence://SelbeRa/BusinessCore/MatterNumber";
            if (bdConfig != null)
                seqName = bdConfig.MatterNumberSequenceName;
            return BusinessCoreService.PeekNextNumber(seqName);
        }


        /// <summary>
        /// Returns false when a subscriber cancels or the save throws. In both cases the committed
        /// and changed events are not raised.
        /// </summary>
        public bool CommitMatter()
        {
            // Captured before the save, because a MatterID of 0 marks a matter not yet stored and
            // the save may replace formattedMatter.
            bool newCreated = formattedMatter.MatterID == 0;
            MatterCommittingEventArgs eea = new MatterCommittingEventArgs(formattedMatter);
            NotifyMatterCommitting(eea);
            if (eea.Cancel)
            {
                this.ShowMessageDialog(string.Format("{0}{1}",
                    "Cannot save matter. Please correct the following before saving.\n\t",
                    String.Join("\n\t", eea.ErrorMessages)),
                    "Matter Editor", MessageBoxButtons.OK);
                return false;
            }

            if (!IsViewReadOnly)
            {
                // Drops employee rows with no employee chosen (EmployeeID 0). ToList copies them
                // first, so the collection is not changed while it is being enumerated.
                formattedMatter.EmployeeMatters.Where(em => em.EmployeeID == 0).ToList()
                    .ForEach(em => formattedMatter.EmployeeMatters.Remove(em));

                try
                {
                    // A subscriber that sets Handled takes over the save. The service call is then
                    // skipped and formattedMatter is kept as it is.
                    if (!NotifyMatterCommit())
                        formattedMatter = ModuleService.SaveMatter(formattedMatter);
                }
                catch (Exception e)
                {
                    this.MessageBoxService.Show(e.Message, "Save Matter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Rebinds the view with the matter the service returned, so values assigned by the
                // save become visible.
                this.View.UpdateData(formattedMatter);
                try
                {
                    // Any failure here is caught and ignored, so recording recent use cannot turn
                    // a finished save into a failed commit.
                    this.SmartClientService.RecordRecentlyUsed<MatterSimpleAggregate>(
                        EntityTranslatorService.Translate<MatterSimpleAggregate>(this.formattedMatter.Inner),
                        mt => mt.Matter.MatterID);
                }
                catch { }
            }

            NotifyMatterCommitted(newCreated);
            NotifyMatterChanged();
            return true;
        }

        void NotifyMatterChanged()
        {
            base.WorkItem.EventTopics["BusinessCore.MatterEditMatterChanged"]
                .Fire(this, new EventArgs<FormattedMatter>(formattedMatter), WorkItem, PublicationScope.Descendants);
        }

        private void NotifyMatterCommitting(MatterCommittingEventArgs args)
        {
            this.WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitting"].Fire(this, args, WorkItem, PublicationScope.Descendants);
        }

        bool NotifyMatterCommit()
        {
            CommitEventArgs<FormattedMatter> e = new CommitEventArgs<FormattedMatter>(formattedMatter);
            this.WorkItem.EventTopics["BusinessCore.MatterEditMatterCommit"].Fire(this, e, WorkItem, PublicationScope.Descendants);
            return e.Handled;
        }

        void NotifyMatterCommitted(bool creatingNew)
        {
            string workItemId = "workitem://BusinessCore/EditMatter/" + formattedMatter.MatterID;

            if (this.WorkItem.ID != workItemId)
                this.WorkItem.ID = workItemId;

            this.WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitted"]
                .Fire(this, new EventArgs<FormattedMatter>(formattedMatter), WorkItem, PublicationScope.Descendants);

            // Published globally with no work item, to subscribers beyond this editor. The event
            // is marked Created or Updated from the flag captured before the save.
            this.WorkItem.EventTopics["event://LANBEREX.BusinessCore/MatterCommitted"]
                .Fire(this, new MatterCommittedEventArgs(
                    creatingNew ? ChangedEventType.Created : ChangedEventType.Updated,
                    EntityTranslatorService.Translate<MatterSimpleAggregate>(this.formattedMatter.Inner)),
                    null, PublicationScope.Global);
        }

        public void PrintFileCoverSheet()
        {
            ReportContext ctx = new ReportContext();
            // The report is created with the matter's division in its context state before any
            // matter data is set.
            ctx.State["DivisionID"] = formattedMatter.DivisionID;
            FileCoverSheetReport report = ReportRegistryService.CreateReport<FileCoverSheetReport>("report://LANBEREX.SmartClient.BusinessCore/FileCoverSheet", ctx);
            report.SetData(this.formattedMatter);
            if (formattedMatter != null)
            {
                // Wraps the report as a distributable item whose arguments carry a title, the
                // matter and client IDs, and an item type, and previews that item.
                var distributableItem = new GenericDistributableItem { Distributable = report };
                distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = formattedMatter.DisplayName + "-File Cover Sheet (" + formattedMatter.MatterNumber + ")";
                distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = formattedMatter.MatterID;
                distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = formattedMatter.ClientID;
                distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet";
                distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "File Cover Sheet";

                this.PrintingService.ShowPrintPreview("File Cover Sheet (" + formattedMatter.MatterNumber + ")", distributableItem);
            }
            else
            {
                this.PrintingService.ShowPrintPreview("File Cover Sheet (" + formattedMatter.MatterNumber + ")", report);
            }
        }
        #endregion

        #region Menu Handlers

        /// <summary>
        /// Opens the ACL action for the matter's inner entity, using MatterOperations as the set of
        /// operations to manage.
        /// </summary>
        public void ManagePermission()
        {
            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this,
                new ACLConfigTarget
                {
                    Resource = formattedMatter.Inner,
                    Operations = typeof(MatterOperations)
                });
        }

        #endregion
    }
}
