namespace CMS.Ui.Tag.Forms
{
    partial class HotDocsIntegrationOptionsTab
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
            this.hotDocsEnabledCheckbox = new System.Windows.Forms.CheckBox();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.testButton = new DevExpress.XtraEditors.SimpleButton();
            this.tagMappingParentPanel = new System.Windows.Forms.Panel();
            this.macroWaitTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.dataLocationButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.executableLocationButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.answerFileLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dataLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.executableLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.macroWaitLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.tagMappingPanelLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.testButtonLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.enabledCheckLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.useLegacyCheckbox = new System.Windows.Forms.CheckBox();
            this.legacyCheckboxLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.macroWaitTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLocationButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.executableLocationButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.answerFileLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.executableLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.macroWaitLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagMappingPanelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testButtonLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheckLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.legacyCheckboxLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // hotDocsEnabledCheckbox
            // 
            this.hotDocsEnabledCheckbox.Location = new System.Drawing.Point(8, 9);
            this.hotDocsEnabledCheckbox.Name = "hotDocsEnabledCheckbox";
            this.hotDocsEnabledCheckbox.Size = new System.Drawing.Size(285, 20);
            this.hotDocsEnabledCheckbox.TabIndex = 23;
            this.hotDocsEnabledCheckbox.Text = "Enable HotDocs Integration";
            this.hotDocsEnabledCheckbox.UseVisualStyleBackColor = true;
            this.hotDocsEnabledCheckbox.CheckedChanged += new System.EventHandler(this.hotDocsEnabledCheckbox_CheckedChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.useLegacyCheckbox);
            this.layoutControl1.Controls.Add(this.testButton);
            this.layoutControl1.Controls.Add(this.tagMappingParentPanel);
            this.layoutControl1.Controls.Add(this.macroWaitTextEdit);
            this.layoutControl1.Controls.Add(this.dataLocationButtonEdit);
            this.layoutControl1.Controls.Add(this.executableLocationButtonEdit);
            this.layoutControl1.Controls.Add(this.hotDocsEnabledCheckbox);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.answerFileLayoutItem});
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2415, 188, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(519, 480);
            this.layoutControl1.TabIndex = 25;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // testButton
            // 
            this.testButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.testButton.Location = new System.Drawing.Point(295, 9);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(84, 22);
            this.testButton.StyleController = this.layoutControl1;
            this.testButton.TabIndex = 25;
            this.testButton.Text = "Test";
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // tagMappingParentPanel
            // 
            this.tagMappingParentPanel.Location = new System.Drawing.Point(8, 125);
            this.tagMappingParentPanel.Name = "tagMappingParentPanel";
            this.tagMappingParentPanel.Size = new System.Drawing.Size(371, 348);
            this.tagMappingParentPanel.TabIndex = 28;
            // 
            // macroWaitTextEdit
            // 
            this.macroWaitTextEdit.Location = new System.Drawing.Point(103, 75);
            this.macroWaitTextEdit.Name = "macroWaitTextEdit";
            this.macroWaitTextEdit.Properties.Mask.EditMask = "f0";
            this.macroWaitTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.macroWaitTextEdit.Size = new System.Drawing.Size(89, 20);
            this.macroWaitTextEdit.StyleController = this.layoutControl1;
            this.macroWaitTextEdit.TabIndex = 26;
            // 
            // dataLocationButtonEdit
            // 
            this.dataLocationButtonEdit.Location = new System.Drawing.Point(103, 43);
            this.dataLocationButtonEdit.Name = "dataLocationButtonEdit";
            this.dataLocationButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dataLocationButtonEdit.Size = new System.Drawing.Size(89, 20);
            this.dataLocationButtonEdit.StyleController = this.layoutControl1;
            this.dataLocationButtonEdit.TabIndex = 29;
            this.dataLocationButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.dataLocationButtonEdit_ButtonClick);
            // 
            // executableLocationButtonEdit
            // 
            this.executableLocationButtonEdit.Location = new System.Drawing.Point(292, 43);
            this.executableLocationButtonEdit.Name = "executableLocationButtonEdit";
            this.executableLocationButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.executableLocationButtonEdit.Size = new System.Drawing.Size(87, 20);
            this.executableLocationButtonEdit.StyleController = this.layoutControl1;
            this.executableLocationButtonEdit.TabIndex = 28;
            this.executableLocationButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.executableLocationButtonEdit_ButtonClick);
            // 
            // answerFileLayoutItem
            // 
            this.answerFileLayoutItem.Location = new System.Drawing.Point(0, 104);
            this.answerFileLayoutItem.Name = "answerFileLayoutItem";
            this.answerFileLayoutItem.Size = new System.Drawing.Size(418, 24);
            this.answerFileLayoutItem.Text = "Answer file location";
            this.answerFileLayoutItem.TextSize = new System.Drawing.Size(93, 13);
            this.answerFileLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem6,
            this.dataLayoutItem,
            this.emptySpaceItem5,
            this.macroWaitLayoutItem,
            this.simpleSeparator1,
            this.tagMappingPanelLayoutControlItem,
            this.emptySpaceItem1,
            this.simpleSeparator2,
            this.simpleLabelItem1,
            this.testButtonLayoutControlItem,
            this.enabledCheckLayoutItem,
            this.emptySpaceItem7,
            this.executableLayoutItem,
            this.legacyCheckboxLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(519, 480);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(373, 0);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(132, 468);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // dataLayoutItem
            // 
            this.dataLayoutItem.Control = this.dataLocationButtonEdit;
            this.dataLayoutItem.Location = new System.Drawing.Point(0, 36);
            this.dataLayoutItem.Name = "dataLayoutItem";
            this.dataLayoutItem.Size = new System.Drawing.Size(186, 22);
            this.dataLayoutItem.Text = "Data location";
            this.dataLayoutItem.TextSize = new System.Drawing.Size(93, 13);
            this.dataLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // executableLayoutItem
            // 
            this.executableLayoutItem.Control = this.executableLocationButtonEdit;
            this.executableLayoutItem.Location = new System.Drawing.Point(186, 36);
            this.executableLayoutItem.Name = "executableLayoutItem";
            this.executableLayoutItem.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 1, 1, 1);
            this.executableLayoutItem.Size = new System.Drawing.Size(187, 22);
            this.executableLayoutItem.Text = "Executable location";
            this.executableLayoutItem.TextSize = new System.Drawing.Size(93, 13);
            this.executableLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 58);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(373, 10);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // macroWaitLayoutItem
            // 
            this.macroWaitLayoutItem.Control = this.macroWaitTextEdit;
            this.macroWaitLayoutItem.Location = new System.Drawing.Point(0, 68);
            this.macroWaitLayoutItem.Name = "macroWaitLayoutItem";
            this.macroWaitLayoutItem.Size = new System.Drawing.Size(186, 22);
            this.macroWaitLayoutItem.Text = "Delay for macros";
            this.macroWaitLayoutItem.TextSize = new System.Drawing.Size(93, 13);
            this.macroWaitLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(373, 2);
            // 
            // tagMappingPanelLayoutControlItem
            // 
            this.tagMappingPanelLayoutControlItem.Control = this.tagMappingParentPanel;
            this.tagMappingPanelLayoutControlItem.Location = new System.Drawing.Point(0, 118);
            this.tagMappingPanelLayoutControlItem.Name = "tagMappingPanelLayoutControlItem";
            this.tagMappingPanelLayoutControlItem.Size = new System.Drawing.Size(373, 350);
            this.tagMappingPanelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.tagMappingPanelLayoutControlItem.TextVisible = false;
            this.tagMappingPanelLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 90);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(373, 11);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 101);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(373, 2);
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 103);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(373, 15);
            this.simpleLabelItem1.Text = "Tag mapping:";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(93, 13);
            this.simpleLabelItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // testButtonLayoutControlItem
            // 
            this.testButtonLayoutControlItem.Control = this.testButton;
            this.testButtonLayoutControlItem.Location = new System.Drawing.Point(287, 2);
            this.testButtonLayoutControlItem.Name = "testButtonLayoutControlItem";
            this.testButtonLayoutControlItem.Size = new System.Drawing.Size(86, 24);
            this.testButtonLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.testButtonLayoutControlItem.TextVisible = false;
            this.testButtonLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // enabledCheckLayoutItem
            // 
            this.enabledCheckLayoutItem.Control = this.hotDocsEnabledCheckbox;
            this.enabledCheckLayoutItem.Location = new System.Drawing.Point(0, 2);
            this.enabledCheckLayoutItem.Name = "enabledCheckLayoutItem";
            this.enabledCheckLayoutItem.Size = new System.Drawing.Size(287, 24);
            this.enabledCheckLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.enabledCheckLayoutItem.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 26);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(373, 10);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // useLegacyCheckbox
            // 
            this.useLegacyCheckbox.Location = new System.Drawing.Point(292, 75);
            this.useLegacyCheckbox.Name = "useLegacyCheckbox";
            this.useLegacyCheckbox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.useLegacyCheckbox.Size = new System.Drawing.Size(87, 20);
            this.useLegacyCheckbox.TabIndex = 30;
            this.useLegacyCheckbox.UseVisualStyleBackColor = true;
            // 
            // legacyCheckboxLayoutControlItem
            // 
            this.legacyCheckboxLayoutControlItem.Control = this.useLegacyCheckbox;
            this.legacyCheckboxLayoutControlItem.Location = new System.Drawing.Point(186, 68);
            this.legacyCheckboxLayoutControlItem.Name = "legacyCheckboxLayoutControlItem";
            this.legacyCheckboxLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 1, 1, 1);
            this.legacyCheckboxLayoutControlItem.Size = new System.Drawing.Size(187, 22);
            this.legacyCheckboxLayoutControlItem.Text = "Use legacy import";
            this.legacyCheckboxLayoutControlItem.TextSize = new System.Drawing.Size(93, 13);
            this.legacyCheckboxLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // HotDocsIntegrationOptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "HotDocsIntegrationOptionsTab";
            this.Size = new System.Drawing.Size(519, 480);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.macroWaitTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLocationButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.executableLocationButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.answerFileLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.executableLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.macroWaitLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagMappingPanelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testButtonLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledCheckLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.legacyCheckboxLayoutControlItem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox hotDocsEnabledCheckbox;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.TextEdit macroWaitTextEdit;
        private DevExpress.XtraEditors.ButtonEdit dataLocationButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit executableLocationButtonEdit;
        private DevExpress.XtraEditors.SimpleButton testButton;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem enabledCheckLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem answerFileLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem dataLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem executableLayoutItem;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem macroWaitLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private System.Windows.Forms.Panel tagMappingParentPanel;
        private DevExpress.XtraLayout.LayoutControlItem tagMappingPanelLayoutControlItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlItem testButtonLayoutControlItem;
        private System.Windows.Forms.CheckBox useLegacyCheckbox;
        private DevExpress.XtraLayout.LayoutControlItem legacyCheckboxLayoutControlItem;
    }
}
