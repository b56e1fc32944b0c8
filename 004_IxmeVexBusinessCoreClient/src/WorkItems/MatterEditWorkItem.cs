/*
 * A CAB work item that hosts the matter editor window, adds extension tabs to its details area,
 * and links the matter's activation to time tracking and its closing to document check-in. At run
 * start it creates the edit view and shows it in the main workspace. It maps the parent form's
 * focus changes to this work item's Activate and Deactivate. It publishes
 * "BusinessCore.MatterDetailsOpened" so other modules can add tabs, adds the standard views, and
 * then loads or creates the matter. The current matter is held in formattedMatter, updated through
 * "BusinessCore.MatterEditMatterChanged" and re-published to descendants on each smart part
 * addition. Activation and deactivation topics are published globally, and the handlers here start
 * a timesheet entry on activation and save it on deactivation.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.Infrastructure.Resources;

using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Forms.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Ui.Timesheet;

using SelbeRa.Client.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using DevExpress.XtraTab;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.BusinessCore.Client.Views;
using LANBEREX.Accounting.Interface;
using IxmeVex.Jalravel.Interface.Services;


namespace IxmeVex.BusinessCore.Client.WorkItems
{
    public class MatterEditWorkItem :WorkItem                  
    {
        public MatterEditWorkItem(MatterEditWorkItemArgs args)
        {
            this.args = args;
        }


        /// <summary>
        /// Current matter; null until the first MatterEditMatterChanged publication, though the
        /// activation topics are fired with it even while it is null.
        /// </summary>
        FormattedMatter formattedMatter;

        MatterEditWorkItemArgs args;

        IntegratedMatterEditView editView;
        DemandAddPlaceholderControl taskListView;
        DemandAddPlaceholderControl schedulerView;
        /// <summary>
        /// Placeholder for the safe custody list view; it is created only when the permission check
        /// in OnContributeStandardViews passes.
        /// </summary>
        DemandAddPlaceholderControl safeCustodyView;
        DemandAddPlaceholderControl amlView;
        
        /// <summary>
        /// The "MatterDetailsWorkspace" where extension and standard tabs are shown; DisplayTab
        /// casts it to a tab control.
        /// </summary>
        IWorkspace matterDetailsWorkspace;
        /// <summary>
        /// Timesheet entry opened on activation. Non-null means tracking is running for this
        /// matter; it is set back to null after deactivation saves it.
        /// </summary>
        ITimesheetInfo timesheetInfo;

        /// <summary>
        /// Set around the TimeTrackManager.AddNew call, so an activation arriving while that call
        /// runs does not open a second entry.
        /// </summary>
        bool activating;

        /// <summary>
        /// Injected by CAB; used to map matter IDs to case IDs for time tracking and check-in.
        /// </summary>
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }  

        protected override void OnInitialized()
        {                       
            base.OnInitialized();

            // Routes every smart part addition to SmartParts_Added, which re-publishes the current
            // matter to child work items.
            SmartParts.Added += new EventHandler<DataEventArgs<object>>(SmartParts_Added);
        }

        #region task lists

        XtraTabSmartPartInfo taskListInfo;
        XtraTabSmartPartInfo schedulerInfo;
        /// <summary>
        /// Kept after OnContributeStandardViews so OnMatterChanged can hide or show the safe
        /// custody tab.
        /// </summary>
        XtraTabSmartPartInfo safeCustodyInfo;

        #endregion

        protected override void OnActivated()
        {
            base.OnActivated();
            
            // Each activation of the work item publishes the activated topic; OnDeactivated
            // publishes the matching deactivated topic.
            MatterActivated(true);            
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();

            MatterActivated(false);

        }

        void MatterActivated(bool start)
        {
            // A null scope work item with Global scope reaches every subscriber, including other
            // matter editors, so each handler compares matter IDs to react only to its own matter.
            if (start)
                EventTopics["BusinessCore.MatterEditMatterActivated"].Fire(this, new EventArgs<FormattedMatter>(formattedMatter), null, PublicationScope.Global);
            else
                EventTopics["BusinessCore.MatterEditMatterDeactivated"].Fire(this, new EventArgs<FormattedMatter>(formattedMatter), null, PublicationScope.Global);
        }

        /// <summary>
        /// Run this module for real
        /// </summary>
        protected override void OnRunStarted()
        {
            try
            {
                // The view is registered under the IMatterEditView interface name as its ID.
                editView = SmartParts.AddNew<IntegratedMatterEditView>("LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView");

                //hook the cleanup event
                editView.Disposed += delegate { Dispose(); };

                IWorkspace mainWindowWorkspace = Workspaces["MainWorkspace"];
                mainWindowWorkspace.Show(editView, new WindowSmartPartInfo { Title = "Matter Editor", Icon = Icon.FromHandle(LANBEREX.Infrastructure.Resources.IconResources.Matters_16.GetHicon()) });

                // Form focus changes drive this work item's Activate and Deactivate, which in turn
                // publish the activation topics. Exceptions from either call are caught and
                // dropped, so they never escape the form event.
                editView.ParentForm.Activated += delegate
                {
                    try
                    {
                        Activate();
                    }
                    catch
                    {
                    }
                };
                editView.ParentForm.Deactivate += delegate
                {
                    try
                    {
                        Deactivate();
                    }
                    catch
                    {
                    }
                };

                // Publishes activation right away, before any matter is loaded, so formattedMatter
                // may still be null at this point.
                MatterActivated(true);

                matterDetailsWorkspace = Workspaces["MatterDetailsWorkspace"];

                // Layout is suspended and the view hidden while other modules and the standard
                // views add tabs; it is shown and laid out once afterwards.
                editView.SuspendLayout();
                editView.Visible = false;

                try
                {
                    // Subscribers get this work item and the details workspace in
                    // ViewExtensionEventArgs and can add their own tabs there.
                    EventTopics["BusinessCore.MatterDetailsOpened"].Fire(
                        this, 
                        new ViewExtensionEventArgs(this, matterDetailsWorkspace),
                        null,
                        PublicationScope.Global
                    );
                }
                catch (EventTopicException)
                {
                    throw;
                }

                OnContributeStandardViews();

                editView.Visible = true;
                editView.ResumeLayout(true);

                // A matter ID in the arguments opens that matter for editing; otherwise a new
                // matter is created for the client ID taken from the arguments.
                if (args != null && args.C1MatterID.HasValue)
                    this.editView.EditMatter(args);
                else
                    this.editView.CreateMatter(args.C1ClientID);

                base.OnRunStarted();
            }
            catch (Exception ex)
            {
                // Any failure during start is logged and the work item disposed, so
                // base.OnRunStarted is not reached.
                CMSLogger.Logger.Error(ex);
                Dispose();
            }
        }

        protected virtual void OnContributeStandardViews()
        {
            // The safe custody tab is added only when the current user holds
            // SafeCustodyPermission.
            if (new LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission().IsGranted())
            {
                
                // The placeholder receives the view type; adding it to SmartParts also fires
                // SmartParts_Added.
                this.SmartParts.Add(safeCustodyView = new DemandAddPlaceholderControl(typeof(SafeCustodyListView)));
                // ActivateTab false keeps the new tab from being selected when it appears.
                safeCustodyInfo = new XtraTabSmartPartInfo { Title = "Safe Custody", ActivateTab = false, Image = IconResources.SafeCustody_16 };

                matterDetailsWorkspace.Show(safeCustodyView, safeCustodyInfo);

            }
        }

        void SmartParts_Added(object sender, DataEventArgs<object> e)
        {
            if (formattedMatter == null) return; //abort

            // Descendants scope lets only child work items' views learn the current matter as they
            // are added.
            EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(this, new EventArgs<FormattedMatter>(formattedMatter), this, PublicationScope.Descendants);
        }

        /// <summary>
        /// Some kind of module changed a Matter
        /// If it was the current Matter being edited then respond by changing label and moving the tabs
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            formattedMatter = e.Data;

            // The tab is hidden for MatterID 0 and shown otherwise. For example, a new matter with
            // ID 0 has no safe custody tab until a change event brings a non-zero ID.
            if (taskListInfo != null)
            {
                taskListInfo.PageVisible = formattedMatter.MatterID != 0L;
                matterDetailsWorkspace.ApplySmartPartInfo(taskListView, taskListInfo);
            }

            if (safeCustodyInfo != null)
            {
                safeCustodyInfo.PageVisible = formattedMatter.MatterID != 0L;
                matterDetailsWorkspace.ApplySmartPartInfo(safeCustodyView, safeCustodyInfo);
            }

            // Re-publishes activation so time tracking can start once the matter carries its real
            // ID.
            MatterActivated(true);
            
        }

        /// <summary>
        /// Activates the parent form if it is inside an MdiParent
        /// </summary>
        internal void EnsureVisible()
        {
            // Only forms hosted as MDI children are activated.
            if (this.editView.ParentForm != null && this.editView.ParentForm.MdiParent != null)
            {
                this.editView.ParentForm.Activate();
            }
        }

        #region tab management

        /// <summary>
        /// Display the named tab for the current matter
        /// </summary>
        /// <param name="tabName"></param>
        public void DisplayTab(string tabName)
        {
            // Make tab visible
            XtraTabPage DocumentsTab = ((XtraTabControl)(matterDetailsWorkspace as ExtendedTabbedWorkspace))
                .TabPages
                .Where(t => string.Compare(t.Text, tabName, true) == 0)
                .FirstOrDefault<XtraTabPage>();

            // Tab text is matched case-insensitively, and the first match is used; an unmatched
            // name leaves the current selection unchanged.
            if (DocumentsTab != null)
            {
                ((XtraTabControl)(matterDetailsWorkspace as ExtendedTabbedWorkspace))
                    .SelectedTabPage = DocumentsTab;
            }
        }


        /// <summary>
        /// Respond to the matter details being activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.MatterEditMatterActivated", ThreadOption.UserInterface)]
        public void OnMatterActivated(object sender, EventArgs<FormattedMatter> e)
        {
            if (e == null || e.Data == null)
                return;

            try
            {
                // Activation events from other editors carry other matter IDs and are ignored
                // here.
                if (e.Data.MatterID == formattedMatter.MatterID)
                {
                    // Matter ID -1 and work items implementing ITimeTrackOrphan never start time
                    // tracking.
                    if (formattedMatter.MatterID == -1L ||
                        this is ITimeTrackOrphan)
                        return;

                    // At most one entry is opened while tracking runs; it stays until deactivation
                    // saves it and clears the field.
                    if (timesheetInfo == null && !activating)
                    {
                        // The matter ID is mapped to a case ID; no mapping, or -1, means there is
                        // no case to track time against.
                        int? caseId = IntegrationService.GetJalravelID("Matter", e.Data.MatterID);
                        if (!caseId.HasValue || caseId == -1)
                            return;

                        ICaseInfoDescriptor caseInfo = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(caseId.Value);

                        activating = true;
                        // The entry is opened for the logged-on user, with a caption that joins
                        // the domain's singular case label and the case name.
                        timesheetInfo = TimeTrackManager.Instance.AddNew(caseInfo, Authentication.Instance.LoggedOnUser, CMS.Business.Domain.DomainManager.Instance.CaseSingular + " " + caseInfo.Name);
                    }
                    // Cleared after the call so that a later activation can open an entry again.
                    activating = false;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Respond to the docking form closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.MatterEditQueryClose", ThreadOption.UserInterface)]
        public void OnMatterClosing(object sender, CancelEventArgs e)            
        {
            try
            {
                // Check-in runs only for a set matter whose ID is not -1, and only while the
                // "cms.checkin.dialog.show" setting is true, which is the default when it is
                // absent.
                if(formattedMatter == null || formattedMatter.MatterID == -1L || !CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog.show", true))
                    return;

                int? caseId = IntegrationService.GetJalravelID("Matter", formattedMatter.MatterID);
                if (!caseId.HasValue)
                    return;

                // Loads the user's documents for the case. It then narrows them to those checked
                // out to this user on this machine and checks them in under the case name.
                System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo>documentList = BusinessAdapter.Instance.Document.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID, caseId.Value);
                ICaseInfoDescriptor caseInfo = BusinessAdapter.Instance.Case.GetCaseDescriptorById(caseId.Value);

                if (caseInfo == null)
                    return;

                documentList = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(documentList);
                DocumentCheckinHelper.CheckinDocuments(caseInfo, documentList, caseInfo.Name);
            }
            catch (Exception ex)
            {
                // Errors are logged and the close goes ahead; the cancel flag in e is never set.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Respond to the matter details being deactivated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.MatterEditMatterDeactivated", ThreadOption.UserInterface)]
        public void OnMatterDeactivated(object sender, EventArgs<FormattedMatter> e)
        {
            if (e == null || e.Data == null || formattedMatter == null)
                return;

            try
            {
                // Saves only this editor's running entry, then clears it so the next activation
                // starts a fresh one.
                if (e.Data.MatterID == formattedMatter.MatterID && timesheetInfo != null)
                {
                    TimeTrackManager.Instance.Save(timesheetInfo);
                    timesheetInfo = null;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
    }
}
