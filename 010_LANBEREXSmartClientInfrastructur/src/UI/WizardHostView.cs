/*
 * Hosts a sequence of wizard pages inside a panel, with Back, Next and Cancel ribbon buttons that
 * are merged into the main ribbon as a contextual tab. OnLoad gets the page list from the subclass
 * through GetPageList and shows the first page. NavigateForward validates, deactivates and commits
 * the current page, then either moves on or, on the last page, calls CompleteProcess;
 * NavigateBackward only deactivates. NavigateTo recomputes the button states, title and
 * description for the target page and records it in the shared NavigationState. WizardPageView is
 * the page base class: its public Activate, Deactivate, ValidatePage and Commit calls forward to
 * virtual hooks and report back to the host through IWizardHostView.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.UIElements;
    using DevExpress.XtraBars.Ribbon.ViewInfo;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using System.Collections.Generic;
    using LANBEREX.SmartClient.Infrastructure.Library.Properties;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;

    [SmartPart]
    public partial class WizardHostView : BaseView, IWizardHostView
    {
        /// <summary>
        /// Holds the page on screen and whether the last page has been committed. It is created in
        /// OnLoad, so the navigation methods need OnLoad to have run first.
        /// </summary>
        private NavigationState state;
        /// <summary>
        /// Page order returned by GetPageList. A page's position in this list drives the Back, Next
        /// and Finish state, and IndexOf finds only the first match, so each page should appear
        /// once.
        /// </summary>
        private IList<IWizardPage> sequence;
        /// <summary>
        /// Only assigned when this view registers the contextual site itself; NavigateTo clears its
        /// extensions when it is set.
        /// </summary>
        private ManagedRibbonPageGroupCollectionUIAdapter pageGroupAdapter;
        /// <summary>
        /// Backing value for CanFinish. Unlike the other flags it is not read from a button,
        /// because Finish reuses the Next button and only changes its caption.
        /// </summary>
        private bool canFinish;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardHostView"/> class.
        /// </summary>
        public WizardHostView()
        {
            // Matches the DefaultValue(true) on the property; while true, finishing the last page
            // closes the view right after CompleteProcess.
            AutoCloseOnFinish = true;
            InitializeComponent();
        }

        /// <summary>
        /// Overridden to determine if we need to find the Wizard Page List for this wizard.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // skip setting it up if this is design time
            if (DesignMode == true)
                return;

            // register a ribbon page to the contextual ribbon tab
            if (this.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage") == false)
            {
                // The adapter wraps the wizard ribbon page's own groups, so groups that pages add
                // to this site appear on the same tab as the Progress group.
                pageGroupAdapter = new ManagedRibbonPageGroupCollectionUIAdapter(wizardRibbonPage.Groups);
                this.WorkItem.UIExtensionSites.RegisterSite("ContextualRibbonTabPage", pageGroupAdapter);
            }

            // embed this wizard host ribbon lazily into the main ribbon as a contextual ribbon tab
            this.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(wizardRibbonPage);

            // make sure wizard page workspace not null or empty
            if (string.IsNullOrEmpty("WizardPageWorkspace") == true)
            {
                throw new WizardException(Resources.WizardInvalidWizardPageWorkspace);
            }

            // get list of wizard pages for this wizard
            IList<IWizardPage> sequence = GetPageList();

            // ensure there are pages specified for the wizard
            if ((sequence == null) || (sequence.Count < 1))
            {
                // A null or empty list is rejected here, so the code below can rely on sequence[0]
                // existing.
                throw new WizardException(Resources.WizardInvalidPageSequence);
            }
            else
            {
                this.sequence = sequence;
            }

            // fill the whole site in
            this.Dock = DockStyle.Fill;

            // A fresh state has no current view, so the first NavigateTo skips clearing the panel.
            state = new NavigationState();

            NavigateTo(this.sequence[0]);
        }

        public void NavigateBackward()
        {
            // IndexOf gives -1 when the current view is not in the list. Together with index 0,
            // this makes Back do nothing.
            int index = sequence.IndexOf(state.CurrentView);
            if (index - 1 < 0)
            {
                return;
            }

            // Going back skips ValidatePage and Commit, so the page being left is not committed.
            state.CurrentView.Deactivate();
            NavigateTo(sequence[index - 1]);
        }

        public void NavigateForward()
        {
            // Once the last page has completed, a further Next press only closes the view.
            if (state.HasCompleted == true)
            {
                OnCloseView();
                return;
            }

            int index = sequence.IndexOf(state.CurrentView);

            // An invalid page stays current, and nothing is deactivated or committed.
            if (state.CurrentView.ValidatePage() == false)
            {
                return;
            }

            // The order is: the subclass hook, then the page's Deactivate (which may change the
            // host buttons), then Commit, and only then the check for the last page.
            OnDeactivatePage(state.CurrentView);

            state.CurrentView.Deactivate();
            state.CurrentView.Commit();

            // Example: with 3 pages, leaving index 2 gives 3 >= 3, so the process completes
            // instead of navigating.
            if (index + 1 >= sequence.Count)
            {
                CompleteProcess();
                if (AutoCloseOnFinish == true)
                    OnCloseView();

                // Recorded after CompleteProcess and any auto-close, so the state reflects
                // completion even when the view stays open.
                state.HasCompleted = true;
                return;
            }

            NavigateTo(sequence[index + 1]);
        }

        public void ShowFinish()
        {
        }

        private void NavigateTo(IWizardPage targetView)
        {
            PanelControl pagePanel = pagePanelControl;

            // The old page control is removed from the panel before the new one is added; Clear
            // removes the controls without disposing them.
            if (state.CurrentView != null)
                pagePanel.Controls.Clear();

            // show back and next on button visible, and finish off
            CanMoveBack = (sequence.IndexOf(targetView) != 0);
            // Example: with 3 pages, target index 0 gives Back off, Next on and Finish off, while
            // index 2 gives Back on and the Next button captioned Finish. Each of these setters
            // also fires a main-menu refresh.
            CanProceed = true;
            CanFinish = (sequence.IndexOf(targetView) == sequence.Count - 1);

            // The host labels show the target page's own Title and Description.
            Title = targetView.Title;
            Description = targetView.Description;

            // remove any ribbon groups
            if (pageGroupAdapter != null)
                pageGroupAdapter.ClearExtensions();

            // notify the world
            OnActivatePage(targetView);

            // activate this page view.
            targetView.Activate(this);

            // add the view to the host ui
            pagePanel.Controls.Add((Control)targetView);
            ((Control)targetView).Dock = DockStyle.Fill;

            // make the wizard ribbon page active
            if (wizardRibbonPage.Ribbon != null)
                wizardRibbonPage.Ribbon.SelectedPage = wizardRibbonPage;

            // remember this as our current view.
            state.CurrentView = targetView;
        }

        /// <summary>
        /// Subclasses supply the ordered pages here; the base returns null, which makes OnLoad
        /// throw.
        /// </summary>
        protected virtual IList<IWizardPage> GetPageList()
        {
            // This should be overridden in subclasses
            return null;
        }

        /// <summary>
        /// Runs when Next is pressed on the last page, after that page has been validated and
        /// committed and before any auto-close.
        /// </summary>
        protected virtual void CompleteProcess()
        {
        }

        protected virtual void OnCloseView()
        {
            // Finds the workspace holding this view through the locator service; if none is found,
            // the call does nothing.
            IWorkspace workspace = WorkItem.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(WorkItem, this);

            if (workspace != null)
                workspace.Close(this);
        }

        #region Page Switching

        #region Nested Type: NavigationState

        private class NavigationState
        {
            /// <summary>
            /// Set last in NavigateTo, after the page has been activated and added to the panel.
            /// </summary>
            public IWizardPage CurrentView;
            public bool HasCompleted;
        }

        #endregion
        #endregion
        #region IWizardHostView Members

        [DefaultValue(true)]
        public bool AutoCloseOnFinish { get; set; }

        /// <summary>
        /// The enabled state lives on the ribbon buttons themselves. Each setter fires a global
        /// refresh event so that the merged main ribbon picks up the change.
        /// </summary>
        public bool CanProceed
        {
            get
            {
                return nextBarButtonItem.Enabled;
            }
            set
            {
                nextBarButtonItem.Enabled = value;
                RefreshMainMenu();
            }
        }

        public bool CanMoveBack
        {
            get
            {
                return backBarButtonItem.Enabled;
            }
            set
            {
                backBarButtonItem.Enabled = value;
                RefreshMainMenu();
            }
        }

        public bool CanCancel
        {
            get
            {
                return cancelBarButtonItem.Enabled;
            }
            set
            {
                cancelBarButtonItem.Enabled = value;
                RefreshMainMenu();
            }
        }

        public bool CanFinish
        {
            get
            {
                return canFinish;
            }
            set
            {
                // Stores the flag and picks the caption in one step: true shows "&Finish" and
                // false shows "&Next", on the same button.
                nextBarButtonItem.Caption = (canFinish = value) ? "&Finish" : "&Next";
                RefreshMainMenu();
            }
        }

        public string Title
        {
            get { return pageTitleLabel.Text; }
            set { pageTitleLabel.Text = value; }
        }

        public string Description
        {
            get { return descriptionLabel.Text; }
            set { descriptionLabel.Text = value; }
        }

        /// <summary>
        /// Closes without calling CompleteProcess and without committing the current page.
        /// </summary>
        public void Close()
        {
            OnCloseView();
        }

        /// <summary>
        /// Called before the current page's Deactivate and Commit.
        /// </summary>
        protected virtual void OnDeactivatePage(IWizardPage page)
        {
        }

        /// <summary>
        /// Called before the target page's Activate and before the page is added to the panel.
        /// </summary>
        protected virtual void OnActivatePage(IWizardPage page)
        {
        }

        #endregion
        #region Form Events

        private void nextBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                NavigateForward();
            }
            catch (Exception ex)
            {
                // Exceptions from validation, commit, CompleteProcess or the next page's
                // activation are shown in an error box instead of propagating; the Back and Cancel
                // handlers have no such guard.
                MessageBox.Show(ParentForm, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            NavigateBackward();
        }

        private void cancelBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnCloseView();
        }

        #endregion
        #region Other Members

        private void deckWorkspace1_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            if ((e.SmartPart is Control) && (((Control)e.SmartPart).Dock != DockStyle.Fill))
                ((Control)e.SmartPart).Dock = DockStyle.Fill;
        }

        private void RefreshMainMenu()
        {
            // Published with Global scope, so subscribers in any WorkItem receive it, not only
            // those in this view's WorkItem.
            this.WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/MainMenuRefreshRequested"].Fire(
                this, EventArgs.Empty, this.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Injected by the CompositeUI builder; OnLoad, RefreshMainMenu and OnCloseView all need it
        /// set.
        /// </summary>
        [ServiceDependency]
        public override WorkItem WorkItem { get; set; }
        #endregion
    }

    public class WizardPageView : BaseView, IWizardPage
    {
        /// <summary>
        /// Assigned on Activate, so WizardHost stays null until the host first shows this page.
        /// </summary>
        private IWizardHostView host;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageView"/> class.
        /// </summary>
        public WizardPageView()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(CancelEventArgs e)
        {
        }

        protected virtual void OnPageValidating(CancelEventArgs e)
        {
        }

        protected virtual void OnCommit()
        {
        }

        public IWizardHostView WizardHost { get { return host; } }

        public string Title { get; set; }

        public string Description { get; set; }

        public void Activate(IWizardHostView host)
        {
            this.host = host;

            OnActivate();
        }

        public void Deactivate()
        {
            CancelEventArgs args = new CancelEventArgs();

            OnDeactivate(args);
            // A cancelled deactivation disables Back and Next and turns the caption back to Next;
            // the host's next NavigateTo sets all three again.
            host.CanMoveBack = !args.Cancel;
            host.CanProceed = !args.Cancel;
            host.CanFinish = !args.Cancel;
        }

        public bool ValidatePage()
        {
            CancelEventArgs args = new CancelEventArgs();

            OnPageValidating(args);
            // Any override that sets Cancel keeps the host on this page.
            return !args.Cancel;
        }

        public void Commit()
        {
            OnCommit();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion
    }
}
