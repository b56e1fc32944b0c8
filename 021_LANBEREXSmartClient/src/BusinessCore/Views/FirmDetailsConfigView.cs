/*
 * Shows the firm entity stored in the business core configuration inside an embedded entity
 * editor, and saves it back when the settings page is committed. OnLoad creates the editor, and
 * LoadSettings fills it, so OnLoad must run first. LoadSettings takes the config from the work
 * item, reloads the saved firm entity from the service, and passes it to UpdateData, which either
 * loads it into the editor or makes the editor create a new one. Commit validates, commits the
 * editor, then asks the work item to save the config. The entity-committed event handler is what
 * copies the edited entity into that config.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;

using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public class FirmDetailsConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        #region Private Member Fields

        private EntityEditView firmEditView;
        private FormattedEntity formattedFirmEntity;
        private BusinessCoreConfig config;
        private IContainer components;
        private GroupControl firmDetailsPanelControl;
        private BindingSource divisionConfigBindingSource;

        #endregion

        #region Constructors

        public FirmDetailsConfigView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // Created through the work item's smart parts collection. The field stays null until
            // OnLoad runs, which is why Commit checks it.
            firmEditView = WorkItem.SmartParts.AddNew<EntityEditView>();
            firmEditView.ShowLeftPanel = false;
            firmEditView.SimpleEntityEditor = true;
            
            // Clears the group box before docking the editor, so the editor fills the whole panel.
            firmDetailsPanelControl.Controls.Clear();
            firmDetailsPanelControl.Controls.Add(firmEditView);
            firmEditView.Dock = DockStyle.Fill;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// With no saved firm entity, the editor's ForceCreateEntity supplies a new wrapped entity.
        /// Otherwise the saved entity is wrapped and loaded into the editor. Either way the wrapper
        /// and config are kept, and change monitoring starts.
        /// </summary>
        private void UpdateData(BusinessCoreConfig config)
        {
            //Create a new entity if there has not been one saved.
            if (config.FirmEntity == null)
            {
                formattedFirmEntity = firmEditView.ForceCreateEntity();
            }
            else
            {
                //Create an entity for the firm edit view.
                formattedFirmEntity = new FormattedEntity(config.FirmEntity);
                //load the entity into the edit view
                firmEditView.LoadEntity(formattedFirmEntity);
            }

            this.config = config;
            
            MonitorChanges();
        }

        #endregion

        #region ISettingsItemView Members

        public void LoadSettings()
        {
            config = ((BusinessConfigWorkItem)WorkItem).BusinessCoreConfig;

            //Now load the firm entity so we don't have something in memory 
            //that wasn't there before.
            if (config.FirmEntity != null)
            {
                // The ID is read before config.FirmEntity is replaced, so the service lookup uses
                // the saved entity's key.
                long entityID = config.FirmEntity.EntityID;
                try
                {
                    // If the service reports the entity as missing, the fault is caught and config
                    // keeps the entity it already held.
                    config.FirmEntity = EntityTranslatorService.Translate<Entity>(
                        BusinessCoreService.GetEntityByID(entityID, true));
                }
                catch (FaultException<MissingDataFault>)
                {
                }

                
            }
            UpdateData(config);
        }

        #endregion

        #region ICommittableView Members

        /// <summary>
        /// This method commits changes to the configurations if they are valid
        /// </summary>
        /// <returns>True if the commit succeeded</returns>
        public bool Commit()
        {
            //Validate all views
            if (this.ValidateChildren() == false)
                return false;

            if (firmEditView != null)
            {
                // Skipped when the view was never loaded, in which case the config is saved
                // without editor changes.
                firmEditView.Commit(); 
            }

            ((BusinessConfigWorkItem)WorkItem).SaveBusinessCoreConfig();

            // False is returned only when child validation fails; any exception from saving
            // reaches the caller.
            return true;
        }

        public void Cancel()
        {

        }

        #endregion

        #region Event Subscriptions

        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityEditEntityCommitted(object sender,
            EventArgs<FormattedEntity> e)
        {
            // Stores the unwrapped entity without checking the sender, so any commit published on
            // this topic replaces the firm entity.
            config.FirmEntity = e.Data.Inner;
        }

        #endregion

        #region Service Dependencies

        /// <summary>
        /// Both services are injected by CompositeUI and used by LoadSettings to reload the firm
        /// entity.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #endregion

        #region Cleanup

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Region

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.firmDetailsPanelControl = new GroupControl();
            this.divisionConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmDetailsPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionConfigBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // firmDetailsPanelControl
            // 
            this.firmDetailsPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.firmDetailsPanelControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.firmDetailsPanelControl.AppearanceCaption.Options.UseFont = true;
            this.firmDetailsPanelControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.firmDetailsPanelControl.Location = new System.Drawing.Point(0, 0);
            this.firmDetailsPanelControl.Name = "firmDetailsPanelControl";
            this.firmDetailsPanelControl.Size = new System.Drawing.Size(597, 273);
            this.firmDetailsPanelControl.TabIndex = 3;
            this.firmDetailsPanelControl.Text = "Firm Details";
            // 
            // divisionConfigBindingSource
            // 
            this.divisionConfigBindingSource.DataSource = typeof(Division);
            // 
            // FirmDetailsConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.firmDetailsPanelControl);
            this.Name = "FirmDetailsConfigView";
            this.Size = new System.Drawing.Size(597, 273);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmDetailsPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionConfigBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
