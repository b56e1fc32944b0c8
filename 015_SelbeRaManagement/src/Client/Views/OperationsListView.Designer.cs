namespace SelbeRa.Management.Client.Views
{
    partial class OperationsListView 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.userGridControl = new DevExpress.XtraGrid.GridControl();
            this.userBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOperationName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAverageDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAverageDurationLastMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExceptionsPerMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastCalledOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRecentCallers = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRecentThrownCallers = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalExceptionCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequestsPerMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalRequests = new DevExpress.XtraGrid.Columns.GridColumn();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.colLastException = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // userGridControl
            // 
            this.userGridControl.DataSource = this.userBindingSource;
            this.userGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userGridControl.Location = new System.Drawing.Point(0, 142);
            this.userGridControl.MainView = this.gridView1;
            this.userGridControl.Name = "userGridControl";
            this.userGridControl.Size = new System.Drawing.Size(770, 290);
            this.userGridControl.TabIndex = 0;
            this.userGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // userBindingSource
            // 
            this.userBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Interface.Services.OperationSummary);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOperationName,
            this.colAverageDuration,
            this.colAverageDurationLastMin,
            this.colExceptionsPerMin,
            this.colLastCalledOn,
            this.colRecentCallers,
            this.colLastException,
            this.colRecentThrownCallers,
            this.colTotalExceptionCount,
            this.colRequestsPerMin,
            this.colTotalRequests});
            this.gridView1.GridControl = this.userGridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colOperationName
            // 
            this.colOperationName.FieldName = "OperationName";
            this.colOperationName.Name = "colOperationName";
            this.colOperationName.Visible = true;
            this.colOperationName.VisibleIndex = 0;
            this.colOperationName.Width = 83;
            // 
            // colAverageDuration
            // 
            this.colAverageDuration.FieldName = "AverageDuration";
            this.colAverageDuration.Name = "colAverageDuration";
            this.colAverageDuration.Visible = true;
            this.colAverageDuration.VisibleIndex = 10;
            this.colAverageDuration.Width = 104;
            // 
            // colAverageDurationLastMin
            // 
            this.colAverageDurationLastMin.FieldName = "AverageDurationLastMin";
            this.colAverageDurationLastMin.Name = "colAverageDurationLastMin";
            this.colAverageDurationLastMin.Visible = true;
            this.colAverageDurationLastMin.VisibleIndex = 3;
            this.colAverageDurationLastMin.Width = 85;
            // 
            // colExceptionsPerMin
            // 
            this.colExceptionsPerMin.FieldName = "ExceptionsPerMin";
            this.colExceptionsPerMin.Name = "colExceptionsPerMin";
            this.colExceptionsPerMin.Visible = true;
            this.colExceptionsPerMin.VisibleIndex = 2;
            this.colExceptionsPerMin.Width = 83;
            // 
            // colLastCalledOn
            // 
            this.colLastCalledOn.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss.fff";
            this.colLastCalledOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLastCalledOn.FieldName = "LastCalledOn";
            this.colLastCalledOn.Name = "colLastCalledOn";
            this.colLastCalledOn.Visible = true;
            this.colLastCalledOn.VisibleIndex = 7;
            this.colLastCalledOn.Width = 110;
            // 
            // colRecentCallers
            // 
            this.colRecentCallers.FieldName = "RecentCallers";
            this.colRecentCallers.Name = "colRecentCallers";
            this.colRecentCallers.Visible = true;
            this.colRecentCallers.VisibleIndex = 4;
            this.colRecentCallers.Width = 80;
            // 
            // colRecentThrownCallers
            // 
            this.colRecentThrownCallers.FieldName = "RecentThrownCallers";
            this.colRecentThrownCallers.Name = "colRecentThrownCallers";
            this.colRecentThrownCallers.Visible = true;
            this.colRecentThrownCallers.VisibleIndex = 5;
            this.colRecentThrownCallers.Width = 80;
            // 
            // colTotalExceptionCount
            // 
            this.colTotalExceptionCount.FieldName = "TotalExceptionCount";
            this.colTotalExceptionCount.Name = "colTotalExceptionCount";
            this.colTotalExceptionCount.Visible = true;
            this.colTotalExceptionCount.VisibleIndex = 9;
            this.colTotalExceptionCount.Width = 84;
            // 
            // colRequestsPerMin
            // 
            this.colRequestsPerMin.FieldName = "RequestsPerMin";
            this.colRequestsPerMin.Name = "colRequestsPerMin";
            this.colRequestsPerMin.Visible = true;
            this.colRequestsPerMin.VisibleIndex = 1;
            this.colRequestsPerMin.Width = 83;
            // 
            // colTotalRequests
            // 
            this.colTotalRequests.FieldName = "TotalRequests";
            this.colTotalRequests.Name = "colTotalRequests";
            this.colTotalRequests.Visible = true;
            this.colTotalRequests.VisibleIndex = 8;
            // 
            // popupMenu1
            // 
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbonControl1;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.refreshBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 2;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.Size = new System.Drawing.Size(770, 142);
            this.ribbonControl1.Visible = false;
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.refreshBarButtonItem.Caption = "Auto  Refresh";
            this.refreshBarButtonItem.Glyph = global::SelbeRa.Management.Client.Properties.Resources.Refresh_16;
            this.refreshBarButtonItem.Id = 1;
            this.refreshBarButtonItem.LargeGlyph = global::SelbeRa.Management.Client.Properties.Resources.Refresh_32;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_DownChanged);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Operations Monitor";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.refreshBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Monitor";
            // 
            // colLastException
            // 
            this.colLastException.Caption = "Last Exception Thrown";
            this.colLastException.FieldName = "LastException";
            this.colLastException.Name = "colLastException";
            this.colLastException.Visible = true;
            this.colLastException.VisibleIndex = 6;
            // 
            // OperationsListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.userGridControl);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "OperationsListView";
            this.Size = new System.Drawing.Size(770, 432);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl userGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.BindingSource userBindingSource;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem refreshBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colOperationName;
        private DevExpress.XtraGrid.Columns.GridColumn colAverageDuration;
        private DevExpress.XtraGrid.Columns.GridColumn colAverageDurationLastMin;
        private DevExpress.XtraGrid.Columns.GridColumn colExceptionsPerMin;
        private DevExpress.XtraGrid.Columns.GridColumn colLastCalledOn;
        private DevExpress.XtraGrid.Columns.GridColumn colRecentCallers;
        private DevExpress.XtraGrid.Columns.GridColumn colRecentThrownCallers;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalExceptionCount;
        private DevExpress.XtraGrid.Columns.GridColumn colRequestsPerMin;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalRequests;
        private DevExpress.XtraGrid.Columns.GridColumn colLastException;
    }
}
