using CMS.Ui.Reports.Forms;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Reports;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  public partial class ReportTemplateSelectForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The user selected reports.
    /// </summary>
    public List<IReportInfo> Reports
    {
      get
      {
        System.Collections.Generic.List<IReportInfo> value = new System.Collections.Generic.List<IReportInfo>();
        foreach (System.Windows.Forms.ListViewItem item in listView.Items)
          value.Add(item.Tag as IReportInfo);
        return value;
      }
      set
      {
        listView.Items.Clear();
        if (!multiSelect && value.Count > 1) {
          listView.Items.Add(new System.Windows.Forms.ListViewItem(((IReportInfo) value[0]).Name)).Tag = value[0];
       } else {
          foreach (IReportInfo item in value)
            listView.Items.Add(new System.Windows.Forms.ListViewItem(item.Name)).Tag = item;
        }
      }
    }

    private IUserInfo userInfo = null;
    private bool multiSelect = false;

    public bool MultiSelect
    {
      get { return multiSelect; }
      set { multiSelect = value; }
    }
    
    public IUserInfo User
    {             
      set
      {
        userInfo = value;
      }
    }

    #region code extras

    /// <summary>    
    /// Deletes selected item on a delete key event
    /// </summary>
    private void OnListViewKeyDown(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
        if (listView.SelectedItems.Count > 0)
          listView.SelectedItems[0].Remove();
    }

    #endregion 

    /// <summary>
    /// Handets when a report is double clicked in the treview.
    /// </summary>    
    private void OnReportDoubleClicked(object sender, EventArgs e)
    {
      if (!(treeView.SelectedNode is ReportsTreeView.ReportTreeNode))
        return;


      if (!multiSelect) {
        listView.Items.Clear();
      }
      System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem((treeView.SelectedNode as ReportsTreeView.ReportTreeNode).Report.Name);
      item.Tag = (treeView.SelectedNode as ReportsTreeView.ReportTreeNode).Report;
      listView.Items.Add(item);
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void acceptButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }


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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportTemplateSelectForm));
      southPanel = new System.Windows.Forms.Panel();
      acceptButton = new System.Windows.Forms.Button();
      cancelButton = new System.Windows.Forms.Button();
      fillPanel = new System.Windows.Forms.Panel();
      rightPanel = new System.Windows.Forms.Panel();
      splitter = new System.Windows.Forms.Splitter();
      leftFillPanel = new System.Windows.Forms.Panel();
      treeView = new CMS.Ui.Reports.Forms.ReportsTreeView(false, false);
      listView = new System.Windows.Forms.ListView();
      templateHeader = new System.Windows.Forms.ColumnHeader();
      southPanel.SuspendLayout();
      fillPanel.SuspendLayout();
      rightPanel.SuspendLayout();
      leftFillPanel.SuspendLayout();
      SuspendLayout();
      // 
      // southPanel
      // 
      southPanel.Controls.Add(acceptButton);
      southPanel.Controls.Add(cancelButton);
      southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      southPanel.Location = new System.Drawing.Point(0, 321);
      southPanel.Name = "southPanel";
      southPanel.Size = new System.Drawing.Size(615, 43);
      southPanel.TabIndex = 0;
      // 
      // acceptButton
      // 
      acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      acceptButton.Enabled = true;
      acceptButton.Location = new System.Drawing.Point(450, 8);
      acceptButton.Name = "acceptButton";
      acceptButton.Size = new System.Drawing.Size(75, 23);
      acceptButton.TabIndex = 0;
      acceptButton.Text = "OK";
      acceptButton.UseVisualStyleBackColor = true;
      acceptButton.Click += new System.EventHandler(acceptButton_Click);
      // 
      // cancelButton
      // 
      cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      cancelButton.Location = new System.Drawing.Point(531, 8);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 1;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      cancelButton.Click += new System.EventHandler(cancelButton_Click);
      // 
      // fillPanel
      // 
      fillPanel.Controls.Add(leftFillPanel);
      fillPanel.Controls.Add(splitter);
      fillPanel.Controls.Add(rightPanel);
      fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      fillPanel.Location = new System.Drawing.Point(0, 0);
      fillPanel.Name = "fillPanel";
      fillPanel.Size = new System.Drawing.Size(615, 321);
      fillPanel.TabIndex = 1;
      // 
      // rightPanel
      // 
      rightPanel.Controls.Add(listView);
      rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
      rightPanel.Location = new System.Drawing.Point(369, 0);
      rightPanel.Name = "rightPanel";
      rightPanel.Size = new System.Drawing.Size(246, 321);
      rightPanel.TabIndex = 0;
      // 
      // splitter
      // 
      splitter.Dock = System.Windows.Forms.DockStyle.Right;
      splitter.Location = new System.Drawing.Point(366, 0);
      splitter.Name = "splitter";
      splitter.Size = new System.Drawing.Size(3, 321);
      splitter.TabIndex = 1;
      splitter.TabStop = false;
      // 
      // leftFillPanel
      // 
      leftFillPanel.Controls.Add(treeView);
      leftFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      leftFillPanel.Location = new System.Drawing.Point(0, 0);
      leftFillPanel.Name = "leftFillPanel";
      leftFillPanel.Size = new System.Drawing.Size(366, 321);
      leftFillPanel.TabIndex = 2;
      // 
      // treeView
      // 
      treeView.Dock = System.Windows.Forms.DockStyle.Fill;
      treeView.Location = new System.Drawing.Point(0, 0);
      treeView.Name = "treeView";
      treeView.Size = new System.Drawing.Size(366, 321);
      treeView.TabIndex = 0;
      treeView.DoubleClick += new System.EventHandler(this.OnReportDoubleClicked);
      // 
      // listView
      // 
      listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            templateHeader});
      listView.Dock = System.Windows.Forms.DockStyle.Fill;
      listView.FullRowSelect = true;
      listView.GridLines = true;
      listView.HideSelection = false;
      listView.Location = new System.Drawing.Point(0, 0);
      listView.Name = "listView";
      listView.Size = new System.Drawing.Size(246, 321);
      listView.TabIndex = 0;
      listView.UseCompatibleStateImageBehavior = false;
      listView.View = System.Windows.Forms.View.Details;
      listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListViewKeyDown);
      // 
      // templateHeader
      // 
      templateHeader.Text = "Templates";
      templateHeader.Width = 241;
      // 
      // ReportTemplateSelectForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(615, 364);
      Controls.Add(fillPanel);
      Controls.Add(southPanel);
      Name = "ReportTemplateSelectForm";
      Text = "{0} - Select Report Template";
      southPanel.ResumeLayout(false);
      fillPanel.ResumeLayout(false);
      rightPanel.ResumeLayout(false);
      leftFillPanel.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Panel southPanel;
    private System.Windows.Forms.Panel fillPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Panel leftFillPanel;
    private CMS.Ui.Reports.Forms.ReportsTreeView treeView;
    private System.Windows.Forms.Splitter splitter;
    private System.Windows.Forms.Panel rightPanel;
    private System.Windows.Forms.ListView listView;
    private System.Windows.Forms.ColumnHeader templateHeader;
  }
}
