namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class SafeCustodyConfigView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.removeDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.addSequenceButton = new DevExpress.XtraEditors.SimpleButton();
            this.safeCustodyGridControl = new DevExpress.XtraGrid.GridControl();
            this.safeCustodyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.safeCustodyGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.safeCustodyPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.exampleTransitDeedNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.transitDeedNumberFormatTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.scPacketNextNumTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.scPacketLastNumTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.lastTransitDeedNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.scPacketFormatTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.lastDeedNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.deedNumberFormatTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.exampleDeedNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyPanelControl)).BeginInit();
            this.safeCustodyPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exampleTransitDeedNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitDeedNumberFormatTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketNextNumTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketLastNumTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastTransitDeedNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketFormatTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastDeedNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedNumberFormatTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exampleDeedNumberTextEdit.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.removeDefinitionButton);
            this.groupControl1.Controls.Add(this.addSequenceButton);
            this.groupControl1.Controls.Add(this.safeCustodyGridControl);
            this.groupControl1.Controls.Add(this.safeCustodyPanelControl);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(640, 455);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Safe Custody Number Sequences";
            // 
            // removeDefinitionButton
            // 
            this.removeDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeDefinitionButton.Location = new System.Drawing.Point(101, 164);
            this.removeDefinitionButton.Name = "removeDefinitionButton";
            this.removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.removeDefinitionButton.TabIndex = 48;
            this.removeDefinitionButton.Text = "Remove";
            this.removeDefinitionButton.Click += new System.EventHandler(this.removeSequenceButton_Click);
            // 
            // addSequenceButton
            // 
            this.addSequenceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addSequenceButton.Location = new System.Drawing.Point(20, 164);
            this.addSequenceButton.Name = "addSequenceButton";
            this.addSequenceButton.Size = new System.Drawing.Size(75, 23);
            this.addSequenceButton.TabIndex = 47;
            this.addSequenceButton.Text = "Add";
            this.addSequenceButton.Click += new System.EventHandler(this.addSequenceButton_Click);
            // 
            // safeCustodyGridControl
            // 
            this.safeCustodyGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.safeCustodyGridControl.DataSource = this.safeCustodyBindingSource;
            this.safeCustodyGridControl.Location = new System.Drawing.Point(20, 24);
            this.safeCustodyGridControl.MainView = this.safeCustodyGridView;
            this.safeCustodyGridControl.Name = "safeCustodyGridControl";
            this.safeCustodyGridControl.ShowOnlyPredefinedDetails = true;
            this.safeCustodyGridControl.Size = new System.Drawing.Size(615, 134);
            this.safeCustodyGridControl.TabIndex = 46;
            this.safeCustodyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.safeCustodyGridView,
            this.gridView2});
            // 
            // safeCustodyBindingSource
            // 
            this.safeCustodyBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Configuration.SafeCustodySequence);
            this.safeCustodyBindingSource.CurrentChanged += new System.EventHandler(this.safeCustodyBindingSource_CurrentChanged);
            // 
            // safeCustodyGridView
            // 
            this.safeCustodyGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.safeCustodyGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.safeCustodyGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colID});
            this.safeCustodyGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.safeCustodyGridView.GridControl = this.safeCustodyGridControl;
            this.safeCustodyGridView.Name = "safeCustodyGridView";
            this.safeCustodyGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.safeCustodyGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.safeCustodyGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.safeCustodyGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.safeCustodyGridView.OptionsView.ShowGroupPanel = false;
            this.safeCustodyGridView.OptionsView.ShowIndicator = false;
            this.safeCustodyGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.safeCustodyGridView.RowHeight = 21;
            // 
            // colName
            // 
            this.colName.Caption = "Sequence Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowEdit = false;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.safeCustodyGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // safeCustodyPanelControl
            // 
            this.safeCustodyPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.safeCustodyPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.safeCustodyPanelControl.Controls.Add(this.labelControl24);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl8);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl25);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl2);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl26);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl4);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl27);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl5);
            this.safeCustodyPanelControl.Controls.Add(this.exampleTransitDeedNumberTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl9);
            this.safeCustodyPanelControl.Controls.Add(this.transitDeedNumberFormatTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.scPacketNextNumTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl28);
            this.safeCustodyPanelControl.Controls.Add(this.scPacketLastNumTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.lastTransitDeedNumberTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.scPacketFormatTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl29);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl10);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl14);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl23);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl15);
            this.safeCustodyPanelControl.Controls.Add(this.lastDeedNumberTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl16);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl22);
            this.safeCustodyPanelControl.Controls.Add(this.labelControl21);
            this.safeCustodyPanelControl.Controls.Add(this.deedNumberFormatTextEdit);
            this.safeCustodyPanelControl.Controls.Add(this.exampleDeedNumberTextEdit);
            this.safeCustodyPanelControl.Location = new System.Drawing.Point(20, 205);
            this.safeCustodyPanelControl.Name = "safeCustodyPanelControl";
            this.safeCustodyPanelControl.Size = new System.Drawing.Size(607, 244);
            this.safeCustodyPanelControl.TabIndex = 45;
            // 
            // labelControl24
            // 
            this.labelControl24.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl24.Location = new System.Drawing.Point(298, 213);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(301, 13);
            this.labelControl24.TabIndex = 44;
            this.labelControl24.Text = "Shows the next transit money deed number as an example.";
            // 
            // labelControl8
            // 
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(298, 5);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(301, 13);
            this.labelControl8.TabIndex = 20;
            this.labelControl8.Text = "For example: SC0000. Spaces are not recommended.";
            // 
            // labelControl25
            // 
            this.labelControl25.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl25.Location = new System.Drawing.Point(298, 187);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(301, 13);
            this.labelControl25.TabIndex = 41;
            this.labelControl25.Text = "Specifies the last used transit money deed number.";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 5);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(181, 13);
            this.labelControl2.TabIndex = 18;
            this.labelControl2.Text = "Safe Custody Packet Number Format:";
            // 
            // labelControl26
            // 
            this.labelControl26.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl26.Location = new System.Drawing.Point(298, 161);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(301, 13);
            this.labelControl26.TabIndex = 38;
            this.labelControl26.Text = "For example: TM00. Spaces are not recommended.";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(5, 31);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(167, 13);
            this.labelControl4.TabIndex = 21;
            this.labelControl4.Text = "Last Safe Custody Packet Number:";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(5, 161);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(177, 13);
            this.labelControl27.TabIndex = 36;
            this.labelControl27.Text = "Transit Money Deed Number Format:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(5, 57);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(170, 13);
            this.labelControl5.TabIndex = 24;
            this.labelControl5.Text = "Next Safe Custody Packet Number:";
            // 
            // exampleTransitDeedNumberTextEdit
            // 
            this.exampleTransitDeedNumberTextEdit.Location = new System.Drawing.Point(192, 210);
            this.exampleTransitDeedNumberTextEdit.Name = "exampleTransitDeedNumberTextEdit";
            this.exampleTransitDeedNumberTextEdit.Properties.ReadOnly = true;
            this.exampleTransitDeedNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.exampleTransitDeedNumberTextEdit.TabIndex = 43;
            // 
            // labelControl9
            // 
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Location = new System.Drawing.Point(298, 31);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(301, 13);
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Specifies the last used safe custody packet number.";
            // 
            // transitDeedNumberFormatTextEdit
            // 
            this.transitDeedNumberFormatTextEdit.Location = new System.Drawing.Point(192, 158);
            this.transitDeedNumberFormatTextEdit.Name = "transitDeedNumberFormatTextEdit";
            this.transitDeedNumberFormatTextEdit.Size = new System.Drawing.Size(100, 20);
            this.transitDeedNumberFormatTextEdit.TabIndex = 37;
            this.transitDeedNumberFormatTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.transitDeedNumberFormatTextEdit_Validating);
            // 
            // scPacketNextNumTextEdit
            // 
            this.scPacketNextNumTextEdit.Location = new System.Drawing.Point(192, 54);
            this.scPacketNextNumTextEdit.Name = "scPacketNextNumTextEdit";
            this.scPacketNextNumTextEdit.Properties.ReadOnly = true;
            this.scPacketNextNumTextEdit.Size = new System.Drawing.Size(100, 20);
            this.scPacketNextNumTextEdit.TabIndex = 25;
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(5, 213);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(166, 13);
            this.labelControl28.TabIndex = 42;
            this.labelControl28.Text = "Next Transit Money Deed Number:";
            // 
            // scPacketLastNumTextEdit
            // 
            this.scPacketLastNumTextEdit.Location = new System.Drawing.Point(192, 28);
            this.scPacketLastNumTextEdit.Name = "scPacketLastNumTextEdit";
            this.scPacketLastNumTextEdit.Size = new System.Drawing.Size(100, 20);
            this.scPacketLastNumTextEdit.TabIndex = 22;
            this.scPacketLastNumTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.scPacketLastNumTextEdit_Validating);
            // 
            // lastTransitDeedNumberTextEdit
            // 
            this.lastTransitDeedNumberTextEdit.EditValue = "";
            this.lastTransitDeedNumberTextEdit.Location = new System.Drawing.Point(192, 184);
            this.lastTransitDeedNumberTextEdit.Name = "lastTransitDeedNumberTextEdit";
            this.lastTransitDeedNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.lastTransitDeedNumberTextEdit.TabIndex = 40;
            this.lastTransitDeedNumberTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.lastTransitDeedNumberTextEdit_Validating);
            // 
            // scPacketFormatTextEdit
            // 
            this.scPacketFormatTextEdit.Location = new System.Drawing.Point(192, 2);
            this.scPacketFormatTextEdit.Name = "scPacketFormatTextEdit";
            this.scPacketFormatTextEdit.Size = new System.Drawing.Size(100, 20);
            this.scPacketFormatTextEdit.TabIndex = 19;
            this.scPacketFormatTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.scPacketNumberFormatTextEdit_Validating);
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(5, 187);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(163, 13);
            this.labelControl29.TabIndex = 39;
            this.labelControl29.Text = "Last Transit Money Deed Number:";
            // 
            // labelControl10
            // 
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(298, 57);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(301, 13);
            this.labelControl10.TabIndex = 26;
            this.labelControl10.Text = "Shows the next safe custody number as an example.";
            // 
            // labelControl14
            // 
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl14.Location = new System.Drawing.Point(298, 135);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(301, 13);
            this.labelControl14.TabIndex = 35;
            this.labelControl14.Text = "Shows the next deed number as an example.";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(5, 109);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(92, 13);
            this.labelControl23.TabIndex = 30;
            this.labelControl23.Text = "Last Deed Number:";
            // 
            // labelControl15
            // 
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.Location = new System.Drawing.Point(298, 109);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(301, 13);
            this.labelControl15.TabIndex = 32;
            this.labelControl15.Text = "Specifies the last used deed number.";
            // 
            // lastDeedNumberTextEdit
            // 
            this.lastDeedNumberTextEdit.EditValue = "";
            this.lastDeedNumberTextEdit.Location = new System.Drawing.Point(192, 106);
            this.lastDeedNumberTextEdit.Name = "lastDeedNumberTextEdit";
            this.lastDeedNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.lastDeedNumberTextEdit.TabIndex = 31;
            this.lastDeedNumberTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.lastDeedNumberTextEdit_Validating);
            // 
            // labelControl16
            // 
            this.labelControl16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl16.Location = new System.Drawing.Point(298, 83);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(301, 13);
            this.labelControl16.TabIndex = 29;
            this.labelControl16.Text = "For example: 000. Spaces are not recommended.";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(5, 135);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(95, 13);
            this.labelControl22.TabIndex = 33;
            this.labelControl22.Text = "Next Deed Number:";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(5, 83);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(106, 13);
            this.labelControl21.TabIndex = 27;
            this.labelControl21.Text = "Deed Number Format:";
            // 
            // deedNumberFormatTextEdit
            // 
            this.deedNumberFormatTextEdit.Location = new System.Drawing.Point(192, 80);
            this.deedNumberFormatTextEdit.Name = "deedNumberFormatTextEdit";
            this.deedNumberFormatTextEdit.Size = new System.Drawing.Size(100, 20);
            this.deedNumberFormatTextEdit.TabIndex = 28;
            this.deedNumberFormatTextEdit.Validating += new System.ComponentModel.CancelEventHandler(this.deedNumberFormatTextEdit_Validating);
            // 
            // exampleDeedNumberTextEdit
            // 
            this.exampleDeedNumberTextEdit.Location = new System.Drawing.Point(192, 132);
            this.exampleDeedNumberTextEdit.Name = "exampleDeedNumberTextEdit";
            this.exampleDeedNumberTextEdit.Properties.ReadOnly = true;
            this.exampleDeedNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.exampleDeedNumberTextEdit.TabIndex = 34;
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.groupControl2);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(657, 678);
            this.xtraScrollableControl1.TabIndex = 14;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl2.Controls.Add(this.groupControl1);
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(646, 461);
            this.groupControl2.TabIndex = 14;
            this.groupControl2.Text = "groupControl2";
            // 
            // SafeCustodyConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Name = "SafeCustodyConfigView";
            this.Size = new System.Drawing.Size(657, 678);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeCustodyPanelControl)).EndInit();
            this.safeCustodyPanelControl.ResumeLayout(false);
            this.safeCustodyPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exampleTransitDeedNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitDeedNumberFormatTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketNextNumTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketLastNumTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastTransitDeedNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scPacketFormatTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastDeedNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedNumberFormatTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exampleDeedNumberTextEdit.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit scPacketNextNumTextEdit;
        private DevExpress.XtraEditors.TextEdit scPacketLastNumTextEdit;
        private DevExpress.XtraEditors.TextEdit scPacketFormatTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.TextEdit exampleDeedNumberTextEdit;
        private DevExpress.XtraEditors.TextEdit deedNumberFormatTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit lastDeedNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.TextEdit exampleTransitDeedNumberTextEdit;
        private DevExpress.XtraEditors.TextEdit transitDeedNumberFormatTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.TextEdit lastTransitDeedNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.PanelControl safeCustodyPanelControl;
        private DevExpress.XtraEditors.SimpleButton removeDefinitionButton;
        private DevExpress.XtraEditors.SimpleButton addSequenceButton;
        private DevExpress.XtraGrid.GridControl safeCustodyGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView safeCustodyGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.BindingSource safeCustodyBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
    }
}
