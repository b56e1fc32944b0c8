namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class CreateInstalmentPlanView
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
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.outstandingAmountlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.outstandingAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.instalmentTypelabelControl = new DevExpress.XtraEditors.LabelControl();
            this.instalmentAmountLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.startDateLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.startDateDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.daysBetweenLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.instalmentTypesPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.instalmentNumberCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.amountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.instalmentNumberLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.daysBetweenSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.instalmentAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.instalmentNumberSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.resultMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentTypesPanelControl)).BeginInit();
            this.instalmentTypesPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentNumberCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysBetweenSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentNumberSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultMemoEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(455, 214);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(373, 214);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // outstandingAmountlabelControl
            // 
            this.outstandingAmountlabelControl.Location = new System.Drawing.Point(11, 14);
            this.outstandingAmountlabelControl.Name = "outstandingAmountlabelControl";
            this.outstandingAmountlabelControl.Size = new System.Drawing.Size(141, 13);
            this.outstandingAmountlabelControl.TabIndex = 0;
            this.outstandingAmountlabelControl.Text = "Outstanding Invoice Amount:";
            // 
            // outstandingAmountTextEdit
            // 
            this.outstandingAmountTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outstandingAmountTextEdit.Location = new System.Drawing.Point(158, 11);
            this.outstandingAmountTextEdit.Name = "outstandingAmountTextEdit";
            this.outstandingAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.outstandingAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.outstandingAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.outstandingAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.outstandingAmountTextEdit.Properties.ReadOnly = true;
            this.outstandingAmountTextEdit.Properties.UseMaskAsDisplayFormat = true;
            this.outstandingAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.outstandingAmountTextEdit.TabIndex = 0;
            this.outstandingAmountTextEdit.TabStop = false;
            // 
            // instalmentTypelabelControl
            // 
            this.instalmentTypelabelControl.Location = new System.Drawing.Point(70, 46);
            this.instalmentTypelabelControl.Name = "instalmentTypelabelControl";
            this.instalmentTypelabelControl.Size = new System.Drawing.Size(82, 13);
            this.instalmentTypelabelControl.TabIndex = 1;
            this.instalmentTypelabelControl.Text = "Instalment Type:";
            // 
            // instalmentAmountLabelControl
            // 
            this.instalmentAmountLabelControl.Location = new System.Drawing.Point(55, 114);
            this.instalmentAmountLabelControl.Name = "instalmentAmountLabelControl";
            this.instalmentAmountLabelControl.Size = new System.Drawing.Size(95, 13);
            this.instalmentAmountLabelControl.TabIndex = 3;
            this.instalmentAmountLabelControl.Text = "Instalment Amount:";
            // 
            // startDateLabelControl
            // 
            this.startDateLabelControl.Location = new System.Drawing.Point(96, 142);
            this.startDateLabelControl.Name = "startDateLabelControl";
            this.startDateLabelControl.Size = new System.Drawing.Size(54, 13);
            this.startDateLabelControl.TabIndex = 5;
            this.startDateLabelControl.Text = "Start Date:";
            // 
            // startDateDateEdit
            // 
            this.startDateDateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.startDateDateEdit.EditValue = null;
            this.ValidationProvider.SetIconAlignment(this.startDateDateEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.startDateDateEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.startDateDateEdit.Location = new System.Drawing.Point(158, 138);
            this.startDateDateEdit.Name = "startDateDateEdit";
            this.startDateDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateDateEdit.Size = new System.Drawing.Size(155, 20);
            this.startDateDateEdit.TabIndex = 6;
            this.startDateDateEdit.EditValueChanged += new System.EventHandler(this.startDateDateEdit_EditValueChanged);
            // 
            // daysBetweenLabelControl
            // 
            this.daysBetweenLabelControl.Location = new System.Drawing.Point(20, 167);
            this.daysBetweenLabelControl.Name = "daysBetweenLabelControl";
            this.daysBetweenLabelControl.Size = new System.Drawing.Size(132, 13);
            this.daysBetweenLabelControl.TabIndex = 7;
            this.daysBetweenLabelControl.Text = "Days between Instalments:";
            // 
            // instalmentTypesPanelControl
            // 
            this.instalmentTypesPanelControl.Controls.Add(this.instalmentNumberCheckEdit);
            this.instalmentTypesPanelControl.Controls.Add(this.amountCheckEdit);
            this.instalmentTypesPanelControl.Location = new System.Drawing.Point(158, 46);
            this.instalmentTypesPanelControl.Name = "instalmentTypesPanelControl";
            this.instalmentTypesPanelControl.Size = new System.Drawing.Size(156, 53);
            this.instalmentTypesPanelControl.TabIndex = 1;
            // 
            // instalmentNumberCheckEdit
            // 
            this.instalmentNumberCheckEdit.Location = new System.Drawing.Point(5, 28);
            this.instalmentNumberCheckEdit.Name = "instalmentNumberCheckEdit";
            this.instalmentNumberCheckEdit.Properties.Caption = "Number of Instalments";
            this.instalmentNumberCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.instalmentNumberCheckEdit.Size = new System.Drawing.Size(146, 20);
            this.instalmentNumberCheckEdit.TabIndex = 1;
            this.instalmentNumberCheckEdit.CheckedChanged += new System.EventHandler(this.instalmentNumberCheckEdit_CheckedChanged);
            // 
            // amountCheckEdit
            // 
            this.amountCheckEdit.EditValue = true;
            this.amountCheckEdit.Location = new System.Drawing.Point(5, 5);
            this.amountCheckEdit.Name = "amountCheckEdit";
            this.amountCheckEdit.Properties.Caption = "Amount";
            this.amountCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.amountCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.amountCheckEdit.TabIndex = 0;
            this.amountCheckEdit.CheckedChanged += new System.EventHandler(this.amountCheckEdit_CheckedChanged);
            // 
            // instalmentNumberLabelControl
            // 
            this.instalmentNumberLabelControl.Location = new System.Drawing.Point(39, 114);
            this.instalmentNumberLabelControl.Name = "instalmentNumberLabelControl";
            this.instalmentNumberLabelControl.Size = new System.Drawing.Size(113, 13);
            this.instalmentNumberLabelControl.TabIndex = 2;
            this.instalmentNumberLabelControl.Text = "Number of Instalments:";
            this.instalmentNumberLabelControl.Visible = false;
            // 
            // daysBetweenSpinEdit
            // 
            this.daysBetweenSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.daysBetweenSpinEdit.Location = new System.Drawing.Point(158, 164);
            this.daysBetweenSpinEdit.Name = "daysBetweenSpinEdit";
            this.daysBetweenSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.daysBetweenSpinEdit.Properties.IsFloatValue = false;
            this.daysBetweenSpinEdit.Properties.MaskSettings.Set("mask", "N00");
            this.daysBetweenSpinEdit.Properties.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.daysBetweenSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.daysBetweenSpinEdit.Size = new System.Drawing.Size(59, 20);
            this.daysBetweenSpinEdit.TabIndex = 8;
            // 
            // instalmentAmountTextEdit
            // 
            this.instalmentAmountTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ErrorProvider.SetIconAlignment(this.instalmentAmountTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ValidationProvider.SetIconAlignment(this.instalmentAmountTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.instalmentAmountTextEdit.Location = new System.Drawing.Point(158, 111);
            this.instalmentAmountTextEdit.Name = "instalmentAmountTextEdit";
            this.instalmentAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.instalmentAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.instalmentAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.instalmentAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.instalmentAmountTextEdit.Properties.EditValueChangedDelay = 500;
            this.instalmentAmountTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.instalmentAmountTextEdit.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.instalmentAmountTextEdit.Properties.MaskSettings.Set("mask", "f");
            this.instalmentAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.instalmentAmountTextEdit.TabIndex = 4;
            this.instalmentAmountTextEdit.EditValueChanged += new System.EventHandler(this.instalmentAmountTextEdit_EditValueChanged);
            // 
            // instalmentNumberSpinEdit
            // 
            this.instalmentNumberSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.instalmentNumberSpinEdit.Location = new System.Drawing.Point(158, 112);
            this.instalmentNumberSpinEdit.Name = "instalmentNumberSpinEdit";
            this.instalmentNumberSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.instalmentNumberSpinEdit.Properties.EditValueChangedDelay = 500;
            this.instalmentNumberSpinEdit.Properties.IsFloatValue = false;
            this.instalmentNumberSpinEdit.Properties.MaskSettings.Set("mask", "N00");
            this.instalmentNumberSpinEdit.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.instalmentNumberSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.instalmentNumberSpinEdit.Size = new System.Drawing.Size(59, 20);
            this.instalmentNumberSpinEdit.TabIndex = 3;
            this.instalmentNumberSpinEdit.Visible = false;
            this.instalmentNumberSpinEdit.EditValueChanged += new System.EventHandler(this.instalmentNumberSpinEdit_EditValueChanged);
            // 
            // resultMemoEdit
            //
            this.resultMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultMemoEdit.Location = new System.Drawing.Point(330, 45);
            this.resultMemoEdit.Name = "resultMemoEdit";
            this.resultMemoEdit.Properties.ReadOnly = true;
            this.resultMemoEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.resultMemoEdit.Size = new System.Drawing.Size(186, 113);
            this.resultMemoEdit.TabIndex = 11;
            this.resultMemoEdit.Visible = false;
            // 
            // CreateInstalmentPlanView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.resultMemoEdit);
            this.Controls.Add(this.instalmentNumberSpinEdit);
            this.Controls.Add(this.daysBetweenSpinEdit);
            this.Controls.Add(this.instalmentNumberLabelControl);
            this.Controls.Add(this.instalmentTypesPanelControl);
            this.Controls.Add(this.daysBetweenLabelControl);
            this.Controls.Add(this.startDateDateEdit);
            this.Controls.Add(this.startDateLabelControl);
            this.Controls.Add(this.instalmentAmountTextEdit);
            this.Controls.Add(this.instalmentAmountLabelControl);
            this.Controls.Add(this.instalmentTypelabelControl);
            this.Controls.Add(this.outstandingAmountTextEdit);
            this.Controls.Add(this.outstandingAmountlabelControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MinimumSize = new System.Drawing.Size(533, 244);
            this.Name = "CreateInstalmentPlanView";
            this.Size = new System.Drawing.Size(533, 244);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentTypesPanelControl)).EndInit();
            this.instalmentTypesPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instalmentNumberCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysBetweenSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentNumberSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultMemoEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.LabelControl outstandingAmountlabelControl;
        private DevExpress.XtraEditors.TextEdit outstandingAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl instalmentTypelabelControl;
        private DevExpress.XtraEditors.LabelControl instalmentAmountLabelControl;
        private DevExpress.XtraEditors.LabelControl startDateLabelControl;
        private DevExpress.XtraEditors.DateEdit startDateDateEdit;
        private DevExpress.XtraEditors.LabelControl daysBetweenLabelControl;
        private DevExpress.XtraEditors.PanelControl instalmentTypesPanelControl;
        private DevExpress.XtraEditors.CheckEdit instalmentNumberCheckEdit;
        private DevExpress.XtraEditors.CheckEdit amountCheckEdit;
        private DevExpress.XtraEditors.LabelControl instalmentNumberLabelControl;
        private DevExpress.XtraEditors.SpinEdit daysBetweenSpinEdit;
        private DevExpress.XtraEditors.TextEdit instalmentAmountTextEdit;
        private DevExpress.XtraEditors.SpinEdit instalmentNumberSpinEdit;
        private DevExpress.XtraEditors.MemoEdit resultMemoEdit;
    }
}
