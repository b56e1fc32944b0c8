/*
 * Shows interest rate bands in an editable DevExpress grid and persists the grid's layout. The
 * presenter is injected through the Presenter setter, which links the presenter back to this view.
 * OnLoad signals readiness, and SetGlobalContext asks the presenter to load bands of TargetType 1.
 * The presenter then calls OnUpdateData with a change-tracking list, which is bound to the grid.
 * OnApplySettings must run before SetGlobalContext or OnSaveSettings, because both read the config
 * field that it fills.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using DevExpress.XtraEditors.Repository;
using LANBEREX.Infrastructure.Interface;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    [SmartPart]
    public class InterestRateBandListView : BaseView, IInterestRateBandListView
    {
        /// <summary>
        /// Set only through the Presenter setter; OnLoad, SetGlobalContext and Commit dereference
        /// it, so injection must happen first.
        /// </summary>
        private InterestRateBandListViewPresenter _presenter;
        private LANBEREX.Accounting.Interface.DataTypes.InterestRateBandCriteria _criteria;
        /// <summary>
        /// Null until OnApplySettings runs; after that it is never null.
        /// </summary>
        private InterestRateBandListViewConfig config;

        public InterestRateBandListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The builder creates a fresh presenter for each view and injects it here.
        /// </summary>
        [CreateNew]
        public InterestRateBandListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Setting View links the presenter back, so its OnUpdateData calls reach this
                // instance.
                this._presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after the base load, so the controls already exist when the presenter starts
            // loading.
            this._presenter.OnViewReady();                      
        }
        
        public void SetGlobalContext()
        {
            // TargetType 1 matches the value that OnUpdateData gives to rows added in the grid.
            this._criteria = new LANBEREX.Accounting.Interface.DataTypes.InterestRateBandCriteria
            {
                TargetType = 1,
            };
            this._presenter.LoadData(this._criteria);
           
            var viewConfig = this.config.GlobalViewLayout;
          
        }

        public void Commit()
        {           
            // The presenter saves the tracked changes and then reloads, which rebinds the grid
            // through OnUpdateData.
            this._presenter.Commit();
        }

        public DevExpress.XtraGrid.GridControl BillingRatesGridControl
        {
            get { return this.billingRatesGridControl; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView BillingRatesGridView
        {
            get { return this.billingRatesGridView; }
        }

        public void Print()
        {
        }

        #region IInterestRateBandListView Members
        /// <summary>
        /// Called after each load with a new list, so the AddingNew handler is attached once per
        /// list rather than piling up on one list.
        /// </summary>
        void IInterestRateBandListView.OnUpdateData(LANBEREX.Infrastructure.Interface.ItemTrackingList<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInterestRateBand> rateDefinitions)
        {
            rateDefinitions.AddingNew += delegate(Object s, AddingNewEventArgs e)
            {
                // The grid's new-item row asks the list for an object, and this supplies a wrapper
                // of the bound type with TargetType preset.
                FormattedInterestRateBand irf = new FormattedInterestRateBand (new LANBEREX.Infrastructure.Domain.InterestRateBand
                {
                        TargetType = 1,
                });
                e.NewObject = irf;
            };

            // Replacing the data source drops the previous list, along with any edits not yet
            // committed.
            this.rateDefinitionBindingSource.DataSource = rateDefinitions;
            // Enables the control once data is bound.
            this.Enabled = true;
        }

        #endregion  

        protected override void OnSaveSettings()
        {
            // The layout is serialized to bytes, and ToArray copies the whole written buffer
            // whatever the stream position.
            var memoryStream = new MemoryStream();
            this.billingRatesGridView.SaveLayoutToStream(memoryStream);
            this.config.GlobalViewLayout = memoryStream.ToArray();

            this.SaveViewConfig(this.config);
        }

        protected override void OnApplySettings()
        {
            // Falls back to a new config when none is stored, so a first run starts with a null
            // layout.
            this.config =this.GetViewConfig<InterestRateBandListViewConfig>();
            
            if(config==null)
            {
                config = new InterestRateBandListViewConfig();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Config
        /// <summary>
        /// The DataContract and DataMember attributes let the config store serialize
        /// GlobalViewLayout along with BaseConfig.
        /// </summary>
        [DataContract]
        class InterestRateBandListViewConfig: LANBEREX.Infrastructure.Interface.Configuration.BaseConfig
        {
            [DataMember]
            public byte[] GlobalViewLayout
            {
                get;
                set;
            }
        }

        #endregion

        #region Component Designer generated Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource rateDefinitionBindingSource;
        private DevExpress.XtraGrid.GridControl billingRatesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView billingRatesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colFromAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit gridViewDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox jobTitleItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox matterCategoryItemComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn colEffectiveFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colInterestRate;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rateDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.billingRatesGridControl = new DevExpress.XtraGrid.GridControl();
            this.billingRatesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEffectiveFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colFromAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colInterestRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.jobTitleItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.matterCategoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRatesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRatesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryItemComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // rateDefinitionBindingSource
            // 
            this.rateDefinitionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInterestRateBand);
            // 
            // billingRatesGridControl
            // 
            this.billingRatesGridControl.DataSource = this.rateDefinitionBindingSource;
            this.billingRatesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.billingRatesGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.billingRatesGridControl.Location = new System.Drawing.Point(0, 0);
            this.billingRatesGridControl.MainView = this.billingRatesGridView;
            this.billingRatesGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.billingRatesGridControl.Name = "billingRatesGridControl";
            this.billingRatesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.gridViewDateEdit,
            this.jobTitleItemComboBox,
            this.matterCategoryItemComboBox,
            this.repositoryItemMemoEdit1,
            this.repositoryItemMemoEdit2});
            this.billingRatesGridControl.Size = new System.Drawing.Size(669, 400);
            this.billingRatesGridControl.TabIndex = 9;
            this.billingRatesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.billingRatesGridView});
            // 
            // billingRatesGridView
            // 
            this.billingRatesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.billingRatesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.billingRatesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEffectiveFrom,
            this.colFromAmount,
            this.colInterestRate});
            this.billingRatesGridView.DetailHeight = 437;
            this.billingRatesGridView.GridControl = this.billingRatesGridControl;
            this.billingRatesGridView.Name = "billingRatesGridView";
            this.billingRatesGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.billingRatesGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.billingRatesGridView.OptionsCustomization.AllowGroup = false;
            this.billingRatesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.billingRatesGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.billingRatesGridView.OptionsView.ShowDetailButtons = false;
            this.billingRatesGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colEffectiveFrom
            // 
            this.colEffectiveFrom.Caption = "Effective From";
            this.colEffectiveFrom.ColumnEdit = this.gridViewDateEdit;
            this.colEffectiveFrom.FieldName = "EffectiveFrom";
            this.colEffectiveFrom.MinWidth = 25;
            this.colEffectiveFrom.Name = "colEffectiveFrom";
            this.colEffectiveFrom.Visible = true;
            this.colEffectiveFrom.VisibleIndex = 1;
            this.colEffectiveFrom.Width = 409;
            // 
            // gridViewDateEdit
            // 
            this.gridViewDateEdit.AutoHeight = false;
            this.gridViewDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gridViewDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.gridViewDateEdit.Name = "gridViewDateEdit";
            // 
            // colFromAmount
            // 
            this.colFromAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colFromAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFromAmount.Caption = "From Amount";
            this.colFromAmount.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colFromAmount.DisplayFormat.FormatString = "c2";
            this.colFromAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFromAmount.FieldName = "FromAmount";
            this.colFromAmount.MinWidth = 25;
            this.colFromAmount.Name = "colFromAmount";
            this.colFromAmount.Visible = true;
            this.colFromAmount.VisibleIndex = 0;
            this.colFromAmount.Width = 502;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // colInterestRate
            // 
            this.colInterestRate.Caption = "Interest Rate";
            this.colInterestRate.ColumnEdit = this.repositoryItemMemoEdit2;
            this.colInterestRate.DisplayFormat.FormatString = "{0:0.00}%";
            this.colInterestRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterestRate.FieldName = "InterestRate";
            this.colInterestRate.MinWidth = 25;
            this.colInterestRate.Name = "colInterestRate";
            this.colInterestRate.Visible = true;
            this.colInterestRate.VisibleIndex = 2;
            this.colInterestRate.Width = 421;
            // 
            // repositoryItemMemoEdit2
            // 
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            // 
            // jobTitleItemComboBox
            // 
            this.jobTitleItemComboBox.AutoHeight = false;
            this.jobTitleItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.jobTitleItemComboBox.Name = "jobTitleItemComboBox";
            this.jobTitleItemComboBox.NullText = "[Any]";
            this.jobTitleItemComboBox.NullValuePrompt = "[Any]";
            this.jobTitleItemComboBox.NullValuePromptShowForEmptyValue = true;
            this.jobTitleItemComboBox.Sorted = true;
            // 
            // matterCategoryItemComboBox
            // 
            this.matterCategoryItemComboBox.AutoHeight = false;
            this.matterCategoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterCategoryItemComboBox.Name = "matterCategoryItemComboBox";
            this.matterCategoryItemComboBox.NullText = "[Any]";
            this.matterCategoryItemComboBox.NullValuePrompt = "[Any]";
            this.matterCategoryItemComboBox.NullValuePromptShowForEmptyValue = true;
            this.matterCategoryItemComboBox.Sorted = true;
            // 
            // InterestRateBandListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.billingRatesGridControl);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "InterestRateBandListView";
            this.Size = new System.Drawing.Size(669, 400);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRatesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRatesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryItemComboBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
