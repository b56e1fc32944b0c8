/*
 * A modal dialog for editing one chart: its title, its format, and an ordered list of columns
 * chosen from the report's available columns. The caller sets Columns before Chart, because the
 * Chart setter removes the chart's own columns from the available list. Columns move between the
 * two list views: a double-click adds one to the chart, and the Delete key sends it back. Save
 * checks the input before closing with OK, and reading Chart afterwards writes the edited values
 * into the same chart object that was passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.Reports;
//---------------------------------------------
//  Other references will be placed below, and
//  are used to support this documentation.
//---------------------------------------------
using CMS.Business.Domain;
using System.Text;
using CMS.Business;

namespace CMS.Ui.Reports.Forms
{
  public class ReportChartForm : CMSForm
  {
    #region Properties

    /// <summary>
    /// Fills the right-hand list of available columns. This must be set before Chart, or the
    /// chart's columns cannot be taken out of it.
    /// </summary>
    public List<IReportColumn> Columns
    {
      set
      {
        reportColumnListView.Columns        = value;
      }
    }

    public IReportChart Chart
    {
      set
      {
        // The given instance is kept, and the getter later changes and returns this same object
        // rather than a copy.
        chart                               = value;
        titleTextBox.Text                   = chart.Title;

        chartColumnsListView.Items.Clear();
        foreach (IReportColumn column in chart.Columns)
        {
          chartColumnsListView.Items.Add(new ChartColumnListViewItem(column));
          // Taking each chart column out of the available list keeps a column from showing in both
          // lists at once.
          reportColumnListView.Remove(column);
        }

        // Set the chart format
        for (Int32 itemIndex = 0; itemIndex < formatComboBox.Items.Count; itemIndex++)
          if ((ChartFormat)formatComboBox.Items[itemIndex] == chart.Format)
          {
            // The combo holds the ChartFormat values added in CustomInitializeComponent, so the
            // cast holds. If nothing matches, the selection made there stays.
            formatComboBox.SelectedIndex    = itemIndex;
            break;
          }
      }
      get
      {
        // The title is trimmed here, while OnSaveClicked only checks the untrimmed text for being
        // empty.
        chart.Title                         = titleTextBox.Text.Trim();
        chart.Format                        = (ChartFormat)formatComboBox.SelectedItem;

        // Columns are read in display order, so a drag reorder in chartColumnsListView becomes the
        // chart's column order.
        List<IReportColumn> columns         = new List<IReportColumn>();
        foreach (ChartColumnListViewItem item in chartColumnsListView.Items)
          columns.Add(item.Column);
        chart.Columns                       = columns;

        return chart;
      }
    }

    //---------------------------------------------
    //  Protected (Private) Member Variables
    //---------------------------------------------

    private IReportChart      chart         = new ReportChart();

    #endregion

    /// <summary>
    ///   Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ReportChartForm()
    {
      // Required for designer support.
      InitializeComponent();
      // Add any constructor code after InitializeComponent call.
      CustomInitializeComponent();
    }

    /// <summary>
    /// Fills the "{0}" in the designer title with the domain name and loads every ChartFormat value
    /// into the combo. MultiSelect is off, so the Delete handler only ever deals with a single
    /// item.
    /// </summary>
    private void CustomInitializeComponent()
    {
      //---------------------------------------------
      //	  Do the required Loading, Sorting, etc.
      //---------------------------------------------

      this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

      // disable image list for display
      chartColumnsListView.SmallImageList           = null;
      // listen for key down (we need to handle delete, only)
      chartColumnsListView.KeyDown                  += OnChartColumnKeyDown;
      // this may get out of sync (at the moment, limited to one)
      chartColumnsListView.MultiSelect              = false;

      // initialise the available report columns
      reportColumnListView.ReadOnly                 = true;
      reportColumnListView.CheckBoxes               = false;
      reportColumnListView.ColumnDoubleClicked      += OnColumnDoubleClicked;

      foreach (ChartFormat format in Enum.GetValues(typeof(ChartFormat)))
        formatComboBox.Items.Add(format);

      formatComboBox.SelectedIndex = 0;
    }

    #region **** Hanlding of reorderong, Add/Remove from ListViews

    /// <summary>
    /// A list row that carries its column, with its text following the column's Title. Clone builds
    /// a new row with the same column, so copies of the row keep the column.
    /// </summary>
    public class ChartColumnListViewItem : ListViewItem
    {
      private IReportColumn column              = null;
      public IReportColumn Column
      {
        get
        {
          return column;
        }
        set
        {
          column                                = value;
          this.Text                             = column.Title;
        }
      }

      public ChartColumnListViewItem(IReportColumn column)
      {
        Column                                  = column;
      }

      public override object Clone()
      {
        return new ChartColumnListViewItem(column);
      }
    }

    /// <summary>
    /// Delete moves the one selected chart column back into the available list, then removes its
    /// row. Any other key, or a selection that is not exactly one row, does nothing.
    /// </summary>
    private void OnChartColumnKeyDown(Object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
        return;

      if (chartColumnsListView.SelectedItems.Count != 1)
        return;

      // Send back to the original lev view that we managed.
      reportColumnListView.Add((chartColumnsListView.SelectedItems[0] as ChartColumnListViewItem).Column);

      chartColumnsListView.SelectedItems[0].Remove();
    }

    /// <summary>
    /// Adds a double-clicked available column to the chart and takes it out of the available list.
    /// A column already present, matched on both Id and Title, is ignored.
    /// </summary>
    private void OnColumnDoubleClicked(IReportColumn column)
    {
      // We need to be sure that it isn't already selected!
      foreach (ChartColumnListViewItem item in chartColumnsListView.Items)
      {
        if (item.Column.Id == column.Id && item.Column.Title == column.Title)
          return;
      }

      chartColumnsListView.Items.Add(new ChartColumnListViewItem(column));

      reportColumnListView.Remove(column);
    }

    /// <summary>
    /// Collects every problem before reporting. For example, an empty title with no columns gives a
    /// message counting 2 issues, and the dialog stays open. Only valid input sets OK and closes.
    /// </summary>
    private void OnSaveClicked(Object sender, EventArgs e)
    {
      List<String> errors   = new List<String>();

      if (string.IsNullOrEmpty(titleTextBox.Text))
        errors.Add("Please provide a title for this chart");
      if (chartColumnsListView.Items.Count == 0)
        errors.Add("Please select at least one column for this chart");

      if (errors.Count > 0)
      {
        StringBuilder builder   = new StringBuilder();
        builder.AppendFormat("Please fix the following ('{0}') issue(s) before attempting to save this chart.", errors.Count);
        builder.AppendLine();
        builder.AppendLine();
        foreach (String error in errors)
          builder.AppendLine(error);

        MessageBox.Show(
          builder.ToString(), 
          DomainManager.Instance.Domain, 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Information);
      }
      else
      {
        DialogResult            = DialogResult.OK;
        Close();
      }
    }

    private void OnCancelClicked(Object sender, EventArgs e)
    {
      // OK is only set by Save, and callers check only for Cancel.
      DialogResult              = DialogResult.Cancel;
      Close();
    }

    #endregion

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    ///   Required method for Designer support - do not modify
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportChartForm));
      this.southPanel = new System.Windows.Forms.Panel();
      this.acceptButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.northPanel = new System.Windows.Forms.Panel();
      this.formatComboBox = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.titleTextBox = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.fillPanel = new System.Windows.Forms.Panel();
      this.chartColumnsListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
      this.reportColumnListView = new CMS.Ui.Reports.Forms.ReportColumnIndexListView();
      this.columnsLabel = new System.Windows.Forms.Label();
      this.southPanel.SuspendLayout();
      this.northPanel.SuspendLayout();
      this.fillPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // southPanel
      // 
      this.southPanel.Controls.Add(this.acceptButton);
      this.southPanel.Controls.Add(this.cancelButton);
      this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.southPanel.Location = new System.Drawing.Point(0, 253);
      this.southPanel.Name = "southPanel";
      this.southPanel.Size = new System.Drawing.Size(656, 46);
      this.southPanel.TabIndex = 1;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.Location = new System.Drawing.Point(488, 6);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size(75, 23);
      this.acceptButton.TabIndex = 0;
      this.acceptButton.Text = "Save";
      this.acceptButton.UseVisualStyleBackColor = true;
      this.acceptButton.Click += new System.EventHandler(this.OnSaveClicked);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.Location = new System.Drawing.Point(569, 6);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 1;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
      // 
      // northPanel
      // 
      this.northPanel.Controls.Add(this.formatComboBox);
      this.northPanel.Controls.Add(this.label2);
      this.northPanel.Controls.Add(this.titleTextBox);
      this.northPanel.Controls.Add(this.label1);
      this.northPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.northPanel.Location = new System.Drawing.Point(0, 0);
      this.northPanel.Name = "northPanel";
      this.northPanel.Size = new System.Drawing.Size(656, 65);
      this.northPanel.TabIndex = 0;
      // 
      // formatComboBox
      // 
      this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.formatComboBox.Location = new System.Drawing.Point(68, 38);
      this.formatComboBox.Name = "formatComboBox";
      this.formatComboBox.Size = new System.Drawing.Size(316, 21);
      this.formatComboBox.Sorted = true;
      this.formatComboBox.TabIndex = 7;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(12, 39);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(50, 20);
      this.label2.TabIndex = 8;
      this.label2.Text = "Format";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // titleTextBox
      // 
      this.titleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.titleTextBox.Location = new System.Drawing.Point(68, 12);
      this.titleTextBox.Name = "titleTextBox";
      this.titleTextBox.Size = new System.Drawing.Size(576, 20);
      this.titleTextBox.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(12, 11);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(50, 20);
      this.label1.TabIndex = 0;
      this.label1.Text = "Title";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // fillPanel
      // 
      this.fillPanel.Controls.Add(this.chartColumnsListView);
      this.fillPanel.Controls.Add(this.reportColumnListView);
      this.fillPanel.Controls.Add(this.columnsLabel);
      this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fillPanel.Location = new System.Drawing.Point(0, 65);
      this.fillPanel.Name = "fillPanel";
      this.fillPanel.Size = new System.Drawing.Size(656, 188);
      this.fillPanel.TabIndex = 2;
      // 
      // chartColumnsListView
      // 
      this.chartColumnsListView.AllowDrop = true;
      this.chartColumnsListView.AllowRowReorder = true;
      this.chartColumnsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      customItemSorter1.Column = 0;
      customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
      this.chartColumnsListView.CustomListItemComparer = customItemSorter1;
      this.chartColumnsListView.FullRowSelect = true;
      this.chartColumnsListView.GridLines = true;
      this.chartColumnsListView.HideSelection = false;
      this.chartColumnsListView.Location = new System.Drawing.Point(68, 6);
      this.chartColumnsListView.MenuCommandsDisplayed = false;
      this.chartColumnsListView.Name = "chartColumnsListView";
      this.chartColumnsListView.PaintSortedColumnBackground = false;
      this.chartColumnsListView.Preferences = null;
      this.chartColumnsListView.Size = new System.Drawing.Size(137, 176);
      this.chartColumnsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
      this.chartColumnsListView.SortingEnabled = true;
      this.chartColumnsListView.SortOrder = System.Windows.Forms.SortOrder.None;
      this.chartColumnsListView.TabIndex = 11;
      this.chartColumnsListView.UseColumnMenuCommands = false;
      this.chartColumnsListView.UseCompatibleStateImageBehavior = false;
      this.chartColumnsListView.View = System.Windows.Forms.View.Details;
      // 
      // reportColumnListView
      // 
      this.reportColumnListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.reportColumnListView.CheckBoxes = false;
      this.reportColumnListView.Location = new System.Drawing.Point(211, 6);
      this.reportColumnListView.Name = "reportColumnListView";
      this.reportColumnListView.ReadOnly = false;
      this.reportColumnListView.Size = new System.Drawing.Size(486, 176);
      this.reportColumnListView.TabIndex = 10;
      // 
      // columnsLabel
      // 
      this.columnsLabel.Location = new System.Drawing.Point(12, 3);
      this.columnsLabel.Name = "columnsLabel";
      this.columnsLabel.Size = new System.Drawing.Size(50, 20);
      this.columnsLabel.TabIndex = 9;
      this.columnsLabel.Text = "Columns";
      this.columnsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ReportChartForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(656, 299);
      this.Controls.Add(this.fillPanel);
      this.Controls.Add(this.northPanel);
      this.Controls.Add(this.southPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ReportChartForm";
      this.Text = "{0} - Report Chart";
      this.southPanel.ResumeLayout(false);
      this.northPanel.ResumeLayout(false);
      this.northPanel.PerformLayout();
      this.fillPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Panel southPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Panel northPanel;
    private System.Windows.Forms.TextBox titleTextBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox formatComboBox;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel fillPanel;
    private System.Windows.Forms.Label columnsLabel;
    private ReportColumnIndexListView reportColumnListView;
    private CMS.Ui.Forms.DragAndDropRowReorderListView chartColumnsListView;
  }
}
