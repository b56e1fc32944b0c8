namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    partial class OutstandingReportParameterView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ( (System.ComponentModel.ISupportInitialize)( this.ValidationProvider ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ErrorProvider ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionBindingSource ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionLookUpEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.panelControl1 ) ).BeginInit();
            this.panelControl1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.invoiceDateFromDateEdit.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof( LANBEREX.Infrastructure.Domain.Division );
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point( 11, 6 );
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size( 40, 13 );
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point( 168, 3 );
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.divisionLookUpEdit.Properties.Columns.AddRange( new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)} );
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divsions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size( 198, 20 );
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point( 518, 3 );
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.clientButtonEdit.Size = new System.Drawing.Size( 176, 20 );
            this.clientButtonEdit.TabIndex = 6;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point( 389, 3 );
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size( 61, 19 );
            this.clientCheckEdit.TabIndex = 5;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add( this.invoiceDateFromDateEdit );
            this.panelControl1.Location = new System.Drawing.Point( 168, 29 );
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size( 198, 20 );
            this.panelControl1.TabIndex = 3;
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.EditValue = null;
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point( 0, 0 );
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size( 198, 20 );
            this.invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point( 11, 32 );
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size( 26, 13 );
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "As At";
            // 
            // OutstandingReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.panelControl1 );
            this.Controls.Add( this.clientButtonEdit );
            this.Controls.Add( this.clientCheckEdit );
            this.Controls.Add( this.labelControl4 );
            this.Controls.Add( this.labelControl2 );
            this.Controls.Add( this.divisionLookUpEdit );
            this.MinimumSize = new System.Drawing.Size( 689, 127 );
            this.Name = "OutstandingReportParameterView";
            this.Size = new System.Drawing.Size( 729, 127 );
            ( (System.ComponentModel.ISupportInitialize)( this.ValidationProvider ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ErrorProvider ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionBindingSource ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionLookUpEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.panelControl1 ) ).EndInit();
            this.panelControl1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.invoiceDateFromDateEdit.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
