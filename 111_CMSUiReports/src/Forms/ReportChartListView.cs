/*
 * A control that lists a report's charts in Title, Format and Columns columns. Each row keeps its
 * chart in Tag, and its format and column list in the sub-item Tags. The Add button and a
 * double-click open ReportChartForm to create or edit a chart, and Delete removes the selected
 * rows. ChartChanged fires after Clear, Add, an accepted edit and any deletion, but not when
 * Charts is assigned. The host must set ModelColumns and ReportColumns before Add is clicked,
 * since OnChartAddClicked reads both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
//---------------------------------------------
//  Other references will be placed below, and
//  are used to support this documentation.
//---------------------------------------------
using CMS.Business.Reports;
using CMS.Ui.Forms;
using System.Data;

namespace CMS.Ui.Reports.Forms
{
  public class ReportChartListView : UserControl
  {
    public int Count
    {
      get
      {
        return innerListView.Items.Count;
      }
    }

    /// <summary>
    /// Rebuilds the charts from the rows in their current order and skips any row that is not a
    /// chart item.
    /// </summary>
    public List<IReportChart> Charts
    {
      get
      {
        List<IReportChart> charts         = new List<IReportChart>();
        for (Int32 index = 0; index < innerListView.Items.Count; index++)
        {
          ReportChartListViewItem item    = innerListView.Items[index] as ReportChartListViewItem;
          if (item == null)
            continue;

          charts.Add(item.Chart);
        }

        return charts;
      }
      set
      {
        // A null list leaves the current rows in place. Otherwise all rows are replaced, and no
        // ChartChanged is raised.
        if (value == null)
          return;

        innerListView.Items.Clear();
        for (Int32 index = 0; index < value.Count; index++)
          innerListView.Items.Add(new ReportChartListViewItem(value[index]));
      }
    }

    public ModelAttributesTreeView ModelColumns
    {
      get
      {
        return modelAttributeTreeView;
      }
      set
      {
        modelAttributeTreeView        = value;
      }
    }

    public ReportColumnIndexListView ReportColumns
    {
      get
      {
        return reportColumnListView;
      }
      set
      {
        reportColumnListView          = value;
      }
    }

    //---------------------------------------------
    //  Protected (Private) Member Variables
    //---------------------------------------------

    private ModelAttributesTreeView   modelAttributeTreeView        = null;
    private ReportColumnIndexListView reportColumnListView          = null;

    //---------------------------------------------
    //  Main Methods
    //---------------------------------------------

    /// <summary>
    ///   Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ReportChartListView()
    {
      // Required for designer support.
      InitializeComponent();
      // Add any constructor code after InitializeComponent call.
      CustomInitializeComponent();
    }

    private void CustomInitializeComponent()
    {
      innerListView.MultiSelect         = false;
      innerListView.GridLines           = true;
      innerListView.HideSelection       = false;
      innerListView.FullRowSelect       = true;

      innerListView.Columns.Clear();
      innerListView.SmallImageList      = null;
      innerListView.Columns.Add(titleHeader);
      innerListView.Columns.Add(formatHeader);
      innerListView.Columns.Add(columnsHeader);

      innerListView.InitialSortedColumn = 0;
      innerListView.Sorting             = System.Windows.Forms.SortOrder.Ascending;

      innerListView.KeyDown             += OnKeyDown;
      innerListView.DoubleClick         += OnDoubleClick;
    }

    #region **** About chart item

    /// <summary>
    /// A row whose sub-items hold the title (0), the format (1) and the columns (2).
    /// </summary>
    private class ReportChartListViewItem : ListViewItem
    {
      public IReportChart Chart
      {
        get
        {
          // Reuses the chart stored in Tag and refreshes its fields from the sub-items. A new
          // ReportChart is made only when Tag holds no chart.
          IReportChart chart            = Tag as IReportChart;
          if (chart == null)
            chart                       = new ReportChart();

          chart.Title                   = this.SubItems[0].Text;
          chart.Format                  = (ChartFormat)this.SubItems[1].Tag;
          chart.Columns                 = (List<IReportColumn>)this.SubItems[2].Tag;

          return chart;
        }
        set
        {
          this.Tag                      = value;
          this.SubItems[0].Text         = value.Title;
          this.SubItems[1].Text         = value.Format.ToString();
          this.SubItems[1].Tag          = value.Format;

          // Builds the columns text from each column's ToString. For example, columns showing "A"
          // and "B" give "A, B".
          StringBuilder columns         = new StringBuilder();
          foreach (IReportColumn column in value.Columns)
          {
            if (columns.Length != 0)
              columns.Append(", ");
            columns.Append(column.ToString());
          }

          this.SubItems[2].Text         = columns.ToString();
          this.SubItems[2].Tag          = value.Columns;
        }
      }

      public ReportChartListViewItem(IReportChart chart)
      {
        // The item already owns sub-item 0. These two calls add sub-items 1 and 2 so that the
        // Chart setter can write all three indexes.
        this.SubItems.Add(string.Empty);
        this.SubItems.Add(string.Empty);
        Chart                           = chart;
      }

      public override object Clone()
      {
        return new ReportChartListViewItem(Chart);
      }
    }

    #endregion

    #region **** Hanlding of Clear, Add to ListViews

    public void Clear()
    {
      innerListView.Items.Clear();
      if (this.ChartChanged != null)
        this.ChartChanged(this, EventArgs.Empty);
    }

    public void Add(IReportChart chart)
    {
      innerListView.Items.Add(new ReportChartListViewItem(chart));
      if (this.ChartChanged != null)
        this.ChartChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Opens an empty chart editor fed with the report's columns plus any model attributes not yet
    /// covered, and adds the result unless the user cancels.
    /// </summary>
    private void OnChartAddClicked(Object sender, EventArgs e)
    {
      ReportChartForm form              = new ReportChartForm();
      form.StartPosition                = FormStartPosition.CenterScreen;

      // we need to merge our set report columns list with our DataTable report columns list, as the user may not have
      // connected any models that reference the report attributes (it's a task to do so, we can't make this 
      // assumption)
      List<IReportColumn> columns       = new List<IReportColumn>();
      // Keyed by attribute name, and only for columns without a Formula. A formula column
      // therefore never hides a model attribute of the same name.
      Dictionary<string, IReportColumn> existing = new Dictionary<string,IReportColumn>();

      foreach (IReportColumn column in reportColumnListView.Columns)
      {
        if (string.IsNullOrEmpty(column.Formula))
          existing[column.Attribute]    = column;
        columns.Add(column);
      }

      foreach (CMS.Business.DataDriven.IDataDrivenAttributeModel attribute in modelAttributeTreeView.AttributeModels.Values)
      {
        if (!existing.ContainsKey(attribute.Name))
        {
          IReportColumn column          = new ReportColumn();
          column.Attribute              = column.Title      = attribute.Name;
          column.IsTotalled             = false;
          column.IsHidden               = true;
          // Each added column is hidden and untotalled, and is indexed after those before it. For
          // example, with 3 report columns, the first missing attribute gets Index 3.
          column.Index                  = columns.Count;
          columns.Add(column);
        }
      }

      // Columns are set before Chart, as the form requires.
      form.Columns                      = columns;

      // Map up any defaults
      form.Chart                        = new CMS.Business.Reports.ReportChart();

      if (form.ShowDialog() == DialogResult.Cancel)
        return;

      // Add raises ChartChanged.
      Add(form.Chart);
    }

    /// <summary>
    /// Edits the one selected chart in place. Unlike Add, only the report's own columns are offered
    /// here.
    /// </summary>
    private void OnDoubleClick(Object sender, EventArgs e)
    {
      if (innerListView.SelectedItems.Count != 1)
        return;

      ReportChartListViewItem sourceItem  = innerListView.SelectedItems[0] as ReportChartListViewItem;
      if (sourceItem == null)
        return;

      ReportChartForm form              = new ReportChartForm();
      form.StartPosition                = FormStartPosition.CenterScreen;

      form.Columns                      = reportColumnListView.Columns;
      // The form is handed the chart object from the row's Tag, and its getter writes the edits
      // back into that same object.
      form.Chart                        = sourceItem.Chart;

      if (form.ShowDialog() == DialogResult.Cancel)
        return;

      // Assigning the chart again refreshes the row's text and tags from the edited values.
      sourceItem.Chart = form.Chart;

      if (this.ChartChanged != null)
        this.ChartChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Delete removes every selected row.
    /// </summary>
    private void OnKeyDown(Object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
        return;

      // Remove these.
      List<ListViewItem> selectedItems      = new List<ListViewItem>();
      // The selection is copied first, because removing items changes SelectedItems while it is
      // being enumerated.
      foreach (ListViewItem item in innerListView.SelectedItems)
        selectedItems.Add(item);

      // Recorded before removal, so that ChartChanged fires only when something was actually
      // deleted.
      Boolean hasItemsToRemove              = selectedItems.Count != 0;

      // Remove the items
      foreach (ListViewItem item in selectedItems)
        item.Remove();

      if (hasItemsToRemove && this.ChartChanged != null)
        this.ChartChanged(this, EventArgs.Empty);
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

    #region Component Designer generated code
    /// <summary>
    ///   Required method for Designer support - do not modify
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
      this.innerListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
      this.titleHeader = new System.Windows.Forms.ColumnHeader();
      this.formatHeader = new System.Windows.Forms.ColumnHeader();
      this.columnsHeader = new System.Windows.Forms.ColumnHeader();
      this.addButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // innerListView
      // 
      this.innerListView.AllowDrop = true;
      this.innerListView.AllowRowReorder = true;
      this.innerListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.innerListView.CheckBoxes = false;
      this.innerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.titleHeader,
            this.formatHeader,
            this.columnsHeader});
      customItemSorter1.Column = 0;
      customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
      this.innerListView.CustomListItemComparer = customItemSorter1;
      this.innerListView.FullRowSelect = true;
      this.innerListView.GridLines = true;
      this.innerListView.HideSelection = false;
      this.innerListView.Location = new System.Drawing.Point(0, 0);
      this.innerListView.MenuCommandsDisplayed = false;
      this.innerListView.Name = "innerListView";
      this.innerListView.PaintSortedColumnBackground = false;
      this.innerListView.Preferences = null;
      this.innerListView.Size = new System.Drawing.Size(253, 385);
      this.innerListView.Sorting = System.Windows.Forms.SortOrder.Descending;
      this.innerListView.SortingEnabled = true;
      this.innerListView.SortOrder = System.Windows.Forms.SortOrder.None;
      this.innerListView.TabIndex = 0;
      this.innerListView.UseColumnMenuCommands = false;
      this.innerListView.UseCompatibleStateImageBehavior = false;
      this.innerListView.View = System.Windows.Forms.View.Details;
      // 
      // titleHeader
      // 
      this.titleHeader.Text = "Title";
      this.titleHeader.Width = 180;
      // 
      // formatHeader
      // 
      this.formatHeader.Text = "Format";
      this.formatHeader.Width = 50;
      // 
      // columnsHeader
      // 
      this.columnsHeader.Text = "Columns";
      this.columnsHeader.Width = 128;
      // 
      // addButton
      // 
      this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.addButton.Location = new System.Drawing.Point(259, 3);
      this.addButton.Name = "addButton";
      this.addButton.Size = new System.Drawing.Size(43, 23);
      this.addButton.TabIndex = 1;
      this.addButton.Text = "Add";
      this.addButton.UseVisualStyleBackColor = true;
      this.addButton.Click += new System.EventHandler(this.OnChartAddClicked);
      // 
      // ReportChartListView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.addButton);
      this.Controls.Add(this.innerListView);
      this.Name = "ReportColumnIndexListView";
      this.Size = new System.Drawing.Size(305, 388);
      this.ResumeLayout(false);

    }
    #endregion

    private CMS.Ui.Forms.DragAndDropRowReorderListView innerListView;
    private System.Windows.Forms.ColumnHeader titleHeader;
    private System.Windows.Forms.ColumnHeader formatHeader;
    private System.Windows.Forms.ColumnHeader columnsHeader;
    private System.Windows.Forms.Button addButton;

    /// <summary>
    /// Keeps the event's backing delegate field out of serialization.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler    ChartChanged = null;
  }
}
