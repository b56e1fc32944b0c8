namespace CMS.DueDiligence.Ui.Forms
{
    partial class AMLCaseControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition4 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition5 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition6 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition5 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition7 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition8 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition9 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition10 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition11 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition12 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition13 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition14 = new DevExpress.XtraLayout.RowDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AMLCaseControl));
            this.riskAssessmentLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.cDDLevelPanel = new DashboardPanel();
            this.riskAssessmentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sOFPanel = new DashboardPanel();
            this.voiChecklistPanel = new ChecklistPanel();
            this.pEPPanel = new DashboardPanel();
            this.cRAPanel = new DashboardPanel();
            this.sOWPanel = new DashboardPanel();
            this.mRAPanel = new DashboardPanel();
            this.cDDPanel = new DashboardPanel();
            this.sOWPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.pEPPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.mRAPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.sOFPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cRAPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.vOIListPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cDDPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cDDLevelPanelLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.riskAssessmentLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cDDLevelPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAssessmentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOFPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.voiChecklistPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pEPPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRAPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOWPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOWPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pEPPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOFPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRAPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vOIListPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDPanelLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDLevelPanelLayoutItem)).BeginInit();
            this.SuspendLayout();
            // 
            // riskAssessmentLayoutControlGroup
            // 
            this.riskAssessmentLayoutControlGroup.AllowCustomizeChildren = false;
            this.riskAssessmentLayoutControlGroup.AppearanceGroup.Options.UseBackColor = true;
            this.riskAssessmentLayoutControlGroup.AppearanceItemCaption.Options.UseBackColor = true;
            this.riskAssessmentLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.riskAssessmentLayoutControlGroup.GroupBordersVisible = false;
            this.riskAssessmentLayoutControlGroup.GroupStyle = DevExpress.Utils.GroupStyle.Standard;
            this.riskAssessmentLayoutControlGroup.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.riskAssessmentLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.riskAssessmentLayoutControlGroup.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 33D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition2.Width = 10D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition3.Width = 67D;
            this.riskAssessmentLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 60D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition2.Height = 60D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 60D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition4.Height = 20D;
            rowDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.riskAssessmentLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4});
            this.riskAssessmentLayoutControlGroup.ShowInCustomizationForm = false;
            this.riskAssessmentLayoutControlGroup.Size = new System.Drawing.Size(292, 220);
            this.riskAssessmentLayoutControlGroup.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 20);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem2.Size = new System.Drawing.Size(250, 60);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AppearanceGroup.Options.UseBackColor = true;
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.GroupStyle = DevExpress.Utils.GroupStyle.Standard;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.sOWPanelLayoutItem,
            this.pEPPanelLayoutItem,
            this.mRAPanelLayoutItem,
            this.sOFPanelLayoutItem,
            this.cRAPanelLayoutItem,
            this.vOIListPanelLayoutItem,
            this.cDDPanelLayoutItem,
            this.simpleSeparator1,
            this.cDDLevelPanelLayoutItem});
            this.layoutControlGroup2.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup2.Name = "Root";
            columnDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition4.Width = 33D;
            columnDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition5.Width = 10D;
            columnDefinition6.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition6.Width = 67D;
            this.layoutControlGroup2.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition4,
            columnDefinition5,
            columnDefinition6});
            rowDefinition5.Height = 30D;
            rowDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition7.Height = 5D;
            rowDefinition7.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition8.Height = 30D;
            rowDefinition8.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition9.Height = 5D;
            rowDefinition9.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition10.Height = 30D;
            rowDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition11.Height = 5D;
            rowDefinition11.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition12.Height = 30D;
            rowDefinition12.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition13.Height = 5D;
            rowDefinition13.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition14.Height = 80D;
            rowDefinition14.SizeType = System.Windows.Forms.SizeType.Absolute;
            this.layoutControlGroup2.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition5,
            rowDefinition7,
            rowDefinition8,
            rowDefinition9,
            rowDefinition10,
            rowDefinition11,
            rowDefinition12,
            rowDefinition13,
            rowDefinition14});
            this.layoutControlGroup2.ShowInCustomizationForm = false;
            this.layoutControlGroup2.Size = new System.Drawing.Size(960, 572);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 30);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.OptionsTableLayoutItem.ColumnSpan = 3;
            this.simpleSeparator1.OptionsTableLayoutItem.RowIndex = 1;
            this.simpleSeparator1.Size = new System.Drawing.Size(940, 5);
            // 
            // layoutControl2
            // 
            this.layoutControl2.AllowCustomization = false;
            this.layoutControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutControl2.Controls.Add(this.cDDLevelPanel);
            this.layoutControl2.Controls.Add(this.sOFPanel);
            this.layoutControl2.Controls.Add(this.voiChecklistPanel);
            this.layoutControl2.Controls.Add(this.pEPPanel);
            this.layoutControl2.Controls.Add(this.cRAPanel);
            this.layoutControl2.Controls.Add(this.sOWPanel);
            this.layoutControl2.Controls.Add(this.mRAPanel);
            this.layoutControl2.Controls.Add(this.cDDPanel);
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1013, 201, 650, 400);
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(960, 572);
            this.layoutControl2.TabIndex = 4;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // cDDLevelPanel
            // 
            this.cDDLevelPanel.ActionImageHover = null;
            this.cDDLevelPanel.ActionImageIdle = null;
            this.cDDLevelPanel.ActionLabelImage = null;
            this.cDDLevelPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cDDLevelPanel.ClickIsPopup = false;
            this.cDDLevelPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cDDLevelPanel.DataBindings.Add(new System.Windows.Forms.Binding("ExtendedText", this.riskAssessmentBindingSource, "CDDLevelVerifiedDetails", true));
            this.cDDLevelPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "CDDLevelDetails", true));
            this.cDDLevelPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "CDDLevel", true));
            this.cDDLevelPanel.DescriptionText = "";
            this.cDDLevelPanel.DisplayImage = null;
            this.cDDLevelPanel.ExtendedText = "";
            this.cDDLevelPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.cDDLevelPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.cDDLevelPanel.InfoGreyScale = false;
            this.cDDLevelPanel.InfoText = "Test";
            this.cDDLevelPanel.Location = new System.Drawing.Point(12, 12);
            this.cDDLevelPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.cDDLevelPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cDDLevelPanel.Name = "cDDLevelPanel";
            this.cDDLevelPanel.ShowHatch = false;
            this.cDDLevelPanel.Size = new System.Drawing.Size(303, 26);
            this.cDDLevelPanel.TabIndex = 12;
            this.cDDLevelPanel.TitleColor = System.Drawing.SystemColors.WindowText;
            this.cDDLevelPanel.TitleText = "CDD Level:";
            this.cDDLevelPanel.ToolTip = null;
            // 
            // riskAssessmentBindingSource
            // 
            this.riskAssessmentBindingSource.DataSource = typeof(CMS.DueDiligence.Shared.DataTypes.ICaseAMLInfo);
            // 
            // sOFPanel
            // 
            this.sOFPanel.ActionImageHover = null;
            this.sOFPanel.ActionImageIdle = null;
            this.sOFPanel.ActionLabelImage = null;
            this.sOFPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.sOFPanel.ClickIsPopup = true;
            this.sOFPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sOFPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "SourceOfFundsDetails", true));
            this.sOFPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "SourceOfFundsString", true));
            this.sOFPanel.DescriptionText = "";
            this.sOFPanel.DisplayImage = null;
            this.sOFPanel.ExtendedText = "";
            this.sOFPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.sOFPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.sOFPanel.InfoGreyScale = false;
            this.sOFPanel.InfoText = "";
            this.sOFPanel.Location = new System.Drawing.Point(329, 47);
            this.sOFPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.sOFPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sOFPanel.Name = "sOFPanel";
            this.sOFPanel.ShowHatch = false;
            this.sOFPanel.Size = new System.Drawing.Size(619, 26);
            this.sOFPanel.TabIndex = 12;
            this.sOFPanel.TitleColor = System.Drawing.SystemColors.WindowText;
            this.sOFPanel.TitleText = "Source of Funds:";
            this.sOFPanel.ToolTip = null;
            // 
            // voiChecklistPanel
            // 
            this.voiChecklistPanel.ExcludedIds = ((System.Collections.Generic.List<int>)(resources.GetObject("voiChecklistPanel.ExcludedIds")));
            this.voiChecklistPanel.Location = new System.Drawing.Point(12, 152);
            this.voiChecklistPanel.Name = "voiChecklistPanel";
            this.voiChecklistPanel.ParentEntityID = -1;
            this.voiChecklistPanel.Size = new System.Drawing.Size(936, 408);
            this.voiChecklistPanel.TabIndex = 5;
            // 
            // pEPPanel
            // 
            this.pEPPanel.ActionImageHover = null;
            this.pEPPanel.ActionImageIdle = null;
            this.pEPPanel.ActionLabelImage = null;
            this.pEPPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pEPPanel.ClickIsPopup = true;
            this.pEPPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pEPPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "PEPLevelDetails", true));
            this.pEPPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "PEPLevel", true));
            this.pEPPanel.DescriptionText = "";
            this.pEPPanel.DisplayImage = null;
            this.pEPPanel.ExtendedText = "";
            this.pEPPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.pEPPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.pEPPanel.InfoGreyScale = false;
            this.pEPPanel.InfoText = "";
            this.pEPPanel.Location = new System.Drawing.Point(329, 117);
            this.pEPPanel.Name = "pEPPanel";
            this.pEPPanel.ShowHatch = false;
            this.pEPPanel.Size = new System.Drawing.Size(619, 26);
            this.pEPPanel.TabIndex = 7;
            this.pEPPanel.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.pEPPanel.TitleText = "PEP Check:";
            this.pEPPanel.ToolTip = null;
            // 
            // cRAPanel
            // 
            this.cRAPanel.ActionImageHover = null;
            this.cRAPanel.ActionImageIdle = null;
            this.cRAPanel.ActionLabelImage = null;
            this.cRAPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cRAPanel.ClickIsPopup = false;
            this.cRAPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cRAPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "CRALevelDetails", true));
            this.cRAPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "CRALevel", true));
            this.cRAPanel.DescriptionText = "";
            this.cRAPanel.DisplayImage = null;
            this.cRAPanel.ExtendedText = "";
            this.cRAPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.cRAPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.cRAPanel.InfoGreyScale = false;
            this.cRAPanel.InfoText = "";
            this.cRAPanel.Location = new System.Drawing.Point(12, 82);
            this.cRAPanel.Name = "cRAPanel";
            this.cRAPanel.ShowHatch = false;
            this.cRAPanel.Size = new System.Drawing.Size(303, 26);
            this.cRAPanel.TabIndex = 4;
            this.cRAPanel.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.cRAPanel.TitleText = "Client Risk Assessment:";
            this.cRAPanel.ToolTip = null;
            // 
            // sOWPanel
            // 
            this.sOWPanel.ActionImageHover = null;
            this.sOWPanel.ActionImageIdle = null;
            this.sOWPanel.ActionLabelImage = null;
            this.sOWPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.sOWPanel.ClickIsPopup = true;
            this.sOWPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sOWPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "SourceOfWealthDetails", true));
            this.sOWPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "SourceOfWealthString", true));
            this.sOWPanel.DescriptionText = "";
            this.sOWPanel.DisplayImage = null;
            this.sOWPanel.ExtendedText = "";
            this.sOWPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.sOWPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.sOWPanel.InfoGreyScale = false;
            this.sOWPanel.InfoText = "";
            this.sOWPanel.Location = new System.Drawing.Point(329, 82);
            this.sOWPanel.Name = "sOWPanel";
            this.sOWPanel.ShowHatch = false;
            this.sOWPanel.Size = new System.Drawing.Size(619, 26);
            this.sOWPanel.TabIndex = 6;
            this.sOWPanel.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.sOWPanel.TitleText = "Source of Wealth:";
            this.sOWPanel.ToolTip = null;
            // 
            // mRAPanel
            // 
            this.mRAPanel.ActionImageHover = null;
            this.mRAPanel.ActionImageIdle = null;
            this.mRAPanel.ActionLabelImage = null;
            this.mRAPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mRAPanel.ClickIsPopup = false;
            this.mRAPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mRAPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "MRALevel", true));
            this.mRAPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "MRALevelDetails", true));
            this.mRAPanel.DescriptionText = "";
            this.mRAPanel.DisplayImage = null;
            this.mRAPanel.ExtendedText = "";
            this.mRAPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.mRAPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.mRAPanel.InfoGreyScale = false;
            this.mRAPanel.InfoText = "LONGTEXT";
            this.mRAPanel.Location = new System.Drawing.Point(12, 47);
            this.mRAPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.mRAPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.mRAPanel.Name = "mRAPanel";
            this.mRAPanel.ShowHatch = false;
            this.mRAPanel.Size = new System.Drawing.Size(303, 26);
            this.mRAPanel.TabIndex = 10;
            this.mRAPanel.TitleColor = System.Drawing.SystemColors.WindowText;
            this.mRAPanel.TitleText = "Matter Risk Assessment:";
            this.mRAPanel.ToolTip = null;
            // 
            // cDDPanel
            // 
            this.cDDPanel.ActionImageHover = null;
            this.cDDPanel.ActionImageIdle = null;
            this.cDDPanel.ActionLabelImage = null;
            this.cDDPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cDDPanel.ClickIsPopup = false;
            this.cDDPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cDDPanel.DataBindings.Add(new System.Windows.Forms.Binding("DescriptionText", this.riskAssessmentBindingSource, "CompletedStatusDetails", true));
            this.cDDPanel.DataBindings.Add(new System.Windows.Forms.Binding("ExtendedText", this.riskAssessmentBindingSource, "CompletedStatusVerifiedDetails", true));
            this.cDDPanel.DataBindings.Add(new System.Windows.Forms.Binding("InfoText", this.riskAssessmentBindingSource, "CompletedStatus", true));
            this.cDDPanel.DescriptionText = "";
            this.cDDPanel.DisplayImage = null;
            this.cDDPanel.ExtendedText = "";
            this.cDDPanel.HoverColor = System.Drawing.Color.DarkGray;
            this.cDDPanel.InfoColor = System.Drawing.SystemColors.WindowText;
            this.cDDPanel.InfoGreyScale = false;
            this.cDDPanel.InfoText = "Test";
            this.cDDPanel.Location = new System.Drawing.Point(329, 12);
            this.cDDPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.cDDPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cDDPanel.Name = "cDDPanel";
            this.cDDPanel.ShowHatch = false;
            this.cDDPanel.Size = new System.Drawing.Size(619, 26);
            this.cDDPanel.TabIndex = 11;
            this.cDDPanel.TitleColor = System.Drawing.SystemColors.WindowText;
            this.cDDPanel.TitleText = "CDD Outcome:";
            this.cDDPanel.ToolTip = null;
            // 
            // sOWPanelLayoutItem
            // 
            this.sOWPanelLayoutItem.Control = this.sOWPanel;
            this.sOWPanelLayoutItem.Location = new System.Drawing.Point(317, 70);
            this.sOWPanelLayoutItem.Name = "sOWPanelLayoutItem";
            this.sOWPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.sOWPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 4;
            this.sOWPanelLayoutItem.Size = new System.Drawing.Size(623, 30);
            this.sOWPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.sOWPanelLayoutItem.TextVisible = false;
            // 
            // pEPPanelLayoutItem
            // 
            this.pEPPanelLayoutItem.Control = this.pEPPanel;
            this.pEPPanelLayoutItem.Location = new System.Drawing.Point(317, 105);
            this.pEPPanelLayoutItem.Name = "pEPPanelLayoutItem";
            this.pEPPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.pEPPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 6;
            this.pEPPanelLayoutItem.Size = new System.Drawing.Size(623, 30);
            this.pEPPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.pEPPanelLayoutItem.TextVisible = false;
            // 
            // mRAPanelLayoutItem
            // 
            this.mRAPanelLayoutItem.Control = this.mRAPanel;
            this.mRAPanelLayoutItem.Location = new System.Drawing.Point(0, 35);
            this.mRAPanelLayoutItem.Name = "mRAPanelLayoutItem";
            this.mRAPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 2;
            this.mRAPanelLayoutItem.Size = new System.Drawing.Size(307, 30);
            this.mRAPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.mRAPanelLayoutItem.TextVisible = false;
            // 
            // sOFPanelLayoutItem
            // 
            this.sOFPanelLayoutItem.Control = this.sOFPanel;
            this.sOFPanelLayoutItem.Location = new System.Drawing.Point(317, 35);
            this.sOFPanelLayoutItem.Name = "sOFPanelLayoutItem";
            this.sOFPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.sOFPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 2;
            this.sOFPanelLayoutItem.Size = new System.Drawing.Size(623, 30);
            this.sOFPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.sOFPanelLayoutItem.TextVisible = false;
            // 
            // cRAPanelLayoutItem
            // 
            this.cRAPanelLayoutItem.Control = this.cRAPanel;
            this.cRAPanelLayoutItem.Location = new System.Drawing.Point(0, 70);
            this.cRAPanelLayoutItem.Name = "cRAPanelLayoutItem";
            this.cRAPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 4;
            this.cRAPanelLayoutItem.Size = new System.Drawing.Size(307, 30);
            this.cRAPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.cRAPanelLayoutItem.TextVisible = false;
            // 
            // vOIListPanelLayoutItem
            // 
            this.vOIListPanelLayoutItem.Control = this.voiChecklistPanel;
            this.vOIListPanelLayoutItem.Location = new System.Drawing.Point(0, 140);
            this.vOIListPanelLayoutItem.Name = "vOIListPanelLayoutItem";
            this.vOIListPanelLayoutItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.vOIListPanelLayoutItem.OptionsTableLayoutItem.RowIndex = 8;
            this.vOIListPanelLayoutItem.Size = new System.Drawing.Size(940, 412);
            this.vOIListPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.vOIListPanelLayoutItem.TextVisible = false;
            // 
            // cDDPanelLayoutItem
            // 
            this.cDDPanelLayoutItem.Control = this.cDDPanel;
            this.cDDPanelLayoutItem.Location = new System.Drawing.Point(317, 0);
            this.cDDPanelLayoutItem.Name = "cDDPanelLayoutItem";
            this.cDDPanelLayoutItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.cDDPanelLayoutItem.Size = new System.Drawing.Size(623, 30);
            this.cDDPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.cDDPanelLayoutItem.TextVisible = false;
            // 
            // cDDLevelPanelLayoutItem
            // 
            this.cDDLevelPanelLayoutItem.Control = this.cDDLevelPanel;
            this.cDDLevelPanelLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.cDDLevelPanelLayoutItem.Name = "cDDLevelPanelLayoutItem";
            this.cDDLevelPanelLayoutItem.Size = new System.Drawing.Size(307, 30);
            this.cDDLevelPanelLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.cDDLevelPanelLayoutItem.TextVisible = false;
            // 
            // AMLCaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl2);
            this.Name = "AMLCaseControl";
            this.Size = new System.Drawing.Size(960, 572);
            ((System.ComponentModel.ISupportInitialize)(this.riskAssessmentLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cDDLevelPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAssessmentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOFPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.voiChecklistPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pEPPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRAPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOWPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOWPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pEPPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sOFPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRAPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vOIListPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDPanelLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDDLevelPanelLayoutItem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource riskAssessmentBindingSource;
        private DevExpress.XtraLayout.LayoutControlGroup riskAssessmentLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        public DevExpress.XtraLayout.RowDefinition rowDefinition6;
        private DashboardPanel cDDPanel;
        private DashboardPanel mRAPanel;
        private DashboardPanel sOWPanel;
        private DashboardPanel cRAPanel;
        private DashboardPanel pEPPanel;
        private ChecklistPanel voiChecklistPanel;
        private DashboardPanel sOFPanel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem sOWPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem pEPPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem mRAPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem sOFPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem cRAPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem vOIListPanelLayoutItem;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlItem cDDPanelLayoutItem;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlItem cDDLevelPanelLayoutItem;
        private DashboardPanel cDDLevelPanel;
    }
}
