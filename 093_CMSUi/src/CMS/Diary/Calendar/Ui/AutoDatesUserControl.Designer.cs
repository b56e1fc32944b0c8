namespace CMS.Diary.Calendar.Ui
{
  partial class AutoDatesUserControl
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
      this.panel1 = new System.Windows.Forms.Panel();
      this._pnlAttributes = new System.Windows.Forms.Panel();
      this._cboModels = new System.Windows.Forms.ComboBox();
      this._lblAttribute = new System.Windows.Forms.Label();
      this._lblCategory = new System.Windows.Forms.Label();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.panel2 = new System.Windows.Forms.Panel();
      this._lblCreateFollowUp = new System.Windows.Forms.Label();
      this._nudFollowUp = new System.Windows.Forms.NumericUpDown();
      this._cboFollowUpPeriod = new System.Windows.Forms.ComboBox();
      this._gbCreateFor = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this._pnlUserCombo = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this._panelUseRoles = new System.Windows.Forms.Panel();
      this._cboTaskDatePeriod = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this._nudTaskDate = new System.Windows.Forms.NumericUpDown();
      this.label3 = new System.Windows.Forms.Label();
      this._btnSave = new System.Windows.Forms.Button();
      this.label5 = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudFollowUp)).BeginInit();
      this._gbCreateFor.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudTaskDate)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this._pnlAttributes);
      this.panel1.Controls.Add(this._cboModels);
      this.panel1.Controls.Add(this._lblAttribute);
      this.panel1.Controls.Add(this._lblCategory);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(545, 184);
      this.panel1.TabIndex = 0;
      // 
      // _pnlAttributes
      // 
      this._pnlAttributes.Location = new System.Drawing.Point(14, 63);
      this._pnlAttributes.Name = "_pnlAttributes";
      this._pnlAttributes.Size = new System.Drawing.Size(515, 115);
      this._pnlAttributes.TabIndex = 5;
      // 
      // _cboModels
      // 
      this._cboModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboModels.FormattingEnabled = true;
      this._cboModels.Location = new System.Drawing.Point(82, 15);
      this._cboModels.Name = "_cboModels";
      this._cboModels.Size = new System.Drawing.Size(319, 21);
      this._cboModels.TabIndex = 3;
      // 
      // _lblAttribute
      // 
      this._lblAttribute.AutoSize = true;
      this._lblAttribute.Location = new System.Drawing.Point(11, 47);
      this._lblAttribute.Name = "_lblAttribute";
      this._lblAttribute.Size = new System.Drawing.Size(51, 13);
      this._lblAttribute.TabIndex = 2;
      this._lblAttribute.Text = "Attributes";
      // 
      // _lblCategory
      // 
      this._lblCategory.AutoSize = true;
      this._lblCategory.Location = new System.Drawing.Point(11, 18);
      this._lblCategory.Name = "_lblCategory";
      this._lblCategory.Size = new System.Drawing.Size(57, 13);
      this._lblCategory.TabIndex = 0;
      this._lblCategory.Text = "Categories";
      // 
      // splitter1
      // 
      this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
      this.splitter1.Location = new System.Drawing.Point(0, 184);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(545, 3);
      this.splitter1.TabIndex = 1;
      this.splitter1.TabStop = false;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.label5);
      this.panel2.Controls.Add(this._lblCreateFollowUp);
      this.panel2.Controls.Add(this._nudFollowUp);
      this.panel2.Controls.Add(this._cboFollowUpPeriod);
      this.panel2.Controls.Add(this._gbCreateFor);
      this.panel2.Controls.Add(this._cboTaskDatePeriod);
      this.panel2.Controls.Add(this.label4);
      this.panel2.Controls.Add(this._nudTaskDate);
      this.panel2.Controls.Add(this.label3);
      this.panel2.Controls.Add(this._btnSave);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 187);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(545, 300);
      this.panel2.TabIndex = 2;
      // 
      // _lblCreateFollowUp
      // 
      this._lblCreateFollowUp.AutoSize = true;
      this._lblCreateFollowUp.Location = new System.Drawing.Point(11, 244);
      this._lblCreateFollowUp.Name = "_lblCreateFollowUp";
      this._lblCreateFollowUp.Size = new System.Drawing.Size(88, 13);
      this._lblCreateFollowUp.TabIndex = 15;
      this._lblCreateFollowUp.Text = "Create Follow Up";
      // 
      // _nudFollowUp
      // 
      this._nudFollowUp.Location = new System.Drawing.Point(122, 244);
      this._nudFollowUp.Name = "_nudFollowUp";
      this._nudFollowUp.Size = new System.Drawing.Size(84, 20);
      this._nudFollowUp.TabIndex = 0;
      // 
      // _cboFollowUpPeriod
      // 
      this._cboFollowUpPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboFollowUpPeriod.FormattingEnabled = true;
      this._cboFollowUpPeriod.Items.AddRange(new object[] {
            "Minutes",
            "Hours",
            "Days",
            "Weeks",
            "Months"});
      this._cboFollowUpPeriod.Location = new System.Drawing.Point(222, 244);
      this._cboFollowUpPeriod.Name = "_cboFollowUpPeriod";
      this._cboFollowUpPeriod.Size = new System.Drawing.Size(126, 21);
      this._cboFollowUpPeriod.TabIndex = 1;
      // 
      // _gbCreateFor
      // 
      this._gbCreateFor.Controls.Add(this.label1);
      this._gbCreateFor.Controls.Add(this._pnlUserCombo);
      this._gbCreateFor.Controls.Add(this.label2);
      this._gbCreateFor.Controls.Add(this._panelUseRoles);
      this._gbCreateFor.Location = new System.Drawing.Point(3, 6);
      this._gbCreateFor.Name = "_gbCreateFor";
      this._gbCreateFor.Size = new System.Drawing.Size(526, 205);
      this._gbCreateFor.TabIndex = 14;
      this._gbCreateFor.TabStop = false;
      this._gbCreateFor.Text = "Create Task For";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 28);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(34, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Users";
      // 
      // _pnlUserCombo
      // 
      this._pnlUserCombo.Location = new System.Drawing.Point(48, 19);
      this._pnlUserCombo.Name = "_pnlUserCombo";
      this._pnlUserCombo.Size = new System.Drawing.Size(472, 23);
      this._pnlUserCombo.TabIndex = 7;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 54);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(59, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "User Roles";
      // 
      // _panelUseRoles
      // 
      this._panelUseRoles.Location = new System.Drawing.Point(11, 80);
      this._panelUseRoles.Name = "_panelUseRoles";
      this._panelUseRoles.Size = new System.Drawing.Size(509, 112);
      this._panelUseRoles.TabIndex = 9;
      // 
      // _cboTaskDatePeriod
      // 
      this._cboTaskDatePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboTaskDatePeriod.FormattingEnabled = true;
      this._cboTaskDatePeriod.Items.AddRange(new object[] {
            "Minutes",
            "Hours",
            "Days",
            "Weeks",
            "Months"});
      this._cboTaskDatePeriod.Location = new System.Drawing.Point(222, 217);
      this._cboTaskDatePeriod.Name = "_cboTaskDatePeriod";
      this._cboTaskDatePeriod.Size = new System.Drawing.Size(126, 21);
      this._cboTaskDatePeriod.TabIndex = 13;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(364, 220);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(64, 13);
      this.label4.TabIndex = 12;
      this.label4.Text = "before date.";
      // 
      // _nudTaskDate
      // 
      this._nudTaskDate.Location = new System.Drawing.Point(122, 218);
      this._nudTaskDate.Name = "_nudTaskDate";
      this._nudTaskDate.Size = new System.Drawing.Size(84, 20);
      this._nudTaskDate.TabIndex = 11;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(11, 220);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(68, 13);
      this.label3.TabIndex = 10;
      this.label3.Text = "Create Task:";
      // 
      // _btnSave
      // 
      this._btnSave.Location = new System.Drawing.Point(448, 271);
      this._btnSave.Name = "_btnSave";
      this._btnSave.Size = new System.Drawing.Size(75, 23);
      this._btnSave.TabIndex = 4;
      this._btnSave.Text = "Save";
      this._btnSave.UseVisualStyleBackColor = true;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(364, 247);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(64, 13);
      this.label5.TabIndex = 16;
      this.label5.Text = "before Task";
      // 
      // AutoDatesUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.panel1);
      this.Name = "AutoDatesUserControl";
      this.Size = new System.Drawing.Size(545, 487);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudFollowUp)).EndInit();
      this._gbCreateFor.ResumeLayout(false);
      this._gbCreateFor.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._nudTaskDate)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label _lblCategory;
    private System.Windows.Forms.Label _lblAttribute;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button _btnSave;
    private System.Windows.Forms.Panel _pnlUserCombo;
    private System.Windows.Forms.ComboBox _cboModels;
    private System.Windows.Forms.Panel _panelUseRoles;
    private System.Windows.Forms.ComboBox _cboFollowUpPeriod;
    private System.Windows.Forms.NumericUpDown _nudFollowUp;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox _cboTaskDatePeriod;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.NumericUpDown _nudTaskDate;
    private System.Windows.Forms.Panel _pnlAttributes;
    private System.Windows.Forms.GroupBox _gbCreateFor;
    private System.Windows.Forms.Label _lblCreateFollowUp;
    private System.Windows.Forms.Label label5;
  }
}
