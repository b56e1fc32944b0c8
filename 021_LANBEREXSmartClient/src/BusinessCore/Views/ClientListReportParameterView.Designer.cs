namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class ClientListReportParameterView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.includeNonActiveCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.showMattersCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.runReportPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.exportCsvBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.displayReportBarButton = new DevExpress.XtraBars.BarButtonItem();


            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeNonActiveCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMattersCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runReportPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // includeNonActiveCheckBox
            // 
            this.includeNonActiveCheckBox.Location = new System.Drawing.Point(8, 14);
            this.includeNonActiveCheckBox.Name = "includeNonActiveCheckBox";
            this.includeNonActiveCheckBox.Properties.Caption = "Include Clients Without Active Matters";
            this.includeNonActiveCheckBox.Size = new System.Drawing.Size(234, 19);
            this.includeNonActiveCheckBox.TabIndex = 0;
            // 
            // showMattersCheckBox
            // 
            this.showMattersCheckBox.Location = new System.Drawing.Point(8, 39);
            this.showMattersCheckBox.Name = "showMattersCheckBox";
            this.showMattersCheckBox.Properties.Caption = "Show Matters for All Clients";
            this.showMattersCheckBox.Size = new System.Drawing.Size(234, 19);
            this.showMattersCheckBox.TabIndex = 37;
            // 
            // runReportPopupMenu
            // 
            this.runReportPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.exportCsvBarButton)});
            this.runReportPopupMenu.Manager = this.barManager1;
            this.runReportPopupMenu.Name = "runReportPopupMenu";
            // 
            // exportCsvBarButton
            // 
            this.exportCsvBarButton.Caption = "Export to MYOB CSV";
            this.exportCsvBarButton.Id = 1;
            this.exportCsvBarButton.Name = "exportCsvBarButton";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.displayReportBarButton,
            this.exportCsvBarButton});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(676, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 76);
            this.barDockControlBottom.Size = new System.Drawing.Size(676, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 76);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(676, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 76);
            // 
            // displayReportBarButton
            // 
            this.displayReportBarButton.Caption = "Display Report";
            this.displayReportBarButton.Id = 0;
            this.displayReportBarButton.Name = "displayReportBarButton";
            // 
            // ClientListReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.showMattersCheckBox);
            this.Controls.Add(this.includeNonActiveCheckBox);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(676, 76);
            this.Name = "ClientListReportParameterView";
            this.Size = new System.Drawing.Size(676, 76);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeNonActiveCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showMattersCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runReportPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit includeNonActiveCheckBox;
        private DevExpress.XtraEditors.CheckEdit showMattersCheckBox;
        private DevExpress.XtraBars.PopupMenu runReportPopupMenu;
        private DevExpress.XtraBars.BarButtonItem displayReportBarButton;
        private DevExpress.XtraBars.BarButtonItem exportCsvBarButton;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}
