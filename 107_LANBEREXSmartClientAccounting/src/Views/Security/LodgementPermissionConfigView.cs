/*
 * Edits a lodgement permission through three check boxes. LoadData casts the permission it is
 * given and binds it, so the boxes show its current flags. Commit then writes each box's Checked
 * state back onto that same object. LoadData must run before Commit, because Commit uses the
 * stored permission.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;


namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public class LodgementPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private LodgementPermission _permission;
        private IContainer components;
        private BindingSource permissionBindingSource;
        private CheckEdit modifyAllCheckEdit;
        private CheckEdit createLodgementCheckEdit;
        private CheckEdit lodgeCheckEdit;

        #region Ctor
        public LodgementPermissionConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region IPermissionConfigView Members

        public void LoadData(BDPrincipalPermission permission)
        {
            // The cast throws InvalidCastException if a different permission subtype is passed in.
            _permission = (LodgementPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // The values are copied by hand because these bindings use the default update mode,
            // which writes back only on validation. A box that still has focus may not have pushed
            // its value yet.
            _permission.CanCreate = createLodgementCheckEdit.Checked;
            _permission.CanLodge = lodgeCheckEdit.Checked;
            _permission.CanModifyAll = modifyAllCheckEdit.Checked;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            SuperToolTip modifyAllSuperToolTip = new SuperToolTip();
            ToolTipTitleItem modifyAllTitleItem = new ToolTipTitleItem();
            ToolTipItem modifyAllItem = new ToolTipItem();
            SuperToolTip createSuperToolTip = new SuperToolTip();
            ToolTipTitleItem createTitleItem = new ToolTipTitleItem();
            ToolTipItem createItem = new ToolTipItem();
            SuperToolTip lodgeSuperToolTip = new SuperToolTip();
            ToolTipTitleItem lodgeTitleItem = new ToolTipTitleItem();
            ToolTipItem lodgeItem = new ToolTipItem();
            this.modifyAllCheckEdit = new CheckEdit();
            this.permissionBindingSource = new BindingSource(this.components);
            this.createLodgementCheckEdit = new CheckEdit();
            this.lodgeCheckEdit = new CheckEdit();
            ((ISupportInitialize)(this.modifyAllCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((ISupportInitialize)(this.createLodgementCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.lodgeCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // modifyAllCheckEdit
            // 
            this.modifyAllCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanModifyAll", true));
            this.modifyAllCheckEdit.Location = new Point(3, 53);
            this.modifyAllCheckEdit.Name = "modifyAllCheckEdit";
            this.modifyAllCheckEdit.Properties.Caption = "Can Modify All Lodgements";
            this.modifyAllCheckEdit.Size = new Size(210, 19);
            modifyAllTitleItem.Text = "Can Modify All Lodgements";
            modifyAllItem.LeftIndent = 6;
            modifyAllItem.Text = "Users with this permission can change all aspects of lodgements.";
            modifyAllSuperToolTip.Items.Add(modifyAllTitleItem);
            modifyAllSuperToolTip.Items.Add(modifyAllItem);
            this.modifyAllCheckEdit.SuperTip = modifyAllSuperToolTip;
            this.modifyAllCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LodgementPermission);
            // 
            // createLodgementCheckEdit
            // 
            this.createLodgementCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanCreate", true));
            this.createLodgementCheckEdit.Location = new Point(3, 3);
            this.createLodgementCheckEdit.Name = "createLodgementCheckEdit";
            this.createLodgementCheckEdit.Properties.Caption = "Can Create Lodgement";
            this.createLodgementCheckEdit.Size = new Size(153, 19);
            createTitleItem.Text = "Can Create Lodgement";
            createItem.LeftIndent = 6;
            createItem.Text = "Users with this permission can create, modify or delete their own lodgements before it has been processed.";
            createSuperToolTip.Items.Add(createTitleItem);
            createSuperToolTip.Items.Add(createItem);
            this.createLodgementCheckEdit.SuperTip = createSuperToolTip;
            this.createLodgementCheckEdit.TabIndex = 1;
            // 
            // lodgeCheckEdit
            // 
            this.lodgeCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "CanLodge", true));
            this.lodgeCheckEdit.Location = new Point(3, 28);
            this.lodgeCheckEdit.Name = "lodgeCheckEdit";
            this.lodgeCheckEdit.Properties.Caption = "Can Lodge Lodgement";
            this.lodgeCheckEdit.Size = new Size(210, 19);
            lodgeTitleItem.Text = "Can Lodge Lodgement";
            lodgeItem.LeftIndent = 6;
            lodgeItem.Text = "Users with this permission can mark a lodgement as Lodged, signalling to the accounts department it is ready to be processed.";
            lodgeSuperToolTip.Items.Add(lodgeTitleItem);
            lodgeSuperToolTip.Items.Add(lodgeItem);
            this.lodgeCheckEdit.SuperTip = lodgeSuperToolTip;
            this.lodgeCheckEdit.TabIndex = 2;
            // 
            // LodgementPermissionConfigView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lodgeCheckEdit);
            this.Controls.Add(this.createLodgementCheckEdit);
            this.Controls.Add(this.modifyAllCheckEdit);
            this.MinimumSize = new Size(415, 88);
            this.Name = "LodgementPermissionConfigView";
            this.Size = new Size(415, 88);
            ((ISupportInitialize)(this.modifyAllCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((ISupportInitialize)(this.createLodgementCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.lodgeCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
