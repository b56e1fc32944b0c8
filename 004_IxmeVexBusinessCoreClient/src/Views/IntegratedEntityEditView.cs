/*
 * Hosts the editor for a single entity: a tabbed workspace fills the lower panel, and a header
 * above it is bound to the entity. The presenter drives the editor. The view forwards create and
 * load requests to the presenter. The presenter calls back UpdateData, which waits until OnLoad
 * has finished before it binds the entity and shows or hides tabs. Commit validates the view and
 * every committable smart part in the workspace, lets subclasses adjust the entity and hands it
 * back to the presenter. For a new entity that has a user, Commit also adds a scan folder to the
 * remote configuration. The Presenter setter must run before OnLoad, because OnLoad and Commit
 * look up the workspace by the name that setter registers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;

using CMS.Business.Configuration;
using CMS.Ui.Util;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace IxmeVex.BusinessCore.Client.Views
{
    [SmartPart]
    public partial class IntegratedEntityEditView : BaseView, IIntegratedEntityEditView
    {
        #region Fields
        /// <summary>
        /// Assigned only through the Presenter setter, and used without a null check by every other
        /// member.
        /// </summary>
        private IntegratedEntityEditViewPresenter _presenter;

        /// <summary>
        /// Latest entity, set by UpdateData or ForceCreateEntity. Commit returns false while this
        /// is null.
        /// </summary>
        private FormattedEntity formattedEntity;

        private ExtendedTabbedWorkspace tabWorkspace;
        /// <summary>
        /// Each entry is re-applied on every display, so its tab is hidden while the entity's ID is
        /// 0.
        /// </summary>
        private readonly Dictionary<object, XtraTabSmartPartInfo> existingSpInfos = new Dictionary<object, XtraTabSmartPartInfo>();
        /// <summary>
        /// Set once at the end of OnLoad and never reset. After that, every UpdateData call passes
        /// straight through.
        /// </summary>
        private ManualResetEvent loadedHandle;

        /// <summary>
        /// Subclasses set this to true so that OnLoad adds a Security tab.
        /// </summary>
        protected bool SupportsUser = false;

        #endregion

        #region Constructor
        public IntegratedEntityEditView()
        {
            InitializeComponent();

            this.loadedHandle = new ManualResetEvent(false);

            // Stays disabled until UpdateData delivers the first entity.
            this.Enabled = false;

            // The workspace is built in code around the ribbon page and docked to fill the tab
            // panel.
            this.tabWorkspace = new ExtendedTabbedWorkspace(entityRibbonPage)
            {
                MultiLine = DefaultBoolean.True,
                HeaderAutoFill = DefaultBoolean.False,
                FirstVisiblePageIndex = 0,
            };

            this.tabWorkspace.Dock = DockStyle.Fill;
            this.tabPagePanel.Controls.Add(this.tabWorkspace);
        }

        /// <summary>
        /// ObjectBuilder injects a new presenter here. The setter links the presenter back to this
        /// view and registers the tab workspace under "EntityDetailsWorkspace", the name that
        /// OnLoad and Commit use.
        /// </summary>
        [CreateNew]
        public IntegratedEntityEditViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
                this._presenter.WorkItem.Workspaces.Add(this.tabWorkspace, "EntityDetailsWorkspace");
            }
        }

        /// <summary>
        /// Hook for subclasses to show their own smart parts. OnLoad calls it once, before it adds
        /// the Security tab and before OnViewReady.
        /// </summary>
        protected virtual void OnContributeSmartParts(IWorkspace workspace)
        {
        }
        #endregion

        #region View Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // At design time no presenter is injected, so none of the setup below can run.
            if (DesignMode)
                return;

            this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(entityRibbonPage);

            var entityDetailsWorkspace = this._presenter.WorkItem.Workspaces["EntityDetailsWorkspace"];
            this.OnContributeSmartParts(entityDetailsWorkspace);

            if (SupportsUser)
            {
                var accessRightsView = this._presenter.WorkItem.SmartParts.AddNew<IntegratedEntitySecurityView>();
                entityDetailsWorkspace.Show(accessRightsView, new XtraTabSmartPartInfo { Title = "Security", Image = global::LANBEREX.SmartClient.BusinessCore.IconResources.Security_16, ActivateTab = false, TabIndex = 1 });
            }

            this._presenter.OnViewReady();

            // Releases any UpdateData call that is blocked waiting for the workspace to be
            // populated.
            loadedHandle.Set();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // If a base handler has already cancelled, no prompt is shown.
            if (e.Cancel)
                return;

            // Answering No lets the view close and discard the changes. Answering Yes keeps the
            // view open if Commit returns false or throws.
            if (this.HasChanges)
            {
                var answer = this._presenter.ShowMessageDialog(
                    "Changes have been made to the entity. Do you want to save it?",
                    "Save Changes?",
                    MessageBoxButtons.YesNo,
                    MessageBoxDefaultButton.Button1);

                if (answer == DialogResult.Yes)
                {
                    try
                    {
                        e.Cancel = !this.Commit();
                    }
                    catch
                    {
                        // Don't allow the view to close if a validation error occurs.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Redirected to base.Validate(), so Commit's call validates the active control rather than
        /// each child in turn.
        /// </summary>
        public override bool ValidateChildren()
        {
            return base.Validate();
        }

        protected virtual void OnEntityDisplayed(FormattedEntity entity)
        {
            if (this.EntitySelected != null)
                this.EntitySelected(this, new EventArgs<FormattedEntity>(entity));

            // For a new entity with ID 0, every tracked tab is hidden. After it is saved with ID
            // 42, the tabs become visible on the next display.
            foreach (var spInfo in existingSpInfos)
            {
                spInfo.Value.PageVisible = entity.EntityID != 0;
                this.tabWorkspace.ApplySmartPartInfo(spInfo.Key, spInfo.Value);
            }
        }

        /// <summary>
        /// Subclasses may replace e.State. Whatever it holds afterwards is the entity that is
        /// reloaded and reported as committed.
        /// </summary>
        protected virtual void OnEntityCommit(CommitEventArgs<FormattedEntity> args)
        {
        }

        protected virtual void OnEntityCommitted(FormattedEntity entity)
        {
            if (this.EntityCommitted != null)
                this.EntityCommitted(this, new EventArgs<FormattedEntity>(entity));
        }
        #endregion
        public event EventHandler<EventArgs<FormattedEntity>> EntityCommitted;

        public event EventHandler<EventArgs<FormattedEntity>> EntitySelected;

        #region IEntityEditView Members

        /// <summary>
        /// Discards the presenter's returned entity, which arrives later through UpdateData, and
        /// selects the entity ribbon page. ForceCreateEntity keeps the returned entity and does not
        /// select the page.
        /// </summary>
        public void CreateEntity()
        {
            this._presenter.CreateEntity();

            SetCreateMode();
        }

        public FormattedEntity ForceCreateEntity()
        {
            this.formattedEntity = this._presenter.CreateEntity();

            // don't focus on create mode
            SetEditMode();

            return this.formattedEntity;
        }

        public void LoadEntity(int oeEntityId)
        {
            this._presenter.LoadEntity(oeEntityId);

            SetEditMode();
        }

        public void LoadEntity(FormattedEntity entity)
        {
            this._presenter.LoadEntity(entity);

            SetEditMode();
        }

        /// <summary>
        /// Blocks until OnLoad has run, then enables the view, binds the header labels through the
        /// binding source, updates tab visibility and finally calls MonitorChanges.
        /// </summary>
        void IIntegratedEntityEditView.UpdateData(FormattedEntity entity)
        {
            this.loadedHandle.WaitOne();

            this.Enabled = true;

            entityBindingSource.DataSource = this.formattedEntity = entity;

            OnEntityDisplayed(entity);

            this.MonitorChanges();
        }

        public bool SimpleEntityEditor { get; set; }

        public bool ShowLeftPanel
        {
            get
            {
                return this.infoPanel.Visible;
            }
            set
            {
                this.infoPanel.Visible = value;
                // The info panel spans both columns, so hiding it also collapses the fixed
                // 250-pixel first column to 0.
                this.tableLayoutPanel.ColumnStyles[0].Width = (value ? 250 : 0);
            }
        }

        protected void SetTitle(string title, string description = null)
        {
            this.primaryTitleLabel.Text = title;
            this.secondaryTitleLabel.Text = description;
        }

        #endregion

        public bool Commit()
        {
            base.Validate();
            // Errors are cleared between the two validations, so only problems found by the
            // following pass remain shown.
            this.ErrorProvider.ClearErrors();
            bool valid = this.ValidateChildren();

            var workspace = this._presenter.WorkItem.Workspaces["EntityDetailsWorkspace"];

            // Every committable part commits even after one fails, because &= does not
            // short-circuit. If the second of three parts fails, all three commit, the second
            // one's tab is shown, and valid ends false.
            foreach (var spi in workspace.SmartParts)
                if (spi is ICommitableView)
                {
                    var isValid = ((ICommitableView)spi).Commit();
                    if (!isValid)
                        this._presenter.WorkItem.Workspaces["EntityDetailsWorkspace"].Show(spi);
                    valid &= isValid;
                }

            if (!valid)
                return false;

            // True when the user has an empty SecurityGuid, or when the user is resolved and the
            // entity has neither CreatedBy nor CreatedOn.
            var createProject = false;

            if (this.formattedEntity != null)
            {

                //Do this before the commit so we can get the hidden user field  
                if (formattedEntity.User != null)  // if there is a user
                {
                    if (formattedEntity.User.SecurityGuid == Guid.Empty)
                    {
                        createProject = true;
                    }
                    else  //get full user object back
                    {
                        // Looks the user up by GUID and replaces the partial user with the
                        // SecurityEntity, cast to User.
                        var userNoLock = this._presenter.ProfileService.GetSecurityEntityBySID(formattedEntity.User.SecurityGuid);
                        formattedEntity.User = (User)userNoLock.SecurityEntity;
                        if (formattedEntity.CreatedBy == null && formattedEntity.CreatedOn == DateTime.MinValue)
                        {
                            createProject = true; //in create mode
                        }
                    }
                }

                var e = new CommitEventArgs<FormattedEntity>(this.formattedEntity);
                OnEntityCommit(e);
                this.formattedEntity = e.State;

                this._presenter.LoadEntity(this.formattedEntity);

                //After save of adding a new client
                if (createProject)
                {
                    // Runs only when the root key has a non-empty value. For example, with root
                    // "C:\Scan", DisplayName "Client1" and an existing listener value "D:\In", the
                    // folder "C:\Scan\Client1" is created and the key becomes
                    // "D:\In;C:\Scan\Client1". With no existing key it becomes just the new path.
                    // The key is written twice, with the last argument false and then true.
                    var remoteConfiguration = BusinessAdapter.Instance.RemoteConfiguration;
                    IConfigKey configKeyRoot = remoteConfiguration.ReadKey("cms.file.listener.root.directory");
                    string scanDirRoot = configKeyRoot == null ? string.Empty : configKeyRoot.Value;
                    if (!string.IsNullOrEmpty(scanDirRoot))
                    {
                        string newProjectScanDir = GenerateNewScanFolder(scanDirRoot, formattedEntity.DisplayName);
                        IConfigKey configKey = remoteConfiguration.ReadKey("cms.file.listener.directory");
                        string scanValue = configKey == null ? newProjectScanDir : configKey.Value + ";" + newProjectScanDir;
                        remoteConfiguration.CreateOrUpdateKey("cms.file.listener.directory", scanValue, string.Empty, false);
                        remoteConfiguration.CreateOrUpdateKey("cms.file.listener.directory", scanValue, string.Empty, true);
                    }
                }

                this.OnEntityCommitted(this.formattedEntity);

                if (entityRibbonPage.Ribbon != null)
                    entityRibbonPage.Ribbon.Refresh();

                this._presenter.ShowStatusMessage(string.Format("Entity '{0}' successfully saved.", this.formattedEntity.FullName), StatusMessageType.Normal);

                // Cleared only on success, so OnClosing will not prompt again for changes that
                // were saved.
                this.HasChanges = false;
                return true;
            }
            // Reached when no entity is loaded, even if validation passed.
            return false;
        }

        /// <summary>
        /// Joins the root and the name, then rejects any path that resolves outside the root. The
        /// root gets a trailing separator so that "C:\Scan" does not match "C:\ScanOther". A name
        /// such as "..\x" resolves to "C:\x" and throws. Creates the folder if it is absent and
        /// returns the unnormalised joined path.
        /// </summary>
        private string GenerateNewScanFolder(string rootScanDir, string username)
        {
            string newProjectScanDirectory = rootScanDir + "\\" + username;
            string rootFullPath = System.IO.Path.GetFullPath(rootScanDir).TrimEnd('\\', '/') + "\\";
            string newFullPath = System.IO.Path.GetFullPath(newProjectScanDirectory);
            if (!newFullPath.StartsWith(rootFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("The scan folder for '{0}' must be located inside '{1}'.", username, rootScanDir), "username");
            }
            if (!System.IO.Directory.Exists(newProjectScanDirectory))
            {
                System.IO.Directory.CreateDirectory(newProjectScanDirectory);
            }
            return newProjectScanDirectory;
        }

        #region Private Methods

        private void ExistingEntitySelected(object sender, EventArgs<int> e)
        {
            this._presenter.LoadEntity(e.Data);
            SetEditMode();
        }

        private void CreateEntityRequested(object sender, System.EventArgs e)
        {
            ForceCreateEntity();
        }

        #endregion

        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            Commit();
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.OnViewClose();
        }

        private void SetCreateMode()
        {
            // Brings the entity page to the front, unlike SetEditMode, which only refreshes the
            // ribbon.
            this.entityRibbonPage.Ribbon.SelectedPage = this.entityRibbonPage;

            if (entityRibbonPage.Ribbon != null)
                entityRibbonPage.Ribbon.Refresh();
        }

        private void SetEditMode()
        {
            if (entityRibbonPage.Ribbon != null)
                entityRibbonPage.Ribbon.Refresh();
        }

        /// <summary>
        /// The designer container owns the binding source and the dock manager, so both are
        /// disposed here before the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
