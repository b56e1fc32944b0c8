namespace CMS.Ui.Diary.Beta.Features {
	partial class OldCallLogFeatureOptionPanel {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			SavePreferences(P_CALLLOG_OPTION_PANEL);
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.allByCaseRadioButton = new System.Windows.Forms.RadioButton();
			this.allByClientRadioButton = new System.Windows.Forms.RadioButton();
			this.allByMonthRadioButton = new System.Windows.Forms.RadioButton();
			this.allByWeekRadioButton = new System.Windows.Forms.RadioButton();
			this.allByDayRadioButton = new System.Windows.Forms.RadioButton();
			this.takenRadioButton = new System.Windows.Forms.RadioButton();
			this.notTakenRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 1000;
			// 
			// allByCaseRadioButton
			// 
			this.allByCaseRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allByCaseRadioButton.Location = new System.Drawing.Point(12, 160);
			this.allByCaseRadioButton.Name = "allByCaseRadioButton";
			this.allByCaseRadioButton.Size = new System.Drawing.Size(105, 17);
			this.allByCaseRadioButton.TabIndex = 13;
			this.allByCaseRadioButton.TabStop = true;
			this.allByCaseRadioButton.Text = $"By {CMS.Business.Domain.DomainManager.Instance.CaseSingular}";
			this.allByCaseRadioButton.UseVisualStyleBackColor = true;
			// 
			// allByClientRadioButton
			// 
			this.allByClientRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allByClientRadioButton.Location = new System.Drawing.Point(12, 139);
			this.allByClientRadioButton.Name = "allByClientRadioButton";
			this.allByClientRadioButton.Size = new System.Drawing.Size(105, 15);
			this.allByClientRadioButton.TabIndex = 12;
			this.allByClientRadioButton.TabStop = true;
			this.allByClientRadioButton.Text = $"By {(Business.DataDriven.DDMdlCache.Instance.GetModel("Client") != null ? Business.DataDriven.DDMdlCache.Instance.GetModel("Client").ModelName : "Client")}";
			this.allByClientRadioButton.UseVisualStyleBackColor = true;
			// 
			// allByMonthRadioButton
			// 
			this.allByMonthRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allByMonthRadioButton.Location = new System.Drawing.Point(12, 107);
			this.allByMonthRadioButton.Name = "allByMonthRadioButton";
			this.allByMonthRadioButton.Size = new System.Drawing.Size(90, 17);
			this.allByMonthRadioButton.TabIndex = 11;
			this.allByMonthRadioButton.TabStop = true;
			this.allByMonthRadioButton.Text = "By Month";
			this.allByMonthRadioButton.UseVisualStyleBackColor = true;
			// 
			// allByWeekRadioButton
			// 
			this.allByWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allByWeekRadioButton.Location = new System.Drawing.Point(12, 86);
			this.allByWeekRadioButton.Name = "allByWeekRadioButton";
			this.allByWeekRadioButton.Size = new System.Drawing.Size(90, 17);
			this.allByWeekRadioButton.TabIndex = 10;
			this.allByWeekRadioButton.TabStop = true;
			this.allByWeekRadioButton.Text = "By Week";
			this.allByWeekRadioButton.UseVisualStyleBackColor = true;
			// 
			// allByDayRadioButton
			// 
			this.allByDayRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allByDayRadioButton.Location = new System.Drawing.Point(12, 65);
			this.allByDayRadioButton.Name = "allByDayRadioButton";
			this.allByDayRadioButton.Size = new System.Drawing.Size(90, 17);
			this.allByDayRadioButton.TabIndex = 9;
			this.allByDayRadioButton.TabStop = true;
			this.allByDayRadioButton.Text = "By Day";
			this.allByDayRadioButton.UseVisualStyleBackColor = true;
			// 
			// takenRadioButton
			// 
			this.takenRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.takenRadioButton.Location = new System.Drawing.Point(12, 33);
			this.takenRadioButton.Name = "takenRadioButton";
			this.takenRadioButton.Size = new System.Drawing.Size(90, 17);
			this.takenRadioButton.TabIndex = 8;
			this.takenRadioButton.TabStop = true;
			this.takenRadioButton.Text = "All Others";
			this.takenRadioButton.UseVisualStyleBackColor = true;
			// 
			// notTakenRadioButton
			// 
			this.notTakenRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.notTakenRadioButton.Location = new System.Drawing.Point(12, 12);
			this.notTakenRadioButton.Name = "notTakenRadioButton";
			this.notTakenRadioButton.Size = new System.Drawing.Size(90, 17);
			this.notTakenRadioButton.TabIndex = 7;
			this.notTakenRadioButton.TabStop = true;
			this.notTakenRadioButton.Text = "Not Taken";
			this.notTakenRadioButton.UseVisualStyleBackColor = true;
			// 
			// OldCallLogFeatureOptionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.allByCaseRadioButton);
			this.Controls.Add(this.allByClientRadioButton);
			this.Controls.Add(this.allByMonthRadioButton);
			this.Controls.Add(this.allByWeekRadioButton);
			this.Controls.Add(this.allByDayRadioButton);
			this.Controls.Add(this.takenRadioButton);
			this.Controls.Add(this.notTakenRadioButton);
			this.Name = "OldCallLogFeatureOptionPanel";
			this.Size = new System.Drawing.Size(142, 207);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.RadioButton allByCaseRadioButton;
		private System.Windows.Forms.RadioButton allByClientRadioButton;
		private System.Windows.Forms.RadioButton allByMonthRadioButton;
		private System.Windows.Forms.RadioButton allByWeekRadioButton;
		private System.Windows.Forms.RadioButton allByDayRadioButton;
		private System.Windows.Forms.RadioButton takenRadioButton;
		private System.Windows.Forms.RadioButton notTakenRadioButton;
	}
}
