/*
 * Shows and edits one entity's associations with other entities in a DevExpress grid, plus a
 * primary-associate picker and a details panel for the selected associate. Injecting the presenter
 * through the Presenter setter wires the view to it and attaches an EntitySelector to the
 * Associate column. The presenter then pushes data in through UpdateView and UpdateLookUp, which
 * fill the binding sources behind the grid, the lookups and the detail labels. Ribbon buttons,
 * popup menu items, grid keys and editor events call back into the presenter to create, remove or
 * open associations and entities. ValidateChildren and Commit let the caller check the rows and
 * post pending grid edits.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.Skins;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraGrid.Columns;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.Infrastructure.Library;
using DevExpress.XtraEditors.Controls;

#endregion

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The view for managing the assocates of a contact.
    /// </summary>
    [SmartPart]
    public class EntityAssociatesView : BaseView, 
        IRibbonTabPageView, 
        IEntityAssociatesView
    {
        #region Fields

        /// <summary>
        /// The available association types.
        /// </summary>
        IList<DirectedAssociationType> associationTypes;

        /// <summary>
        /// Created in the Presenter setter and bound to colOtherEntity; null until a presenter is
        /// injected. Its ItemSelectionCommitted event is routed to
        /// entityListView_EntitySelectionCommit.
        /// </summary>
        EntitySelector entitySelector;

        /// <summary>
        /// The list last passed to UpdateView; the same list also feeds associatesBindingSource and
        /// so the primary associate lookup.
        /// </summary>
        IList<FormattedEntity> associates;

        /// <summary>
        /// Set only through the Presenter property; almost every handler dereferences it, so
        /// injection must happen before the page is activated or any button is clicked.
        /// </summary>
        EntityAssociatesViewPresenter _presenter;

        /// <summary>
        /// Designer container that owns the binding sources and popup menu, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityAssociatesView" /> class.
        /// </summary>
        public EntityAssociatesView()
        {
            // Builds every control, column and binding source; the Presenter setter uses
            // colOtherEntity, which exists only after this call.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets and injects the <see cref="EntityAssociatesViewPresenter"/> responsible for updating this view.
        /// </summary>
        [CreateNew]
        public EntityAssociatesViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The view is attached before anything else, so the presenter can already call
                // back into UpdateView or UpdateLookUp.
                _presenter.View = this;

                entitySelector = new EntitySelector(colOtherEntity);
                // The selector is registered in a new child WorkItem created under the presenter's
                // WorkItem, not in the presenter's own WorkItem.
                _presenter.WorkItem.WorkItems.AddNew<WorkItem>().Items.Add(entitySelector);

                entitySelector.ItemSelectionCommitted += entityListView_EntitySelectionCommit;
            }
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Runs base validation first, then checks every association row without stopping at the
        /// first failure, so each bad row gets its own error. Example: with two rows, one of which
        /// has AssociationTypeID 0, only that row is marked and the result is false even if base
        /// validation passed.
        /// </summary>
        public override bool ValidateChildren()
        {
            bool valid = base.ValidateChildren();

            foreach (FormattedEntityAssociation a in associationBindingSource.Cast<FormattedEntityAssociation>())
            {
                if (a.AssociationType == null || a.AssociationType.AssociationTypeID == 0)
                {
                    a.SetPropertyError("AssociationType", "Please specify the association type.");
                    valid = false;
                }
            }

            return valid;
        }

        #region IRibbonTabPageView Members

        public BarCheckItem TabBarItem
        {
            get { return tabBarCheckItem; }
        }

        /// <summary>
        /// Returns a new one-element array on each call, holding the group also linked to the popup
        /// menu.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
        {
            get { return new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { associatesRibbonPageGroup }; }
        }

        public void OnPageActivate()
        {
            // Adds the same group instance that OnPageDeactivate removes, so the contextual ribbon
            // shows the Associates buttons only while this page is active.
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(associatesRibbonPageGroup);
        }

        public void OnPageDeactivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(associatesRibbonPageGroup);
        }

        public void OnPageLoad()
        {

        }
        #endregion

        #region IEntityAssociatesView Members

        void IEntityAssociatesView.UpdateView(FormattedEntity entity, ItemTrackingList<FormattedEntityAssociation> associations, IList<FormattedEntity> associates)
        {
            entityBindingSource.DataSource = entity;
            // Same visibility rule as entityBindingSource_PositionChanged: the primary associate
            // picker exists only for organisations.
            primaryAssociatePanelControl.Visible = entity.EntityTypeID == (short)EntityType.Organisation;

                    associations.EntityAdded += (s, e) =>
                    {
                        // The list index is converted to a grid row handle because the grid sorts
                        // by colOtherEntity, so list order and row order can differ.
                        associationGridView.FocusedRowHandle = associationGridView.GetRowHandle(e.Index);
                    };

                    associations.EntityRemoved += (s, e) =>
                    {
                        string x = e.ToString();
                    };

            associationBindingSource.DataSource = associations;
            associationBindingSource.ListChanged += (s, e) =>
            {
                e.ToString();
            };

            // The chained assignment keeps the list in the field and binds it in one step.
            associatesBindingSource.DataSource = this.associates = associates;
        }

        void IEntityAssociatesView.UpdateLookUp(IList<DirectedAssociationType> associationTypes)
        {
            // The unfiltered list is kept because associationCardView_ShownEditor filters it again
            // every time the association type editor opens.
            associationTypeBindingSource.DataSource = this.associationTypes = associationTypes;
        }

        public bool Commit()
        {
            // Posts the focused row's pending edit to the data source; the result is the grid's
            // verdict on whether that update succeeded.
            return associationGridView.UpdateCurrentRow();
        }
        #endregion

        #region UI Event Handlers

        private void ShowSearch()
        {
            entitySelector.Show();
        }

        private void SetAssociationCategory(string category)
        {
            _presenter.SetAssociationCategory(category);
        }

        /// <summary>
        /// Handles a committed choice in the entity selector.
        /// </summary>
        private void entityListView_EntitySelectionCommit(object sender, SelectEventArgs e)
        {
            // A null selection is ignored.
            if (e.SelectedItem == null)
            {
                return;
            }

            // A new association is created only while the grid's new-item row is focused; when an
            // existing row is focused, the presenter is not called from here.
            if (associationGridView.IsNewItemRow(associationGridView.FocusedRowHandle))
            {
                _presenter.CreateAssociation((FormattedEntity)e.SelectedItem);
            }
        }
        #endregion
       
        private void newAssociateBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateEntity();
        }

        /// <summary>
        /// The Delete key does the same as the Remove Association button: delete the selected grid
        /// rows, then let the presenter clean up associates.
        /// </summary>
        private void associationGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                associationGridView.DeleteSelectedRows();
                _presenter.DeleteUnusedAssociates();
            }
        }

        private void associationCardView_ShowingEditor(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Narrows the association type dropdown to types that fit the two entity kinds of the
        /// focused row; other columns and rows missing either end are left alone.
        /// </summary>
        private void associationCardView_ShownEditor(object sender, EventArgs e)
        {
            if (associationGridView.FocusedColumn == colAssociationType)
            {
                FormattedEntityAssociation assoc = (FormattedEntityAssociation)associationGridView.GetRow(associationGridView.FocusedRowHandle);
                if (assoc == null || assoc.ThisEntity == null || assoc.OtherEntity == null)
                {
                    return;
                }

                string category;
                bool? isReverse = null;
                // II is chosen only when both ends are individuals and OO only when both are
                // organisations; any other pair falls to IO.
                if (assoc.ThisEntity.EntityTypeID == (short)EntityType.Individual && assoc.OtherEntity.EntityTypeID == (short)EntityType.Individual)
                {
                    category = "II";
                }
                else if (assoc.ThisEntity.EntityTypeID == (short)EntityType.Organisation && assoc.OtherEntity.EntityTypeID == (short)EntityType.Organisation)
                {
                    category = "OO";
                }
                else
                {
                    category = "IO";
                    // For IO, the direction is false only for Individual to Organisation and true
                    // for every other mixed pair. Example: this Organisation, other Individual
                    // gives category IO with isReverse true, so only types with Category IO and
                    // IsReverse true are offered; for II and OO, isReverse stays null and
                    // direction is not filtered.
                    isReverse = assoc.ThisEntity.EntityTypeID == (short)EntityType.Individual && assoc.OtherEntity.EntityTypeID == (short)EntityType.Organisation ? false : true;
                }

                ((DevExpress.XtraEditors.LookUpEdit)associationGridView.ActiveEditor).Properties.DataSource =
                    new BindingList<DirectedAssociationType>(
                    associationTypes.Where(at => at.Category == category && (isReverse == null || isReverse.Value == at.IsReverse)).ToList());
            }
        }

        /// <summary>
        /// Also wired to associateEntityBindingSource.PositionChanged, but it always reads
        /// entityBindingSource.Current, so both events re-apply the organisation-only rule to the
        /// edited entity.
        /// </summary>
        private void entityBindingSource_PositionChanged(object sender, EventArgs e)
        {
            var entity = (FormattedEntity)entityBindingSource.Current;
            if (entity == null)
            {
                return;
            }

            primaryAssociatePanelControl.Visible = entity.EntityTypeID == (short)EntityType.Organisation;
        }

        private void primaryAssociateLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Index 1 is the second editor button, the Delete button added after the Combo button,
            // which clears the primary associate.
            if (e.Button.Index == 1)
            {
                var entity = (FormattedEntity)entityBindingSource.Current;
                if (entity == null)
                {
                    return;
                }

                entity.PrimaryAssociate = null;
            }
        }

        /// <summary>
        /// Keeps the Open button and the detail labels in step with the focused association.
        /// </summary>
        private void associationBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            FormattedEntityAssociation assoc = (FormattedEntityAssociation)associationBindingSource.Current;
            openEntityButton.Enabled = assoc != null && assoc.OtherEntity != null;
            if (assoc == null)
            {
                return;
            }

            // When the current row has no other entity yet, a blank FormattedEntity is bound so
            // the labels are cleared instead of keeping the previous associate's values.
            associateEntityBindingSource.DataSource = assoc != null && assoc.OtherEntity != null
                ? assoc.OtherEntity
                : new FormattedEntity(new Entity());
        }

        private void openEntityButton_Click(object sender, EventArgs e)
        {
            FormattedEntityAssociation assoc = (FormattedEntityAssociation)associationBindingSource.Current;
            // The button's enabled state is recalculated when the current association changes and
            // when it is clicked.
            openEntityButton.Enabled = assoc != null && assoc.OtherEntity != null;
            if (assoc == null || assoc.OtherEntity == null)
            {
                return;
            }

            _presenter.OpenEntity(assoc.OtherEntity);
        }

        /// <summary>
        /// The association is created with no entity first, and the search is then shown so the
        /// user can pick one; that pick arrives in entityListView_EntitySelectionCommit.
        /// </summary>
        private void addAssociateBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateAssociation(null);
            ShowSearch();
        }

        private void removeAssociationBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            associationGridView.DeleteSelectedRows();
            // The presenter is called after the rows are gone, so it works on the list without
            // them.
            _presenter.DeleteUnusedAssociates();
        }

        /// <summary>
        /// Replaces the grid's built-in context menu with the Associates popup at the click point.
        /// </summary>
        private void associationGridView_ShowGridMenu(object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
        {
            if (e.HitInfo.InRow && e.HitInfo.InRowCell)
            {
                removeAssociationBarButton.Enabled = e.HitInfo.InRowCell;
                // Remove is enabled and the menu refreshed only for a click inside a row cell;
                // elsewhere Remove keeps its previous enabled state.
                _presenter.RefreshMainMenu();
            }

            associatesPopupMenu.ShowPopup(associationGridControl.PointToScreen(e.Point));
            // Setting Allow to false stops the grid from showing its own menu as well.
            e.Allow = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the designer container and, with it, the binding sources and popup menu
                // it owns.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.openEntityButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.associateEntityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.associationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.associationGridControl = new DevExpress.XtraGrid.GridControl();
            this.associationGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOtherFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAssociationType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.associationTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.associationTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.associationDescriptionMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colOtherEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.otherEntityButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.newAssociateBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.removeAssociationBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.addAssociateBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.associatesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.primaryAssociatePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.primaryAssociateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.associatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.associatesPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.associateEntityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationDescriptionMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherEntityButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryAssociatePanelControl)).BeginInit();
            this.primaryAssociatePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primaryAssociateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatesPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.groupControl2);
            this.groupControl1.Controls.Add(this.associationGridControl);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 128);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(628, 268);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Associates";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.openEntityButton);
            this.groupControl2.Controls.Add(this.labelControl15);
            this.groupControl2.Controls.Add(this.labelControl14);
            this.groupControl2.Controls.Add(this.labelControl12);
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Controls.Add(this.labelControl13);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.labelControl11);
            this.groupControl2.Controls.Add(this.labelControl10);
            this.groupControl2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associationBindingSource, "OtherFullName", true));
            this.groupControl2.Location = new System.Drawing.Point(5, 159);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(618, 104);
            this.groupControl2.TabIndex = 2;
            this.groupControl2.Text = "Associate Details";
            // 
            // openEntityButton
            // 
            this.openEntityButton.Image = IconResources.Entity_Open_16;
            this.openEntityButton.Location = new System.Drawing.Point(5, 76);
            this.openEntityButton.Name = "openEntityButton";
            this.openEntityButton.Size = new System.Drawing.Size(76, 23);
            this.openEntityButton.TabIndex = 14;
            this.openEntityButton.Text = "Open";
            this.openEntityButton.Click += new System.EventHandler(this.openEntityButton_Click);
            // 
            // labelControl15
            // 
            this.labelControl15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associateEntityBindingSource, "BillingAddress", true));
            this.labelControl15.Location = new System.Drawing.Point(422, 23);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(191, 67);
            this.labelControl15.TabIndex = 13;
            this.labelControl15.Text = "-";
            // 
            // associateEntityBindingSource
            // 
            this.associateEntityBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            this.associateEntityBindingSource.PositionChanged += new System.EventHandler(this.entityBindingSource_PositionChanged);
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.Location = new System.Drawing.Point(367, 23);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(49, 13);
            this.labelControl14.TabIndex = 8;
            this.labelControl14.Text = "Address:";
            // 
            // labelControl12
            // 
            this.labelControl12.AutoEllipsis = true;
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associateEntityBindingSource, "PrimaryFax", true));
            this.labelControl12.Location = new System.Drawing.Point(221, 47);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(140, 13);
            this.labelControl12.TabIndex = 10;
            this.labelControl12.Text = "-";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Location = new System.Drawing.Point(177, 71);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(33, 13);
            this.labelControl6.TabIndex = 12;
            this.labelControl6.Text = "Email:";
            // 
            // labelControl13
            // 
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl13.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associateEntityBindingSource, "PrimaryEmail", true));
            this.labelControl13.Location = new System.Drawing.Point(221, 71);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(140, 13);
            this.labelControl13.TabIndex = 11;
            this.labelControl13.Text = "-";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(177, 47);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(23, 13);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Fax:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(5, 23);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(89, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Contact Person:";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Location = new System.Drawing.Point(177, 23);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(38, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "Phone:";
            // 
            // labelControl11
            // 
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl11.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associateEntityBindingSource, "PrimaryPhone", true));
            this.labelControl11.Location = new System.Drawing.Point(221, 23);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(140, 13);
            this.labelControl11.TabIndex = 4;
            this.labelControl11.Text = "-";
            // 
            // labelControl10
            // 
            this.labelControl10.AutoEllipsis = true;
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.associateEntityBindingSource, "PrimaryAssociateContact", true));
            this.labelControl10.Location = new System.Drawing.Point(16, 42);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(155, 28);
            this.labelControl10.TabIndex = 5;
            this.labelControl10.Text = "-";
            // 
            // associationBindingSource
            // 
            this.associationBindingSource.AllowNew = true;
            this.associationBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntityAssociation);
            this.associationBindingSource.CurrentItemChanged += new System.EventHandler(this.associationBindingSource_CurrentItemChanged);
            // 
            // associationGridControl
            // 
            this.associationGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.associationGridControl.DataSource = this.associationBindingSource;
            this.associationGridControl.Location = new System.Drawing.Point(5, 23);
            this.associationGridControl.MainView = this.associationGridView;
            this.associationGridControl.Name = "associationGridControl";
            this.associationGridControl.Padding = new System.Windows.Forms.Padding(6);
            this.associationGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.associationTypeLookUpEdit,
            this.associationDescriptionMemoEdit,
            this.otherEntityButtonEdit});
            this.associationGridControl.ShowOnlyPredefinedDetails = true;
            this.associationGridControl.Size = new System.Drawing.Size(618, 130);
            this.associationGridControl.TabIndex = 1;
            this.associationGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.associationGridView});
            this.associationGridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.associationGridControl_KeyDown);
            // 
            // associationGridView
            // 
            this.associationGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.associationGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.associationGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOtherFullName,
            this.colAssociationType,
            this.colDescription,
            this.colOtherEntity});
            this.associationGridView.GridControl = this.associationGridControl;
            this.associationGridView.Name = "associationGridView";
            this.associationGridView.NewItemRowText = "Click here to add a new association";
            this.associationGridView.OptionsDetail.EnableMasterViewMode = false;
            this.associationGridView.OptionsDetail.ShowDetailTabs = false;
            this.associationGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.associationGridView.OptionsView.ShowGroupPanel = false;
            this.associationGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colOtherEntity, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.associationGridView.ShownEditor += new System.EventHandler(this.associationCardView_ShownEditor);
            this.associationGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.associationGridView_ShowGridMenu);
            // 
            // colOtherFullName
            // 
            this.colOtherFullName.Caption = "Full Name";
            this.colOtherFullName.FieldName = "OtherFullName";
            this.colOtherFullName.Name = "colOtherFullName";
            this.colOtherFullName.OptionsColumn.ReadOnly = true;
            this.colOtherFullName.Width = 229;
            // 
            // colAssociationType
            // 
            this.colAssociationType.Caption = "Association";
            this.colAssociationType.ColumnEdit = this.associationTypeLookUpEdit;
            this.colAssociationType.FieldName = "AssociationType";
            this.colAssociationType.Name = "colAssociationType";
            this.colAssociationType.Visible = true;
            this.colAssociationType.VisibleIndex = 1;
            this.colAssociationType.Width = 103;
            // 
            // associationTypeLookUpEdit
            // 
            this.associationTypeLookUpEdit.AutoHeight = false;
            this.associationTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.associationTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DirectedDisplayName", "DirectedDisplayName", 120, DevExpress.Utils.FormatType.None, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
            this.associationTypeLookUpEdit.DataSource = this.associationTypeBindingSource;
            this.associationTypeLookUpEdit.DisplayMember = "DirectedDisplayName";
            this.associationTypeLookUpEdit.Name = "associationTypeLookUpEdit";
            this.associationTypeLookUpEdit.NullText = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property;
            this.associationTypeLookUpEdit.ShowFooter = false;
            this.associationTypeLookUpEdit.ShowHeader = false;
            // 
            // associationTypeBindingSource
            // 
            this.associationTypeBindingSource.AllowNew = false;
            this.associationTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.DirectedAssociationType);
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Notes";
            this.colDescription.ColumnEdit = this.associationDescriptionMemoEdit;
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 263;
            // 
            // associationDescriptionMemoEdit
            // 
            this.associationDescriptionMemoEdit.LinesCount = 2;
            this.associationDescriptionMemoEdit.Name = "associationDescriptionMemoEdit";
            // 
            // colOtherEntity
            // 
            this.colOtherEntity.Caption = "Associate";
            this.colOtherEntity.ColumnEdit = this.otherEntityButtonEdit;
            this.colOtherEntity.FieldName = "OtherEntity";
            this.colOtherEntity.Name = "colOtherEntity";
            this.colOtherEntity.Visible = true;
            this.colOtherEntity.VisibleIndex = 0;
            this.colOtherEntity.Width = 231;
            // 
            // otherEntityButtonEdit
            // 
            this.otherEntityButtonEdit.AutoHeight = false;
            this.otherEntityButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.otherEntityButtonEdit.Name = "otherEntityButtonEdit";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationIcon = null;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tabBarCheckItem,
            this.newAssociateBarButton,
            this.removeAssociationBarButton,
            this.addAssociateBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 6;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.SelectedPage = this.ribbonPage1;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(628, 95);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below;
            this.ribbonControl1.Visible = false;
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Associates";
            this.tabBarCheckItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.users11;
            this.tabBarCheckItem.Id = 0;
            this.tabBarCheckItem.LargeGlyph = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.users1;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // newAssociateBarButton
            // 
            this.newAssociateBarButton.Caption = "New Associate...";
            this.newAssociateBarButton.Id = 1;
            this.newAssociateBarButton.LargeGlyph = IconResources.Entity_New_32;
            this.newAssociateBarButton.Name = "newAssociateBarButton";
            this.newAssociateBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem1.Text = "New Associate";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Create a new contact that will become an associate of this contact.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.newAssociateBarButton.SuperTip = superToolTip1;
            this.newAssociateBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newAssociateBarButton_ItemClick);
            // 
            // removeAssociationBarButton
            // 
            this.removeAssociationBarButton.Caption = "Remove Association";
            this.removeAssociationBarButton.Id = 2;
            this.removeAssociationBarButton.LargeGlyph = IconResources.Entity_Remove_32;
            this.removeAssociationBarButton.Name = "removeAssociationBarButton";
            this.removeAssociationBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem2.Text = "Remove Association";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Remove the association to contact.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.removeAssociationBarButton.SuperTip = superToolTip2;
            this.removeAssociationBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeAssociationBarButton_ItemClick);
            // 
            // addAssociateBarButton
            // 
            this.addAssociateBarButton.Caption = "Add Association";
            this.addAssociateBarButton.Id = 5;
            this.addAssociateBarButton.LargeGlyph = IconResources.Entity_Add_32;
            this.addAssociateBarButton.Name = "addAssociateBarButton";
            this.addAssociateBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem3.Text = "Add Association";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Add an association to an existing contact.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.addAssociateBarButton.SuperTip = superToolTip3;
            this.addAssociateBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addAssociateBarButton_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.associatesRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // associatesRibbonPageGroup
            // 
            this.associatesRibbonPageGroup.AllowTextClipping = false;
            this.associatesRibbonPageGroup.ItemLinks.Add(this.addAssociateBarButton);
            this.associatesRibbonPageGroup.ItemLinks.Add(this.removeAssociationBarButton);
            this.associatesRibbonPageGroup.ItemLinks.Add(this.newAssociateBarButton);
            this.associatesRibbonPageGroup.Name = "associatesRibbonPageGroup";
            this.associatesRibbonPageGroup.ShowCaptionButton = false;
            this.associatesRibbonPageGroup.Text = "Associates";
            // 
            // primaryAssociatePanelControl
            // 
            this.primaryAssociatePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.primaryAssociatePanelControl.Controls.Add(this.labelControl1);
            this.primaryAssociatePanelControl.Controls.Add(this.primaryAssociateLookUpEdit);
            this.primaryAssociatePanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.primaryAssociatePanelControl.Location = new System.Drawing.Point(0, 95);
            this.primaryAssociatePanelControl.Name = "primaryAssociatePanelControl";
            this.primaryAssociatePanelControl.Size = new System.Drawing.Size(628, 33);
            this.primaryAssociatePanelControl.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(5, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(106, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Primary Associate:";
            // 
            // primaryAssociateLookUpEdit
            // 
            this.primaryAssociateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entityBindingSource, "PrimaryAssociate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.primaryAssociateLookUpEdit.Location = new System.Drawing.Point(117, 6);
            this.primaryAssociateLookUpEdit.Name = "primaryAssociateLookUpEdit";
            this.primaryAssociateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property, -1, true, true, false, DevExpress.XtraEditors.ImageLocation.BeforeText, ((System.Drawing.Image)(null)), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property, null, superToolTip4, true)});
            this.primaryAssociateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Full Name", 49, DevExpress.Utils.FormatType.None, global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.primaryAssociateLookUpEdit.Properties.DataSource = this.associatesBindingSource;
            this.primaryAssociateLookUpEdit.Properties.DisplayMember = "FullName";
            this.primaryAssociateLookUpEdit.Properties.NullText = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.View_Control_Property;
            this.primaryAssociateLookUpEdit.Properties.ShowFooter = false;
            this.primaryAssociateLookUpEdit.Properties.ShowHeader = false;
            this.primaryAssociateLookUpEdit.Size = new System.Drawing.Size(172, 20);
            toolTipTitleItem4.Text = "Primary Associate";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Specify the primary associate - the default contact person for this organisation." +
                "";
            superToolTip5.Items.Add(toolTipTitleItem4);
            superToolTip5.Items.Add(toolTipItem4);
            this.primaryAssociateLookUpEdit.SuperTip = superToolTip5;
            this.primaryAssociateLookUpEdit.TabIndex = 0;
            this.primaryAssociateLookUpEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.primaryAssociateLookUpEdit_ButtonClick);
            toolTipTitleItem5.Text = "Remove Primary Associate";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Specify that this organisation does not have a primary associate.";
            superToolTip4.Items.Add(toolTipTitleItem5);
            superToolTip4.Items.Add(toolTipItem5);
            // 
            // entityBindingSource
            // 
            this.entityBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            this.entityBindingSource.PositionChanged += new System.EventHandler(this.entityBindingSource_PositionChanged);
            // 
            // associatesBindingSource
            // 
            this.associatesBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            // 
            // associatesPopupMenu
            // 
            this.associatesPopupMenu.ItemLinks.Add(this.addAssociateBarButton);
            this.associatesPopupMenu.ItemLinks.Add(this.removeAssociationBarButton);
            this.associatesPopupMenu.ItemLinks.Add(this.newAssociateBarButton, true);
            this.associatesPopupMenu.Name = "associatesPopupMenu";
            this.associatesPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // EntityAssociatesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.primaryAssociatePanelControl);
            this.Controls.Add(this.ribbonControl1);
            this.MinimumSize = new System.Drawing.Size(628, 343);
            this.Name = "EntityAssociatesView";
            this.Size = new System.Drawing.Size(628, 396);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.associateEntityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associationDescriptionMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherEntityButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryAssociatePanelControl)).EndInit();
            this.primaryAssociatePanelControl.ResumeLayout(false);
            this.primaryAssociatePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primaryAssociateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.associatesPopupMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl associationGridControl;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup associatesRibbonPageGroup;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        /// <summary>
        /// Grid data source holding FormattedEntityAssociation rows; AllowNew lets the grid's
        /// new-item row add rows, and CurrentItemChanged drives the details panel.
        /// </summary>
        private System.Windows.Forms.BindingSource associationBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit associationTypeLookUpEdit;
        /// <summary>
        /// Backs the association type column's lookup with the full type list; the editor that is
        /// open gets a filtered copy.
        /// </summary>
        private System.Windows.Forms.BindingSource associationTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit associationDescriptionMemoEdit;
        private DevExpress.XtraBars.BarButtonItem newAssociateBarButton;
        private DevExpress.XtraBars.BarButtonItem removeAssociationBarButton;
        private DevExpress.XtraBars.BarButtonItem addAssociateBarButton;
        private DevExpress.XtraEditors.PanelControl primaryAssociatePanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit primaryAssociateLookUpEdit;
        /// <summary>
        /// Holds the single entity being edited; the primary associate lookup binds its
        /// PrimaryAssociate here with OnPropertyChanged updates.
        /// </summary>
        private System.Windows.Forms.BindingSource entityBindingSource;
        /// <summary>
        /// Supplies the choices for the primary associate lookup, sorted by FullName in the
        /// dropdown.
        /// </summary>
        private System.Windows.Forms.BindingSource associatesBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView associationGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colAssociationType;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherFullName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        /// <summary>
        /// Holds the other entity of the focused association, or a blank one, and feeds the phone,
        /// fax, email, address and contact labels.
        /// </summary>
        private System.Windows.Forms.BindingSource associateEntityBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.SimpleButton openEntityButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit otherEntityButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntity;
        /// <summary>
        /// Links the same three bar buttons as the ribbon group, so enabling Remove here also
        /// affects the ribbon.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu associatesPopupMenu;
    }
}
