/*
 * Runs a matter editor made of a main MatterEditView and a tabbed details workspace. At run start
 * it hides the practice explorer and shows the editor window. While the view is hidden, it lets
 * other modules contribute tabs through MatterDetailsOpened, adds the cover view and a
 * permission-gated safe custody tab, and then loads or creates a matter. Matter changes arriving
 * on MatterEditMatterChanged are stored, toggle tab visibility, and are re-fired to descendants
 * whenever a smart part is added. The work item disposes itself when the editor view is disposed
 * or when starting fails.
 */
using System;

using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using SelbeRa.Client.BusinessCore.Views;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    public class MatterEditWorkItem : WorkItem
    {
        private FormattedMatter formattedMatter;
        private MatterEditWorkItemArgs args;

        private MatterEditView editView;
        /// <summary>
        /// Kept as the interface so an already registered cover view can be reused instead of
        /// created.
        /// </summary>
        private IMatterCoverView matterCoverView;

        private DemandAddPlaceholderControl taskListView;
        private DemandAddPlaceholderControl schedulerView;

        /// <summary>
        /// Placeholder for the safe custody list, added only when SafeCustodyPermission is granted.
        /// </summary>
        private DemandAddPlaceholderControl safeCustodyView;

        private IWorkspace matterDetailsWorkspace;

        /// <summary>
        /// Tab infos are kept so OnMatterChanged can toggle their PageVisible and reapply them.
        /// </summary>
        private XtraTabSmartPartInfo taskListInfo;
        private XtraTabSmartPartInfo safeCustodyInfo;
        private XtraTabSmartPartInfo schedulerInfo;

        public MatterEditWorkItem(MatterEditWorkItemArgs args)
        {
            this.args = args;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            this.SmartParts.Added += delegate(object s, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Object> e)
            {
                SmartParts_Added(s, e);
            };
        }

        protected override void OnRunStarted()
        {
            try
            {
                // Publishes false globally, asking subscribers to hide the practice explorer while
                // the editor is open.
                EventTopics["ShowHidePracticeExplorerRequested"].Fire(this, new EventArgs<bool>(false), null, PublicationScope.Global);

                // Registered under the IMatterEditView full name as its smart part ID.
                editView = SmartParts.AddNew<MatterEditView>(typeof(IMatterEditView).FullName);
                editView.Disposed += delegate
                {
                    Dispose();

                };

                Icon editViewIcon = Icon.FromHandle(IconResources.Matters_16.GetHicon());

                Workspaces["MainWorkspace"].Show(editView, new WindowSmartPartInfo {Title="Matter Editor", Icon=editViewIcon});
                // The icon is disposed only after Show has taken the window info.
                editViewIcon.Dispose();

                //Ensure that when the shell form is reactivated, we ensure that the control with focus is the  ViewMatterEditView instance.
                if (this.editView.ParentForm != null)
                {
                    // When the view has a host form, the form's activation and deactivation drive
                    // this work item's Activate and Deactivate, keeping the editor's work item
                    // current while its form is focused.
                    editView.ParentForm.Activated += delegate { this.Activate(); };
                    editView.ParentForm.Deactivate += delegate { this.Deactivate(); };

                }

                // Tab views from both the extension event and OnContributeStandardViews are shown
                // in this workspace.
                matterDetailsWorkspace = Workspaces["MatterDetailsWorkspace"];

                //Hide the form whilst we instantiate and layout our editors so as to minimise the impact of control drawing operations.
                this.editView.SuspendLayout();
                // The view stays hidden with layout suspended until all tabs are added, and is
                // revealed with ResumeLayout(true) below.
                this.editView.Visible = false;

                try
                {
                    // Passes this work item and the details workspace so other modules can add
                    // their own views. An EventTopicException is rethrown and reaches the outer
                    // catch.
                    EventTopics[EventTopicNames.MatterDetailsOpened].Fire(this, new ViewExtensionEventArgs(this, matterDetailsWorkspace), null, PublicationScope.Global);
                }
                catch(EventTopicException)
                {
                    throw;
                }

                // Standard views are added after the extension views; the cover view is placed at
                // the beginning of the tabs and activated.
                this.OnContributeStandardViews();

                //Once all the SmartParts are layed out reenable painting. 
                this.editView.Visible = true;
                this.editView.ResumeLayout(true);

                //If we have been provided with a Matter ID, populate the view with that Instance.
                if (this.args != null && this.args.MatterID != null)
                {
                    // A supplied MatterID loads that existing matter.
                    this.editView.EditMatter(args.MatterID.Value);
                }
                else
                {
                    // Without a MatterID, a new matter is created for the client given in args.
                    editView.CreateMatter(args.Client);
                }

                base.OnRunStarted();
            }
            catch
            {
                // Any failure during start-up disposes the work item and returns without
                // rethrowing.
                Dispose();
                return;
            }	
            
        }

        /// <summary>
        /// Null until the first MatterEditMatterChanged event is received.
        /// </summary>
        protected FormattedMatter Matter
        {
            get { return this.formattedMatter; }
        }

        protected virtual void OnContributeStandardViews()
        {
            // Reuses a cover view already registered under the IMatterCoverView name and creates
            // one only when none exists.
            matterCoverView = SmartParts.Get<IMatterCoverView>(typeof(IMatterCoverView).FullName);

            if (matterCoverView == null)
            {
                matterCoverView = this.SmartParts.AddNew<MatterCoverView>(typeof(IMatterCoverView).FullName);
            }

            XtraTabSmartPartInfo matterCoverViewInfo = new XtraTabSmartPartInfo
            {
                Position = Microsoft.Practices.CompositeUI.WinForms.TabPosition.Beginning,
                Title = LANBEREX.SmartClient.BusinessCore.Properties.Resources.MatterEdit_MatterCoverView_Title,
                Image = IconResources.Matters_16,
                ActivateTab = true
            };

            matterDetailsWorkspace.Show(matterCoverView, matterCoverViewInfo);

            //Demand add at run time.
            if (new SafeCustodyPermission().IsGranted())
            {
                // The safe custody tab is added only when the permission check passes, and it is
                // not activated when shown.
                SmartParts.Add(safeCustodyView = new DemandAddPlaceholderControl(typeof(SafeCustodyListView)));
                safeCustodyInfo = new XtraTabSmartPartInfo { Title = "Safe Custody", ActivateTab = false, Image = IconResources.SafeCustody_16 };
                matterDetailsWorkspace.Show(safeCustodyView, safeCustodyInfo);
            }
        }

        protected override void OnActivated()
        {
            base.OnActivated();

            Workspaces["MainWorkspace"].Show(editView);
        }

        private void SmartParts_Added(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<object> e)
        {
            // Before any matter is known there is nothing to send to the new smart part.
            if (formattedMatter == null)
            {
                return;
            }

            // Re-fires the current matter to descendants so each newly added smart part receives
            // it.
            EventTopics[EventTopicNames.MatterEditMatterChanged].Fire(this, new EventArgs<FormattedMatter>(formattedMatter), this, PublicationScope.Descendants);
        }

        [EventSubscription(EventTopicNames.MatterEditMatterChanged)]
        public virtual void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            this.formattedMatter = e.Data;

            if (this.taskListInfo != null)
            {
                // A MatterID of 0 hides the tab; any other ID shows it. The change is then
                // reapplied through the details workspace.
                this.taskListInfo.PageVisible = ((LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.MatterDecorator)this.formattedMatter).MatterID != 0;
                matterDetailsWorkspace.ApplySmartPartInfo(taskListView, taskListInfo);
            }

            // Skipped when the permission check left the safe custody tab out.
            if (this.safeCustodyInfo != null)
            {
                this.safeCustodyInfo.PageVisible = ((LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.MatterDecorator)this.formattedMatter).MatterID != 0;
                matterDetailsWorkspace.ApplySmartPartInfo(safeCustodyView, safeCustodyInfo);
            }
        }

        /// <summary>
        /// Injected by the work item container as a service dependency.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }
    }
}
