namespace CMS.Ui.Forms.Security
{
  partial class UserGroupSelectionControl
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
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer support code

    private void InitializeComponent()
    {
      this.fillPanel = new System.Windows.Forms.Panel();
      this.groupBoxGroups = new System.Windows.Forms.GroupBox();
      this.groupBoxUsers = new System.Windows.Forms.GroupBox();
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.panel1 = new System.Windows.Forms.Panel();
      this.fillPanel.SuspendLayout();
      this.bottomPanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // fillPanel
      // 
      this.fillPanel.Controls.Add(this.panel1);
      this.fillPanel.Controls.Add(this.splitter1);
      this.fillPanel.Controls.Add(this.bottomPanel);
      this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fillPanel.Location = new System.Drawing.Point(0, 0);
      this.fillPanel.Name = "fillPanel";
      this.fillPanel.Size = new System.Drawing.Size(534, 396);
      this.fillPanel.TabIndex = 2;
      // 
      // groupBoxGroups
      // 
      this.groupBoxGroups.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBoxGroups.Location = new System.Drawing.Point(0, 0);
      this.groupBoxGroups.Name = "groupBoxGroups";
      this.groupBoxGroups.Size = new System.Drawing.Size(534, 223);
      this.groupBoxGroups.TabIndex = 1;
      this.groupBoxGroups.TabStop = false;
      this.groupBoxGroups.Text = "Groups";
      // 
      // groupBoxUsers
      // 
      this.groupBoxUsers.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBoxUsers.Location = new System.Drawing.Point(0, 0);
      this.groupBoxUsers.Name = "groupBoxUsers";
      this.groupBoxUsers.Size = new System.Drawing.Size(534, 170);
      this.groupBoxUsers.TabIndex = 0;
      this.groupBoxUsers.TabStop = false;
      this.groupBoxUsers.Text = "Users";
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add(this.groupBoxGroups);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 173);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(534, 223);
      this.bottomPanel.TabIndex = 2;
      // 
      // splitter1
      // 
      this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.splitter1.Location = new System.Drawing.Point(0, 170);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(534, 3);
      this.splitter1.TabIndex = 3;
      this.splitter1.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.groupBoxUsers);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(534, 170);
      this.panel1.TabIndex = 4;
      // 
      // UserGroupSelectionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.fillPanel);
      this.Name = "UserGroupSelectionControl";
      this.Size = new System.Drawing.Size(534, 396);
      this.fillPanel.ResumeLayout(false);
      this.bottomPanel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel fillPanel;
    private System.Windows.Forms.GroupBox groupBoxUsers;
    private System.Windows.Forms.GroupBox groupBoxGroups;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Splitter splitter1;
  }
}
