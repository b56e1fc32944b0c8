namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class RecordReceiptView
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.label3 = new System.Windows.Forms.Label();
			this.allocationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.transactionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.paymentBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.transactionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.journalEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.allocationTargetBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.receiptRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
			this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
			this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.taxInclusiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.allocationPanelControl = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.txtOutOfBalance = new DevExpress.XtraEditors.TextEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.receiptInfoPanel = new DevExpress.XtraEditors.GroupControl();
			this.memoPopupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
			this.memoPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
			this.memoListBox = new DevExpress.XtraEditors.ListBoxControl();
			this.officeReceiptMemoBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.memoPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.memoLabel = new DevExpress.XtraEditors.LabelControl();
			this.reasonPopupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
			this.reasonPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
			this.reasonListBox = new DevExpress.XtraEditors.ListBoxControl();
			this.officeReceiptReasonBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.reasonPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.reasonLabel = new DevExpress.XtraEditors.LabelControl();
			this.memoLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.reasonLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.addressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.amountLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.entityTextBox = new DevExpress.XtraEditors.ButtonEdit();
			this.originalDateLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.dateLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.amountTextBox = new DevExpress.XtraEditors.TextEdit();
			this.addressLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.originalDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.entryDatePicker = new DevExpress.XtraEditors.DateEdit();
			this.fromLabelControl = new DevExpress.XtraEditors.LabelControl();
			this.paymentGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.accountingEventTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.chequeTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationTargetBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
			this.leftPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtOutOfBalance.Properties)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.receiptInfoPanel)).BeginInit();
			this.receiptInfoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoPopupContainer)).BeginInit();
			this.memoPopupContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoListBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.officeReceiptMemoBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoPanelControl)).BeginInit();
			this.memoPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).BeginInit();
			this.reasonPopupContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.officeReceiptReasonBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).BeginInit();
			this.reasonPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentGroupControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Top;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(0, 270);
			this.label3.Name = "label3";
			this.label3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.label3.Size = new System.Drawing.Size(670, 29);
			this.label3.TabIndex = 1;
			this.label3.Text = "Receipt Allocation";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// allocationBindingSource
			// 
			this.allocationBindingSource.AllowNew = true;
			this.allocationBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAllocationTarget);
			this.allocationBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.allocationBindingSource_AddingNew);
			this.allocationBindingSource.CurrentItemChanged += new System.EventHandler(this.allocationBindingSource_CurrentItemChanged);
			// 
			// transactionTypeBindingSource
			// 
			this.transactionTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentMethodTypeInfo);
			// 
			// paymentBindingSource
			// 
			this.paymentBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Payment);
			// 
			// transactionBindingSource
			// 
			this.transactionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTransaction);
			// 
			// journalEntryBindingSource
			// 
			this.journalEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalEntry);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "MatterID";
			this.dataGridViewTextBoxColumn1.HeaderText = "Matter";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "TotalAmount";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
			dataGridViewCellStyle1.Format = "C2";
			dataGridViewCellStyle1.NullValue = null;
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewTextBoxColumn2.HeaderText = "Total Amount";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.DataPropertyName = "Description";
			this.dataGridViewTextBoxColumn3.HeaderText = "Description";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "TargetBalance";
			dataGridViewCellStyle2.Format = "C2";
			dataGridViewCellStyle2.NullValue = null;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn4.HeaderText = "Balance";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// allocationTargetBindingSource
			// 
			this.allocationTargetBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAllocationTarget);
			// 
			// receiptRibbonPageCategory
			// 
			this.receiptRibbonPageCategory.Name = "receiptRibbonPageCategory";
			this.receiptRibbonPageCategory.Text = "Receipt Tasks";
			// 
			// ribbonControl
			// 
			this.ribbonControl.ApplicationButtonText = null;
			this.ribbonControl.ExpandCollapseItem.Id = 0;
			this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.ribbonControl.ExpandCollapseItem,
			this.ribbonControl.SearchEditItem,
			this.barButtonItem1,
			this.barButtonItem2,
			this.barButtonItem3});
			this.ribbonControl.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl.MaxItemId = 5;
			this.ribbonControl.Name = "ribbonControl";
			this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
			this.ribbonControl.Size = new System.Drawing.Size(874, 0);
			this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
			this.ribbonControl.Visible = false;
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "Save";
			this.barButtonItem1.Id = 2;
			this.barButtonItem1.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Save_32;
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "Save && New";
			this.barButtonItem2.Id = 3;
			this.barButtonItem2.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.SaveNew_32;
			this.barButtonItem2.Name = "barButtonItem2";
			this.barButtonItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			// 
			// barButtonItem3
			// 
			this.barButtonItem3.Caption = "Close";
			this.barButtonItem3.Id = 4;
			this.barButtonItem3.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Close_32;
			this.barButtonItem3.Name = "barButtonItem3";
			this.barButtonItem3.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			// 
			// leftPanelControl
			// 
			this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
			this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
			this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.leftPanelControl.Appearance.Options.UseBackColor = true;
			this.leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
			this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanelControl.Location = new System.Drawing.Point(0, 0);
			this.leftPanelControl.Margin = new System.Windows.Forms.Padding(0);
			this.leftPanelControl.Name = "leftPanelControl";
			this.leftPanelControl.Padding = new System.Windows.Forms.Padding(12, 13, 12, 13);
			this.leftPanelControl.Size = new System.Drawing.Size(204, 616);
			this.leftPanelControl.TabIndex = 0;
			// 
			// attachmentsGroupControl
			// 
			this.attachmentsGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.attachmentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.attachmentsGroupControl.AppearanceCaption.Options.UseFont = true;
			this.attachmentsGroupControl.ContentImage = LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard1;
			this.attachmentsGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.attachmentsGroupControl.Location = new System.Drawing.Point(9, 275);
			this.attachmentsGroupControl.Name = "attachmentsGroupControl";
			this.attachmentsGroupControl.Size = new System.Drawing.Size(157, 177);
			this.attachmentsGroupControl.TabIndex = 5;
			this.attachmentsGroupControl.Text = "Attachments";
			// 
			// groupControl3
			// 
			this.groupControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.groupControl3.Controls.Add(this.taxInclusiveCheckEdit);
			this.groupControl3.Controls.Add(this.allocationPanelControl);
			this.groupControl3.Controls.Add(this.panelControl1);
			this.groupControl3.Controls.Add(this.label3);
			this.groupControl3.Controls.Add(this.tableLayoutPanel1);
			this.groupControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl3.Location = new System.Drawing.Point(204, 0);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(670, 616);
			this.groupControl3.TabIndex = 64;
			this.groupControl3.Text = "groupControl3";
			// 
			// taxInclusiveCheckEdit
			// 
			this.taxInclusiveCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.taxInclusiveCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.journalEntryBindingSource, "IsTaxInclusive", true));
			this.taxInclusiveCheckEdit.EditValue = true;
			this.taxInclusiveCheckEdit.Location = new System.Drawing.Point(562, 274);
			this.taxInclusiveCheckEdit.Name = "taxInclusiveCheckEdit";
			this.taxInclusiveCheckEdit.Properties.Caption = "Tax Inclusive";
			this.taxInclusiveCheckEdit.Size = new System.Drawing.Size(101, 20);
			toolTipTitleItem1.Text = "Tax Inclusive";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Work with tax inclusive amounts for receipt allocations.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.taxInclusiveCheckEdit.SuperTip = superToolTip1;
			this.taxInclusiveCheckEdit.TabIndex = 1;
			this.taxInclusiveCheckEdit.CheckedChanged += new System.EventHandler(this.taxInclusiveCheckEdit_CheckedChanged);
			// 
			// allocationPanelControl
			// 
			this.allocationPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.allocationPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allocationPanelControl.Location = new System.Drawing.Point(0, 299);
			this.allocationPanelControl.Name = "allocationPanelControl";
			this.allocationPanelControl.Size = new System.Drawing.Size(670, 277);
			this.allocationPanelControl.TabIndex = 0;
			this.allocationPanelControl.Text = "groupControl4";
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.txtOutOfBalance);
			this.panelControl1.Controls.Add(this.label6);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 576);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(670, 40);
			this.panelControl1.TabIndex = 3;
			// 
			// txtOutOfBalance
			// 
			this.txtOutOfBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOutOfBalance.Location = new System.Drawing.Point(547, 6);
			this.txtOutOfBalance.Name = "txtOutOfBalance";
			this.txtOutOfBalance.Properties.Appearance.Options.UseTextOptions = true;
			this.txtOutOfBalance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtOutOfBalance.Properties.DisplayFormat.FormatString = "c2";
			this.txtOutOfBalance.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtOutOfBalance.Properties.ReadOnly = true;
			this.txtOutOfBalance.Size = new System.Drawing.Size(117, 20);
			this.txtOutOfBalance.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(444, 11);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(82, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Out of Balance:";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.receiptInfoPanel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.paymentGroupControl, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 270F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 270F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(670, 270);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// receiptInfoPanel
			// 
			this.receiptInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.receiptInfoPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.receiptInfoPanel.AppearanceCaption.Options.UseFont = true;
			this.receiptInfoPanel.Controls.Add(this.memoPopupContainerEdit);
			this.receiptInfoPanel.Controls.Add(this.reasonPopupContainerEdit);
			this.receiptInfoPanel.Controls.Add(this.memoLabelControl);
			this.receiptInfoPanel.Controls.Add(this.reasonLabelControl);
			this.receiptInfoPanel.Controls.Add(this.addressMemoEdit);
			this.receiptInfoPanel.Controls.Add(this.amountLabelControl);
			this.receiptInfoPanel.Controls.Add(this.entityTextBox);
			this.receiptInfoPanel.Controls.Add(this.originalDateLabelControl);
			this.receiptInfoPanel.Controls.Add(this.dateLabelControl);
			this.receiptInfoPanel.Controls.Add(this.amountTextBox);
			this.receiptInfoPanel.Controls.Add(this.addressLabelControl);
			this.receiptInfoPanel.Controls.Add(this.originalDateEdit);
			this.receiptInfoPanel.Controls.Add(this.entryDatePicker);
			this.receiptInfoPanel.Controls.Add(this.fromLabelControl);
			this.receiptInfoPanel.Location = new System.Drawing.Point(7, 8);
			this.receiptInfoPanel.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
			this.receiptInfoPanel.Name = "receiptInfoPanel";
			this.receiptInfoPanel.Size = new System.Drawing.Size(321, 254);
			this.receiptInfoPanel.TabIndex = 0;
			this.receiptInfoPanel.Text = "Receipt Details";
			// 
			// memoPopupContainerEdit
			// 
			this.memoPopupContainerEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.memoPopupContainerEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Memo", true));
			this.memoPopupContainerEdit.Location = new System.Drawing.Point(80, 219);
			this.memoPopupContainerEdit.MenuManager = this.ribbonControl;
			this.memoPopupContainerEdit.Name = "memoPopupContainerEdit";
			this.memoPopupContainerEdit.Properties.AutoHeight = false;
			this.memoPopupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.memoPopupContainerEdit.Properties.PopupControl = this.memoPopupContainer;
			this.memoPopupContainerEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.memoPopupContainerEdit.Properties.ValidateOnEnterKey = true;
			this.memoPopupContainerEdit.Size = new System.Drawing.Size(236, 20);
			this.memoPopupContainerEdit.TabIndex = 13;
			this.memoPopupContainerEdit.Popup += new System.EventHandler(this.memoPopupContainerEdit_Popup);
			this.memoPopupContainerEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.memoPopupContainerEdit_Closed);
			// 
			// memoPopupContainer
			// 
			this.memoPopupContainer.Controls.Add(this.memoListBox);
			this.memoPopupContainer.Controls.Add(this.memoPanelControl);
			this.memoPopupContainer.Location = new System.Drawing.Point(2, 2);
			this.memoPopupContainer.Name = "memoPopupContainer";
			this.memoPopupContainer.Size = new System.Drawing.Size(258, 178);
			this.memoPopupContainer.TabIndex = 0;
			// 
			// memoListBox
			// 
			this.memoListBox.DataSource = this.officeReceiptMemoBindingSource;
			this.memoListBox.DisplayMember = "Name";
			this.memoListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoListBox.HotTrackItems = true;
			this.memoListBox.Location = new System.Drawing.Point(0, 0);
			this.memoListBox.Name = "memoListBox";
			this.memoListBox.Size = new System.Drawing.Size(258, 134);
			this.memoListBox.TabIndex = 0;
			this.memoListBox.Click += new System.EventHandler(this.memoListBox_Click);
			this.memoListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.memoListBox_MouseMove);
			// 
			// officeReceiptMemoBindingSource
			// 
			this.officeReceiptMemoBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText);
			// 
			// memoPanelControl
			// 
			this.memoPanelControl.Controls.Add(this.memoLabel);
			this.memoPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.memoPanelControl.Location = new System.Drawing.Point(0, 134);
			this.memoPanelControl.Name = "memoPanelControl";
			this.memoPanelControl.Size = new System.Drawing.Size(258, 44);
			this.memoPanelControl.TabIndex = 0;
			// 
			// memoLabel
			// 
			this.memoLabel.Appearance.Options.UseTextOptions = true;
			this.memoLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.memoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.memoLabel.AutoEllipsis = true;
			this.memoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.memoLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.officeReceiptMemoBindingSource, "LongDescription", true));
			this.memoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoLabel.Location = new System.Drawing.Point(2, 2);
			this.memoLabel.Name = "memoLabel";
			this.memoLabel.Size = new System.Drawing.Size(254, 40);
			this.memoLabel.TabIndex = 0;
			// 
			// reasonPopupContainerEdit
			// 
			this.reasonPopupContainerEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.reasonPopupContainerEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Description", true));
			this.reasonPopupContainerEdit.Location = new System.Drawing.Point(80, 193);
			this.reasonPopupContainerEdit.MenuManager = this.ribbonControl;
			this.reasonPopupContainerEdit.Name = "reasonPopupContainerEdit";
			this.reasonPopupContainerEdit.Properties.AutoHeight = false;
			this.reasonPopupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.reasonPopupContainerEdit.Properties.PopupControl = this.reasonPopupContainer;
			this.reasonPopupContainerEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.reasonPopupContainerEdit.Properties.ValidateOnEnterKey = true;
			this.reasonPopupContainerEdit.Size = new System.Drawing.Size(236, 20);
			this.reasonPopupContainerEdit.TabIndex = 11;
			this.reasonPopupContainerEdit.Popup += new System.EventHandler(this.reasonPopupContainerEdit_Popup);
			this.reasonPopupContainerEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.reasonPopupContainerEdit_Closed);
			this.reasonPopupContainerEdit.Validated += new System.EventHandler(this.ReasonPopupContainerEdit_Validated);
			// 
			// reasonPopupContainer
			// 
			this.reasonPopupContainer.Controls.Add(this.reasonListBox);
			this.reasonPopupContainer.Controls.Add(this.reasonPanelControl);
			this.reasonPopupContainer.Location = new System.Drawing.Point(2, 2);
			this.reasonPopupContainer.Name = "reasonPopupContainer";
			this.reasonPopupContainer.Size = new System.Drawing.Size(258, 178);
			this.reasonPopupContainer.TabIndex = 3;
			// 
			// reasonListBox
			// 
			this.reasonListBox.DataSource = this.officeReceiptReasonBindingSource;
			this.reasonListBox.DisplayMember = "Name";
			this.reasonListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reasonListBox.HotTrackItems = true;
			this.reasonListBox.Location = new System.Drawing.Point(0, 0);
			this.reasonListBox.Name = "reasonListBox";
			this.reasonListBox.Size = new System.Drawing.Size(258, 134);
			this.reasonListBox.TabIndex = 0;
			this.reasonListBox.Click += new System.EventHandler(this.reasonListBox_Click);
			this.reasonListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.reasonListBox_MouseMove);
			// 
			// officeReceiptReasonBindingSource
			// 
			this.officeReceiptReasonBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText);
			// 
			// reasonPanelControl
			// 
			this.reasonPanelControl.Controls.Add(this.reasonLabel);
			this.reasonPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.reasonPanelControl.Location = new System.Drawing.Point(0, 134);
			this.reasonPanelControl.Name = "reasonPanelControl";
			this.reasonPanelControl.Size = new System.Drawing.Size(258, 44);
			this.reasonPanelControl.TabIndex = 2;
			// 
			// reasonLabel
			// 
			this.reasonLabel.Appearance.Options.UseTextOptions = true;
			this.reasonLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.reasonLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.reasonLabel.AutoEllipsis = true;
			this.reasonLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.reasonLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.officeReceiptReasonBindingSource, "LongDescription", true));
			this.reasonLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reasonLabel.Location = new System.Drawing.Point(2, 2);
			this.reasonLabel.Name = "reasonLabel";
			this.reasonLabel.Size = new System.Drawing.Size(254, 40);
			this.reasonLabel.TabIndex = 1;
			// 
			// memoLabelControl
			// 
			this.memoLabelControl.Location = new System.Drawing.Point(9, 222);
			this.memoLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.memoLabelControl.Name = "memoLabelControl";
			this.memoLabelControl.Size = new System.Drawing.Size(32, 13);
			this.memoLabelControl.TabIndex = 12;
			this.memoLabelControl.Text = "Memo:";
			// 
			// reasonLabelControl
			// 
			this.reasonLabelControl.Location = new System.Drawing.Point(9, 196);
			this.reasonLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.reasonLabelControl.Name = "reasonLabelControl";
			this.reasonLabelControl.Size = new System.Drawing.Size(40, 13);
			this.reasonLabelControl.TabIndex = 10;
			this.reasonLabelControl.Text = "Reason:";
			// 
			// addressMemoEdit
			// 
			this.addressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.addressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "OtherEntityAddress", true));
			this.addressMemoEdit.EditValue = "";
			this.addressMemoEdit.Location = new System.Drawing.Point(80, 55);
			this.addressMemoEdit.Name = "addressMemoEdit";
			this.addressMemoEdit.Size = new System.Drawing.Size(236, 54);
			this.addressMemoEdit.TabIndex = 3;
			// 
			// amountLabelControl
			// 
			this.amountLabelControl.Location = new System.Drawing.Point(9, 170);
			this.amountLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.amountLabelControl.Name = "amountLabelControl";
			this.amountLabelControl.Size = new System.Drawing.Size(41, 13);
			this.amountLabelControl.TabIndex = 8;
			this.amountLabelControl.Text = "Amount:";
			// 
			// entityTextBox
			// 
			this.entityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.entityTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "OtherEntityName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.entityTextBox.Location = new System.Drawing.Point(80, 29);
			this.entityTextBox.Name = "entityTextBox";
			this.entityTextBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.entityTextBox.Size = new System.Drawing.Size(236, 20);
			this.entityTextBox.TabIndex = 1;
			this.entityTextBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.clientTextBox_ButtonClick);
			this.entityTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entityTextBox_KeyDown);
			// 
			// originalDateLabelControl
			// 
			this.originalDateLabelControl.Location = new System.Drawing.Point(9, 144);
			this.originalDateLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.originalDateLabelControl.Name = "originalDateLabelControl";
			this.originalDateLabelControl.Size = new System.Drawing.Size(66, 13);
			this.originalDateLabelControl.TabIndex = 6;
			this.originalDateLabelControl.Text = "Original Date:";
			// 
			// dateLabelControl
			// 
			this.dateLabelControl.Location = new System.Drawing.Point(9, 118);
			this.dateLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.dateLabelControl.Name = "dateLabelControl";
			this.dateLabelControl.Size = new System.Drawing.Size(27, 13);
			this.dateLabelControl.TabIndex = 4;
			this.dateLabelControl.Text = "Date:";
			// 
			// amountTextBox
			// 
			this.amountTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Amount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.amountTextBox.Location = new System.Drawing.Point(80, 167);
			this.amountTextBox.Name = "amountTextBox";
			this.amountTextBox.Properties.DisplayFormat.FormatString = "c2";
			this.amountTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.amountTextBox.Properties.EditFormat.FormatString = "n2";
			this.amountTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.amountTextBox.Properties.Mask.EditMask = "n2";
			this.amountTextBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.amountTextBox.Size = new System.Drawing.Size(130, 20);
			this.amountTextBox.TabIndex = 9;
			this.amountTextBox.Validated += new System.EventHandler(this.amountTextBox_Validated);
			// 
			// addressLabelControl
			// 
			this.addressLabelControl.Location = new System.Drawing.Point(9, 58);
			this.addressLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.addressLabelControl.Name = "addressLabelControl";
			this.addressLabelControl.Size = new System.Drawing.Size(43, 13);
			this.addressLabelControl.TabIndex = 2;
			this.addressLabelControl.Text = "Address:";
			// 
			// originalDateEdit
			// 
			this.originalDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "OriginalDate", true));
			this.originalDateEdit.EditValue = new System.DateTime(2008, 1, 16, 23, 31, 5, 219);
			this.originalDateEdit.Location = new System.Drawing.Point(80, 141);
			this.originalDateEdit.Name = "originalDateEdit";
			this.originalDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.originalDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.originalDateEdit.Size = new System.Drawing.Size(130, 20);
			this.originalDateEdit.TabIndex = 7;
			// 
			// entryDatePicker
			// 
			this.entryDatePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "TransactionDate", true));
			this.entryDatePicker.EditValue = new System.DateTime(2008, 1, 16, 23, 31, 5, 219);
			this.entryDatePicker.Location = new System.Drawing.Point(80, 115);
			this.entryDatePicker.Name = "entryDatePicker";
			this.entryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.entryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.entryDatePicker.Size = new System.Drawing.Size(130, 20);
			this.entryDatePicker.TabIndex = 5;
			// 
			// fromLabelControl
			// 
			this.fromLabelControl.Location = new System.Drawing.Point(9, 32);
			this.fromLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.fromLabelControl.Name = "fromLabelControl";
			this.fromLabelControl.Size = new System.Drawing.Size(28, 13);
			this.fromLabelControl.TabIndex = 0;
			this.fromLabelControl.Text = "From:";
			// 
			// paymentGroupControl
			// 
			this.paymentGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.paymentGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.paymentGroupControl.AppearanceCaption.Options.UseFont = true;
			this.paymentGroupControl.Location = new System.Drawing.Point(342, 8);
			this.paymentGroupControl.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
			this.paymentGroupControl.Name = "paymentGroupControl";
			this.paymentGroupControl.Size = new System.Drawing.Size(321, 254);
			this.paymentGroupControl.TabIndex = 1;
			this.paymentGroupControl.Text = "Payment Record";
			// 
			// accountingEventTypeBindingSource
			// 
			this.accountingEventTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.AccountingEventTypeInfo);
			// 
			// RecordReceiptView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.groupControl3);
			this.Controls.Add(this.leftPanelControl);
			this.Controls.Add(this.ribbonControl);
			this.Margin = new System.Windows.Forms.Padding(5);
			this.MinimumSize = new System.Drawing.Size(874, 616);
			this.Name = "RecordReceiptView";
			this.Size = new System.Drawing.Size(874, 616);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationTargetBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
			this.leftPanelControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtOutOfBalance.Properties)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.receiptInfoPanel)).EndInit();
			this.receiptInfoPanel.ResumeLayout(false);
			this.receiptInfoPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoPopupContainer)).EndInit();
			this.memoPopupContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoListBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.officeReceiptMemoBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoPanelControl)).EndInit();
			this.memoPanelControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).EndInit();
			this.reasonPopupContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.officeReceiptReasonBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).EndInit();
			this.reasonPanelControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentGroupControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.BindingSource allocationTargetBindingSource;
		private System.Windows.Forms.BindingSource journalEntryBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.BindingSource transactionBindingSource;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.BindingSource transactionTypeBindingSource;
		private System.Windows.Forms.BindingSource paymentBindingSource;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		protected DevExpress.XtraEditors.PanelControl leftPanelControl;
		protected DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
		protected System.Windows.Forms.BindingSource allocationBindingSource;
		protected DevExpress.XtraEditors.GroupControl allocationPanelControl;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.TextEdit txtOutOfBalance;
		private System.Windows.Forms.Label label6;
		protected DevExpress.XtraEditors.GroupControl receiptInfoPanel;
		protected DevExpress.XtraEditors.ButtonEdit entityTextBox;
		protected DevExpress.XtraEditors.TextEdit amountTextBox;
		private DevExpress.XtraEditors.GroupControl paymentGroupControl;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonItem3;
		private System.Windows.Forms.BindingSource chequeTypeBindingSource;
		protected DevExpress.XtraEditors.MemoEdit addressMemoEdit;
		protected DevExpress.XtraEditors.CheckEdit taxInclusiveCheckEdit;
		protected System.Windows.Forms.BindingSource accountingEventTypeBindingSource;
		private DevExpress.XtraBars.Ribbon.RibbonPageCategory receiptRibbonPageCategory;
		protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		protected DevExpress.XtraEditors.DateEdit entryDatePicker;
		protected DevExpress.XtraEditors.LabelControl memoLabelControl;
		protected DevExpress.XtraEditors.LabelControl reasonLabelControl;
		protected DevExpress.XtraEditors.LabelControl amountLabelControl;
		protected DevExpress.XtraEditors.LabelControl dateLabelControl;
		protected DevExpress.XtraEditors.LabelControl addressLabelControl;
		protected DevExpress.XtraEditors.LabelControl fromLabelControl;
		protected DevExpress.XtraEditors.LabelControl originalDateLabelControl;
		protected DevExpress.XtraEditors.DateEdit originalDateEdit;
		protected DevExpress.XtraEditors.PopupContainerEdit reasonPopupContainerEdit;
		protected DevExpress.XtraEditors.PopupContainerEdit memoPopupContainerEdit;
		protected DevExpress.XtraEditors.PopupContainerControl reasonPopupContainer;
		protected DevExpress.XtraEditors.PopupContainerControl memoPopupContainer;
		protected DevExpress.XtraEditors.LabelControl reasonLabel;
		protected DevExpress.XtraEditors.LabelControl memoLabel;
		protected DevExpress.XtraEditors.PanelControl reasonPanelControl;
		protected DevExpress.XtraEditors.PanelControl memoPanelControl;
		protected DevExpress.XtraEditors.ListBoxControl reasonListBox;
		protected DevExpress.XtraEditors.ListBoxControl memoListBox;
		private System.Windows.Forms.BindingSource officeReceiptReasonBindingSource;
		private System.Windows.Forms.BindingSource officeReceiptMemoBindingSource;
		internal DevExpress.XtraEditors.GroupControl attachmentsGroupControl;
	}
}
