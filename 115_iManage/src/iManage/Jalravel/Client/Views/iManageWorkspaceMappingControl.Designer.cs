namespace iManage.Jalravel.Client.Views
{
    partial class iManageWorkspaceMappingControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.deatailsLabel = new DevExpress.XtraEditors.LabelControl();
            this.iManageIdEdit = new System.Windows.Forms.TextBox();
            this.iManageIdLabel = new DevExpress.XtraEditors.LabelControl();
            this.applyClearButton = new DevExpress.XtraEditors.SimpleButton();
            this.detailsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.detailsGridControl = new DevExpress.XtraGrid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // deatailsLabel
            // 
            this.deatailsLabel.Location = new System.Drawing.Point(12, 14);
            this.deatailsLabel.Name = "deatailsLabel";
            this.deatailsLabel.Size = new System.Drawing.Size(36, 13);
            this.deatailsLabel.TabIndex = 0;
            this.deatailsLabel.Text = "Details:";
            // 
            // iManageIdEdit
            // 
            this.iManageIdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iManageIdEdit.Location = new System.Drawing.Point(149, 344);
            this.iManageIdEdit.Name = "iManageIdEdit";
            this.iManageIdEdit.Size = new System.Drawing.Size(462, 20);
            this.iManageIdEdit.TabIndex = 1;
            // 
            // iManageIdLabel
            // 
            this.iManageIdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.iManageIdLabel.Location = new System.Drawing.Point(12, 347);
            this.iManageIdLabel.Name = "iManageIdLabel";
            this.iManageIdLabel.Size = new System.Drawing.Size(114, 13);
            this.iManageIdLabel.TabIndex = 2;
            this.iManageIdLabel.Text = "iManage Workspace ID:";
            // 
            // applyClearButton
            // 
            this.applyClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyClearButton.Location = new System.Drawing.Point(536, 370);
            this.applyClearButton.Name = "applyClearButton";
            this.applyClearButton.Size = new System.Drawing.Size(75, 23);
            this.applyClearButton.TabIndex = 3;
            this.applyClearButton.Text = "Apply";
            this.applyClearButton.Click += new System.EventHandler(this.applyClearButton_Click);
            // 
            // detailsGridView
            // 
            this.detailsGridView.GridControl = this.detailsGridControl;
            this.detailsGridView.Name = "detailsGridView";
            this.detailsGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.detailsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // detailsGridControl
            // 
            this.detailsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detailsGridControl.Location = new System.Drawing.Point(12, 33);
            this.detailsGridControl.MainView = this.detailsGridView;
            this.detailsGridControl.Name = "detailsGridControl";
            this.detailsGridControl.Size = new System.Drawing.Size(599, 298);
            this.detailsGridControl.TabIndex = 4;
            this.detailsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.detailsGridView});
            // 
            // iManageWorkspaceMappingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.detailsGridControl);
            this.Controls.Add(this.applyClearButton);
            this.Controls.Add(this.iManageIdLabel);
            this.Controls.Add(this.iManageIdEdit);
            this.Controls.Add(this.deatailsLabel);
            this.Name = "iManageWorkspaceMappingControl";
            this.Size = new System.Drawing.Size(621, 415);
            ((System.ComponentModel.ISupportInitialize)(this.detailsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl deatailsLabel;
        private System.Windows.Forms.TextBox iManageIdEdit;
        private DevExpress.XtraEditors.LabelControl iManageIdLabel;
        private DevExpress.XtraEditors.SimpleButton applyClearButton;
        private DevExpress.XtraGrid.Views.Grid.GridView detailsGridView;
        private DevExpress.XtraGrid.GridControl detailsGridControl;
    }
}
