using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView;

partial class ApprovalFilterView
{
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
        if ( disposing && ( components != null ) )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
        this.conditionFilterControl = new DevExpress.XtraEditors.FilterControl();
        this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
        this.dataSourceGridControl = new DevExpress.XtraGrid.GridControl();
        this.dataSourceGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.saveSimpleButton = new DevExpress.XtraEditors.SimpleButton();
        ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
        this.panelControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
        this.panelControl2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridView)).BeginInit();
        this.SuspendLayout();
        // 
        // panelControl1
        // 
        this.panelControl1.Controls.Add(this.conditionFilterControl);
        this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelControl1.Location = new System.Drawing.Point(0, 0);
        this.panelControl1.Name = "panelControl1";
        this.panelControl1.Size = new System.Drawing.Size(577, 371);
        this.panelControl1.TabIndex = 3;
        // 
        // conditionFilterControl
        // 
        this.conditionFilterControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.conditionFilterControl.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.conditionFilterControl.Location = new System.Drawing.Point(5, 5);
        this.conditionFilterControl.Name = "conditionFilterControl";
        this.conditionFilterControl.NodeSeparatorHeight = 2;
        this.conditionFilterControl.Size = new System.Drawing.Size(567, 360);
        this.conditionFilterControl.TabIndex = 0;
        this.conditionFilterControl.Text = "filterControl1";
        this.conditionFilterControl.FilterChanged += new DevExpress.XtraEditors.FilterChangedEventHandler(this.conditionFilterControl_FilterChanged);
        this.conditionFilterControl.PopupMenuShowing += new DevExpress.XtraEditors.Filtering.PopupMenuShowingEventHandler(this.conditionFilterControl_PopupMenuShowing);
        // 
        // panelControl2
        // 
        this.panelControl2.Controls.Add(this.dataSourceGridControl);
        this.panelControl2.Controls.Add(this.saveSimpleButton);
        this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelControl2.Location = new System.Drawing.Point(0, 371);
        this.panelControl2.Name = "panelControl2";
        this.panelControl2.Size = new System.Drawing.Size(577, 29);
        this.panelControl2.TabIndex = 4;
        // 
        // dataSourceGridControl
        // 
        this.dataSourceGridControl.Location = new System.Drawing.Point(111, 6);
        this.dataSourceGridControl.MainView = this.dataSourceGridView;
        this.dataSourceGridControl.Name = "dataSourceGridControl";
        this.dataSourceGridControl.Size = new System.Drawing.Size(400, 200);
        this.dataSourceGridControl.TabIndex = 5;
        this.dataSourceGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataSourceGridView});
        this.dataSourceGridControl.Visible = false;
        // 
        // dataSourceGridView
        // 
        this.dataSourceGridView.GridControl = this.dataSourceGridControl;
        this.dataSourceGridView.Name = "dataSourceGridView";
        this.dataSourceGridView.OptionsView.ShowGroupPanel = false;
        // 
        // saveSimpleButton
        // 
        this.saveSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.saveSimpleButton.Location = new System.Drawing.Point(507, 5);
        this.saveSimpleButton.Name = "saveSimpleButton";
        this.saveSimpleButton.Size = new System.Drawing.Size(65, 20);
        this.saveSimpleButton.TabIndex = 4;
        this.saveSimpleButton.Text = "Save";
        this.saveSimpleButton.Click += new System.EventHandler(this.saveSimpleButton_Click);
        // 
        // ApprovalFilterView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelControl1);
        this.Controls.Add(this.panelControl2);
        this.MinimumSize = new System.Drawing.Size(577, 400);
        this.Name = "ApprovalFilterView";
        this.Size = new System.Drawing.Size(577, 400);
        ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
        this.panelControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
        this.panelControl2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridView)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
    private System.ComponentModel.IContainer components;
    private PanelControl panelControl1;
    private DevExpress.XtraEditors.PanelControl panelControl2;
    private DevExpress.XtraEditors.SimpleButton saveSimpleButton;
    private DevExpress.XtraGrid.GridControl dataSourceGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView dataSourceGridView;
    private FilterControl conditionFilterControl;
}
