/*
 * Hosts the matter editor window and ties it to time tracking and document check-in. On run start
 * it hides the practice explorer and shows a MatterEditView. It then publishes that matter details
 * opened so other modules can add tabs, adds its own Safe Custody tab, and opens the view for
 * editing or creating a matter. Window and work item activation publish global matter activated
 * and deactivated events, which this class itself subscribes to: these open a time-tracking entry
 * for the matter's Jalravel case and save it when focus leaves. The current matter lives in
 * formattedMatter, assigned only by the MatterEditMatterChanged subscription. That event is
 * re-fired to descendants whenever a smart part is added.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Ireland.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using SelbeRa.Client.BusinessCore.Views;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.BusinessCore.Ireland.Client.WorkItems
{
    /// <summary>
    /// A work item representing the E/EC matter
    /// editor.
    /// </summary>
    public class MatterEditWorkItem : WorkItem
    {
        /// <summary>
        /// Stays null until the first MatterEditMatterChanged event, so activation events published
        /// before then carry null data.
        /// </summary>
        private FormattedMatter formattedMatter;
        /// <summary>
        /// OnRunStarted uses C1MatterID to choose between editing an existing matter and creating
        /// one for C1ClientID.
        /// </summary>
        private MatterEditWorkItemArgs args;

        /// <summary>
        /// Initializes a new instance of the <see cref="MatterEditWorkItem"/> class.
        /// </summary>
        /// <param name="args">Arguments.</param>
        public MatterEditWorkItem(MatterEditWorkItemArgs args)
        {
            this.args = args;
        }

        /// <summary>
        /// Assigned in OnRunStarted, so EnsureVisible must not be called before the work item has
        /// run.
        /// </summary>
        private MatterEditView editView;

        /// <summary>
        /// Makes sure the view is visible, if it has not been closed.
        /// </summary>
        internal void EnsureVisible()
        {
            // ensure that the view is visible, if it has not been closed
            if (editView.ParentForm != null && editView.ParentForm.MdiParent != null)
                editView.ParentForm.Activate();
        }

        private LANBEREX.SmartClient.BusinessCore.Views.IMatterCoverView matterCoverView;
        private DemandAddPlaceholderControl taskListView, schedulerView, safeCustodyView;
        private IWorkspace matterDetailsWorkspace;
        /// <summary>
        /// Non-null while a time-tracking entry is open; deactivation saves it and sets it back to
        /// null so the next activation can open a new one.
        /// </summary>
        private ITimesheetInfo timesheetInfo;
        /// <summary>
        /// True only across the TimeTrackManager.AddNew call, so an activation arriving during that
        /// call cannot start a second entry while timesheetInfo is still null.
        /// </summary>
        private bool activating = false;
        /// <summary>
        /// Kept so OnMatterChanged can toggle tab visibility and reapply the info to the workspace.
        /// </summary>
        private XtraTabSmartPartInfo taskListInfo, safeCustodyInfo, schedulerInfo;

        /// <summary>
        /// Called when [initialized].
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Each smart part added later triggers a re-broadcast of the current matter, so new
            // parts learn which matter is being edited.
            SmartParts.Added += new EventHandler<DataEventArgs<object>>(SmartParts_Added);
        }

        /// <summary>
        /// Called when [run started].
        /// </summary>
        protected override void OnRunStarted()
        {
            try
            {
                EventTopics["ShowHidePracticeExplorerRequested"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<bool>(false), null, PublicationScope.Global);

                // The same id is used by OnContributeStandardViews to fetch this view back from
                // SmartParts.
                editView = SmartParts.AddNew<MatterEditView>("LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView");
                // Closing the view disposes the work item, so the two share one lifetime.
                editView.Disposed += delegate { Dispose(); };

                // PE-5206: Ensure the Edit window uses the typical applications main window icon rather than the PE logo:
                Icon icon = System.Drawing.Icon.FromHandle(IconResources.Matters_16.GetHicon());
                Workspaces["MainWorkspace"].Show(editView, new LANBEREX.SmartClient.Infrastructure.Library.UI.WindowSmartPartInfo { Title = "Matter Editor", Icon = icon });
                icon.Dispose();

                // ParentForm exists only after the view has been shown, so these handlers must be
                // wired after the Show call.
                editView.ParentForm.Activated += delegate
                {
                    this.MatterActivated(true);
                };

                editView.ParentForm.Deactivate += delegate
                {
                    this.MatterActivated(false);
                };

                // Matter is still null here, so OnMatterActivated returns at its null-data check
                // and no time tracking starts yet.
                this.MatterActivated(true);

                matterDetailsWorkspace = Workspaces["MatterDetailsWorkspace"];

                // The view stays hidden with layout suspended while contributed tabs are added,
                // and is only laid out once all tabs are present.
                editView.SuspendLayout();
                editView.Visible = false;


                try
                {
                    // Subscribers receive this work item and the details workspace, which they can
                    // use to add their own tabs.
                    EventTopics["BusinessCore.MatterDetailsOpened"].Fire(this, new LANBEREX.SmartClient.Infrastructure.Interface.ViewExtensionEventArgs(this, matterDetailsWorkspace), null, PublicationScope.Global);
                }
                catch (EventTopicException)
                {
                    // Rethrown to the outer catch, which disposes the work item.
                    throw;
                }

                // Need to add in all of the existing contributed views now, as the events were raised prior to this works item
                // being created.
                OnContributeStandardViews();

                editView.Visible = true;
                editView.ResumeLayout(true);

                // A matter ID in the arguments opens that matter for editing; otherwise a new
                // matter is created for the given client.
                if (args != null && args.C1MatterID != null)
                    editView.EditMatter(args);
                else
                    editView.CreateMatter(args.C1ClientID);
            }
            catch
            {
                // Any startup failure closes the editor by disposing the work item; the exception
                // is neither logged nor rethrown.
                Dispose();
            }
        }

        /// <summary>
        /// Work item activation mirrors form activation so the same events fire either way.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();

            MatterActivated(true);
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();

            MatterActivated(false);
        }

        /// <summary>
        /// Publishes globally with the current Matter, which may still be null; subscribers in
        /// every open editor receive it.
        /// </summary>
        private void MatterActivated(Boolean start)
        {
            if (start)
            {
                EventTopics["BusinessCore.MatterEditMatterActivated"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(Matter), null, PublicationScope.Global);
            }
            else
            {
                EventTopics["BusinessCore.MatterEditMatterDeactivated"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(Matter), null, PublicationScope.Global);
            }
        }

        /// <summary>
        /// Every editor receives every activation, so the matter ID comparison below limits the
        /// response to this editor's matter.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterActivated", ThreadOption.UserInterface)]
        public void OnMatterActivated(Object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            if (e == null || e.Data == null)
                return;

            try
            {
                if (e.Data.MatterID == Matter.MatterID)
                {
                    // An ID of -1 marks an unsaved matter, and work items implementing
                    // ITimeTrackOrphan never track time.
                    if (Matter.MatterID == -1 || this is ITimeTrackOrphan)
                        return;

                    // start timetracking
                    if (timesheetInfo == null && !activating)
                    {
                        // Time is tracked against the integration service's Jalravel case ID,
                        // not the BusinessCore matter ID.
                        int? activatedJalravelMatterID = IntegrationService.GetJalravelID("Matter", e.Data.MatterID);

                        // If we don't find a cooresponding matter or we didn't save a new working case / matter, stop here
                        if (!activatedJalravelMatterID.HasValue || activatedJalravelMatterID == -1)
                            return;

                        ICaseInfoDescriptor caseInfoDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(activatedJalravelMatterID.Value);
                        activating = true;

                        // The entry label joins the domain's singular case word and the case name,
                        // e.g. "Matter" and "Smith" give "Matter Smith".
                        timesheetInfo = TimeTrackManager.Instance.AddNew(caseInfoDescriptor, Authentication.Instance.LoggedOnUser, DomainManager.Instance.CaseSingular + " " + caseInfoDescriptor.Name);
                    }

                    // Cleared whether or not a new entry was created.
                    activating = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than propagated, so a failed lookup never breaks event
                // delivery.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Never sets e.Cancel, so closing always proceeds. It does nothing for a missing or
        /// unsaved matter, or when the "cms.checkin.dialog.show" setting is false (default true).
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditQueryClose", ThreadOption.UserInterface)]
        public void OnMatterClosing(Object sender, CancelEventArgs e)
        {
            if (Matter == null || Matter.MatterID == -1 || !Convert.ToBoolean(CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog.show", true)))
                return;

            int? activatedJalravelMatterID = IntegrationService.GetJalravelID("Matter", Matter.MatterID);
            // Unlike activation, a Jalravel ID of -1 is not rejected here.
            if (!activatedJalravelMatterID.HasValue)
                return;

            // now check to see if documents have been checked out to this user
            List<IDocumentInfo> documentsCheckedOut = BusinessAdapter.Instance.Document.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID, activatedJalravelMatterID.Value);
            // The descriptor supplies the case that the documents are checked back into.
            ICaseInfoDescriptor caseInfoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(activatedJalravelMatterID.Value);

            if (caseInfoDescriptor == null)
                return;

            // if documents found, then check them in
            documentsCheckedOut = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(documentsCheckedOut);
            // Only documents checked out on this machine are checked in, under the case's name.
            DocumentCheckinHelper.CheckinDocuments(caseInfoDescriptor, documentsCheckedOut, caseInfoDescriptor.Name);
        }

        /// <summary>
        /// Unlike activation, this handler checks Matter for null before comparing IDs.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterDeactivated", ThreadOption.UserInterface)]
        public void OnMatterDeactivated(Object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            if (e == null || e.Data == null)
                return;
            try
            {
                if (Matter != null)
                {
                    if (e.Data.MatterID == Matter.MatterID)
                    {
                        // Saving and clearing the entry lets the next activation open a fresh one.
                        if (timesheetInfo != null)
                        {
                            TimeTrackManager.Instance.Save(timesheetInfo);
                            timesheetInfo = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Gets the matter.
        /// </summary>
        /// <value>The matter.</value>
        protected FormattedMatter Matter
        {
            get { return formattedMatter; }
        }

        /// <summary>
        /// Called when [contribute standard views].
        /// </summary>
        protected void OnContributeStandardViews()
        {
            IWorkspace workspace = Workspaces["MatterDetailsWorkspace"];

            // The save-new button is hidden in this editor.
            SmartParts.Get<MatterEditView>("LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView").saveNewBarButton.Visibility = BarItemVisibility.Never;

            // The Safe Custody tab is added only when the user holds the permission; otherwise
            // safeCustodyInfo stays null and OnMatterChanged skips it.
            if (new SafeCustodyPermission().IsGranted())
            {
                SmartParts.Add(safeCustodyView = new DemandAddPlaceholderControl(typeof(SafeCustodyListView)));
                // ActivateTab false leaves the currently selected tab in front.
                workspace.Show(safeCustodyView, safeCustodyInfo = new XtraTabSmartPartInfo { Title = "Safe Custody", ActivateTab = false, Image = IconResources.SafeCustody_16 });
            }
        }

        private void SmartParts_Added(object sender, DataEventArgs<Object> e)
        {
            // Descendants scope limits the broadcast to this editor's own child work items and
            // parts.
            if (formattedMatter != null)
                EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(formattedMatter), this, PublicationScope.Descendants);
        }

        /// <summary>
        /// Declared without a thread option, so it runs on the thread that fired the event.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public virtual void OnMatterChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter> e)
        {
            formattedMatter = e.Data;

            if (taskListInfo != null)
            {
                // Tabs are hidden only for a matter ID of exactly 0; for example an ID of -1 or 42
                // leaves them visible.
                taskListInfo.PageVisible = formattedMatter.MatterID != 0;
                matterDetailsWorkspace.ApplySmartPartInfo(taskListView, taskListInfo);
            }

            if (safeCustodyInfo != null)
            {
                safeCustodyInfo.PageVisible = formattedMatter.MatterID != 0;
                matterDetailsWorkspace.ApplySmartPartInfo(safeCustodyView, safeCustodyInfo);
            }

            // Re-publishing activation now that Matter is set lets time tracking start, which the
            // initial activation in OnRunStarted could not.
            MatterActivated(true);
        }

        // This should be initialized by the container
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        public void DisplayTab(string tabName)
        {
            // Matches tab text case-insensitively and takes the first match; if no tab matches,
            // the selection is left unchanged. The details workspace must be an
            // ExtendedTabbedWorkspace.
            DevExpress.XtraTab.XtraTabPage page = (matterDetailsWorkspace as ExtendedTabbedWorkspace).TabPages.Where(t => string.Compare(t.Text, tabName, true) == 0).FirstOrDefault();
            if (page != null)
                (matterDetailsWorkspace as ExtendedTabbedWorkspace).SelectedTabPage = page;
        }

        /// <summary>
        /// Maps BusinessCore matter IDs to Jalravel case IDs for time tracking and document
        /// check-in.
        /// </summary>
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }
    }
}
