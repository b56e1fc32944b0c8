/*
 * Hosts the entity editor, which has a summary header, a main-details area and a tabbed set of
 * detail views, all run by an EntityEditViewPresenter. The presenter is injected first and
 * registers the tab workspace; OnLoad then builds the child views and calls OnViewReady. Data
 * reaches the view through IEntityEditView.UpdateData, which waits on a ManualResetEvent until
 * OnLoad has finished, then binds the entity and turns on the controls. Commit checks the view and
 * every ICommitableView tab, asks the presenter to save, then reloads the saved entity by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using System.Drawing;
using System.ServiceModel.Channels;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.Accounting.Resources;
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces;
using DevExpress.Utils;
using Control = System.Windows.Forms.Control;
using MessageBox = System.Windows.Forms.MessageBox;
using ListBox = System.Windows.Forms.ListBox;
using DialogResult = System.Windows.Forms.DialogResult;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart()]
	public partial class EntityEditView : BaseView, IEntityEditView
	{
		#region Declarations		
		FormattedEntity formattedEntity;
		EntityMainDetailsView mainDetailsView;
		DemandAddPlaceholderControl associatesView;
		EntityContactDetailsView contactDetailsView;
		ExtendedTabbedWorkspace tabWorkspace;
		/// <summary>
		/// Holds the tab infos whose page visibility depends on whether the entity has been saved;
		/// OnEntityDisplayed sets PageVisible on each entry and reapplies it. Only the Associates
		/// placeholder is added here.
		/// </summary>
		Dictionary<object, XtraTabSmartPartInfo> existingSpInfos = new Dictionary<object, XtraTabSmartPartInfo>();
	    /// <summary>
	    /// Starts unsignalled and is set at the end of OnLoad, so UpdateData blocks until the child
	    /// views exist.
	    /// </summary>
	    ManualResetEvent loadedHandle;
		EntityEditViewPresenter _presenter;
		#endregion

		#region Constructor
		public EntityEditView()
		{
			InitializeComponent();

		    loadedHandle = new ManualResetEvent(false);

            // Stays disabled until UpdateData binds an entity and sets Enabled to true.
            Enabled = false;

            // The tab workspace is given entityRibbonPage when it is built.
            tabWorkspace = new ExtendedTabbedWorkspace(entityRibbonPage)
            {
                MultiLine = DefaultBoolean.True,
                HeaderAutoFill = DefaultBoolean.False,
                FirstVisiblePageIndex = 0
            };

            tabWorkspace.Dock = DockStyle.Fill;
            tabPagePanel.Controls.Add(tabWorkspace);
        }
		#endregion

		#region Presenter
		/// <summary>
		/// Injected by the builder. It must be set before OnLoad runs, because OnLoad and Commit
		/// read _presenter and look up the workspace registered here.
		/// </summary>
		[CreateNew]
		public EntityEditViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
                // The name "EntityDetailsWorkspace" is the key that OnLoad and Commit use to find
                // this workspace again.
                _presenter.WorkItem.Workspaces.Add(tabWorkspace, "EntityDetailsWorkspace");
			}
		}

        /// <summary>
        /// Subclasses can add extra tabs here. OnLoad calls it only when SimpleEntityEditor is
        /// false, after the Associates tab is shown.
        /// </summary>
        protected virtual void OnContributeSmartParts(IWorkspace workspace)
        {
        }
		#endregion

		#region View Events
		protected override void OnLoad(EventArgs e)
		{
            // This guard runs before base.OnLoad, so a second load neither adds duplicate views
            // nor sets the handle again.
            if (HasLoaded)
            {
                return;
            }

			base.OnLoad(e);

			if (DesignMode)
			{
				return;
			}

			// Adds the entity ribbon page to the "ContextualMainMenu" site, so its Save and Close
			// buttons appear in the shell ribbon.
			_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(entityRibbonPage);

			mainDetailsView = _presenter.WorkItem.SmartParts.AddNew<EntityMainDetailsView>();
			mainDetailsView.CreateEntityRequested += new EventHandler(CreateEntityRequested);
			mainDetailsView.ExistingEntitySelected += new EventHandler<EventArgs<long>>(ExistingEntitySelected);
			mainDetailsView.Dock = DockStyle.Fill;
			mainDetailsPanel.Controls.Add(mainDetailsView);

			IWorkspace workspace = _presenter.WorkItem.Workspaces["EntityDetailsWorkspace"];

			contactDetailsView = _presenter.WorkItem.SmartParts.AddNew<EntityContactDetailsView>();

            // Bank details are hidden at load time for a supplier page; OnEntityDisplayed decides
            // this again for each entity.
            if (entityRibbonPage.Text != null && entityRibbonPage.Text == "Supplier")
            {
                contactDetailsView.ShowEntityBankDetails = false;
            }

			workspace.Show(contactDetailsView, new XtraTabSmartPartInfo()
			{
				Title = "Details",
				Image = IconResources.Entity_Open_16,
				ActivateTab = true,
			});

		    IEntitySecurityView securityView =
		        _presenter.WorkItem.SmartParts.AddNew<EntitySecurityView>();

            workspace.Show(securityView, new XtraTabSmartPartInfo()
            {
                Title = "Security",
                Image = IconResources.Security_16,
                ActivateTab = false
            });

            if (!SimpleEntityEditor)
            {
                // The associates tab starts as a placeholder that holds only the
                // EntityAssociatesView type.
                _presenter.WorkItem.SmartParts.Add(associatesView = new DemandAddPlaceholderControl(typeof(EntityAssociatesView)));
                XtraTabSmartPartInfo associatesInfo = new XtraTabSmartPartInfo()
                {
                    Title = "Associates",
                    Image = IconResources.Associates_16,
                    ActivateTab = false
                };
                // Recording the info lets OnEntityDisplayed hide this tab while the entity has no
                // database ID.
                existingSpInfos[associatesView] = associatesInfo;
                workspace.Show(associatesView, associatesInfo);

		        OnContributeSmartParts(_presenter.WorkItem.Workspaces["EntityDetailsWorkspace"]);
            }

		    if (SimpleEntityEditor)
            {
                generalRibbonPageGroup.Visible = false;
            }

			contactDetailsView.ShowAssociationEditor = !SimpleEntityEditor;

            // Notifies the presenter only after every tab is in the workspace, then signals the
            // handle that UpdateData waits on.
            _presenter.OnViewReady();

            loadedHandle.Set();
        }

        public FormattedSupplier TryGetSupplierByEntityID(long entityID)
        {
            // Passes PageInfo(0, 1) and maps each result to a FormattedSupplier. SingleOrDefault
            // returns null when no supplier has this entity ID and throws if more than one row
            // comes back.
            return AccountingService.FindSuppliersByCriteria(
                new SupplierSearchCriteria() { EntityID = entityID },
                new LANBEREX.Infrastructure.Interface.PageInfo(0, 1))
                .Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa)))
                .SingleOrDefault();
        }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// The save prompt appears only when nothing earlier has cancelled the close and
			// HasChanges is true. A failed Commit, or an exception from it, cancels the close so
			// the edits are kept.
			if (!e.Cancel && HasChanges)
			{
				if (_presenter.ShowMessageDialog("Changes have been made to the entity. Do you want to save it?", "Save Changes?", MessageBoxButtons.YesNo,
						MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					try
					{
						e.Cancel = !Commit();
					}
					catch
					{
						e.Cancel = true;
					}
				}
			}
		}
		#endregion

		#region View Properties
		public override bool ValidateChildren()
		{
			// The non-short-circuit & runs both validations, so errors are shown on this view and
			// on mainDetailsView even when the first check fails.
			return base.Validate() & mainDetailsView.ValidateChildren();
		}

		public override RibbonPageCategory ContextualRibbonPageCategory
		{
			get { return null; }
		}
		#endregion

		#region Events
        public event EventHandler<EventArgs<FormattedEntity>> EntityCommitted;

        protected virtual void OnEntityDisplayed(FormattedEntity entity)
        {
            if (EntitySelected != null)
            {
                EntitySelected(this, new EventArgs<FormattedEntity>(entity));
            }
            // Calls AccountingService every time an entity is displayed. If a supplier exists for
            // this entity, bank details are hidden whatever the page caption is.
            var supplier = TryGetSupplierByEntityID(entity.EntityID);
            if (supplier != null)
            {
                contactDetailsView.ShowEntityBankDetails = false;
            }
            else
            {
                contactDetailsView.ShowEntityBankDetails = entityRibbonPage.Text != "Supplier";
            }

            foreach (KeyValuePair<object, XtraTabSmartPartInfo> kvp in existingSpInfos)
            {
                // Specific check to enable / disable tabs for Add / Edit mode
                // This tabs require the Entity to be saved to the Database, so primary key id does not equal zero
                kvp.Value.PageVisible = entity.EntityID != 0;
                tabWorkspace.ApplySmartPartInfo(kvp.Key, kvp.Value);
            }
        }

        public event EventHandler<EventArgs<FormattedEntity>> EntitySelected;  			

        protected virtual void OnEntityCommitted(FormattedEntity entity)
        {
            if (EntityCommitted != null)
            {
                EntityCommitted(this, new EventArgs<FormattedEntity>(entity));
            }
        }

        /// <summary>
        /// The entity returned by the presenter is not kept here, and the main details view goes
        /// into create mode. ForceCreateEntity instead stores the entity and switches to edit mode.
        /// </summary>
        public void CreateEntity()
        {
            _presenter.CreateEntity();
            SetCreateMode();
        }

        public FormattedEntity ForceCreateEntity()
        {
            formattedEntity = _presenter.CreateEntity();
            SetEditMode();
            return formattedEntity;
        }

		public void LoadEntity(long entityId)
		{
			_presenter.LoadEntity(entityId);
            SetEditMode();
		}

        public void LoadEntity(FormattedEntity entity)
        {
            _presenter.LoadEntity(entity);
            SetEditMode();
        }

        /// <summary>
        /// May be called before the view has loaded; WaitOne holds the caller until OnLoad sets the
        /// handle.
        /// </summary>
        void IEntityEditView.UpdateData(FormattedEntity entity)
        {
            loadedHandle.WaitOne();

            Enabled = true;

            entityBindingSource.DataSource = entity;

            OnEntityDisplayed(entity);

            // Change tracking begins only after the entity is bound, so binding it does not count
            // as a change.
            MonitorChanges();
        }

	    public bool SimpleEntityEditor { get; set; }

	    public bool ShowLeftPanel
	    {
	        get
	        {
	            return infoPanel.Visible;
	        }
	        set
	        {
                infoPanel.Visible = value;
                // 250 matches the fixed width of column 0 in the layout; 0 collapses that column
                // so the details area takes the full width.
                tableLayoutPanel.ColumnStyles[0].Width = value ? 250 : 0;
	        }
	    }

	    public bool Commit()
		{
			// Clears old error marks before validating again, so only current errors are shown.
			Validate();
			ErrorProvider.ClearErrors();
			bool isValid = ValidateChildren();

			foreach (var spInfo in _presenter.WorkItem.Workspaces["EntityDetailsWorkspace"].SmartParts)
			{
				var printingView = spInfo as ICommitableView;
				if (printingView != null)
				{
					// Every tab's Commit runs even after an earlier one fails, because
					// commitResult is computed before the && below. A failing tab is brought to
					// the front.
					bool commitResult = printingView.Commit();

					if (!commitResult)
					{
						_presenter.WorkItem.Workspaces["EntityDetailsWorkspace"].Show(spInfo);
					}

					isValid = isValid && commitResult;
				}
			}

			if (!isValid)
			{
				return false;
			}

			// A null result from the presenter means the save did not happen, and the method
			// returns false with HasChanges unchanged.
			FormattedEntity entity = _presenter.Commit();
			if (entity != null)
			{
			    OnEntityCommitted(entity);

                if (entityRibbonPage.Ribbon != null)
                {
                    entityRibbonPage.Ribbon.Refresh();
                }

				// Reloads the entity by its saved ID, so the view shows the stored state and the
				// ID-dependent tabs are refreshed.
				LoadEntity(entity.EntityID);
                _presenter.ShowStatusMessage(string.Format("Entity '{0}' successfully saved.", entity.FullName), StatusMessageType.InformationMessage);
				// Cleared last, after the reload, so OnClosing does not prompt again for data that
				// has just been saved.
				HasChanges = false;

				return true;
			}

			return false;
		}
		#endregion

		#region Event Handlers
		private void ExistingEntitySelected(object sender, EventArgs<long> e)
		{
			_presenter.LoadEntity(e.Data);
            SetEditMode();
		}

		private void CreateEntityRequested(object sender, EventArgs e)
		{
			ForceCreateEntity();
		}

		private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			Commit();
		}

		private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			_presenter.OnViewClose();
		}
		#endregion

		#region Private Methods
		private void SetCreateMode()
		{
			mainDetailsView.SetCreateMode();

			// The page is selected and the ribbon refreshed only when the page is attached to a
			// ribbon.
            if (entityRibbonPage.Ribbon != null)
            {
                entityRibbonPage.Ribbon.SelectedPage = entityRibbonPage;
                entityRibbonPage.Ribbon.Refresh();
            }
		}

        private void SetEditMode()
		{
			mainDetailsView.SetEditMode();

            if (entityRibbonPage.Ribbon != null)
            {
                entityRibbonPage.Ribbon.Refresh();
            }
		}
		#endregion
		
		#region Services
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
		#endregion

		#region Dispose
        protected override void Dispose(bool disposing)
        {
            // The components container holds entityBindingSource and dockManager, which were both
            // created with this.components in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

	    #endregion
	}
}
