/*
 * Builds a tab page that holds a filter combo box above a FilteredViewer. The combo box is filled
 * from each model's filter list and its configured elements; values the tree reports while
 * matching are added later through OnNewFilter. Pressing Enter applies the typed text as the
 * filter and reloads the tree. The properties list preferences are loaded at construction and
 * saved on dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraTab;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Client
{
  public class FilteredNavigator : XtraTabPage
  {
    /// <summary>
    /// Preference key shared by the load in the constructor and the save in Dispose.
    /// </summary>
    private const string P_ALLCLIENTS_PROPERTIES_LIST = "filteredPropertiesList";

    protected FilteredViewer caseTreeViewer = null;
    protected DevExpress.XtraEditors.ComboBoxEdit filterComboBox = null;
    protected Panel panel = null;

    /// <summary>
    /// Pairs each data model with the attribute whose values serve as filter items.
    /// </summary>
    private Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> models = null;

    public FilteredNavigator(Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> models, string tabTitle)
    {
      // Controls are built first, so caseTreeViewer and filterComboBox exist before they are used
      // below.
      InitializeComponents();
      this.Text = tabTitle;
      this.models = models;
      // Assigned again here because the assignment inside InitializeComponents ran while the field
      // was still null.
      caseTreeViewer.Models = models;
      caseTreeViewer.PropertiesListView.LoadPreferences(P_ALLCLIENTS_PROPERTIES_LIST);

      try
      {
        // The wait cursor covers the service calls. The finally block restores it even when an
        // exception is logged, and the exception does not leave the constructor.
        Cursor.Current = Cursors.WaitCursor;
        List<string> filterItems = new List<string>();
        foreach (IDataDrivenModel model in this.models.Keys)
        {
          List<string> modelFilterItems = EntityUtil.Instance.Session.GetFilterList(model.ModelName, this.models[model].Name);
          // Configured elements are a semicolon list appended to the service values; for example,
          // "Open;Closed;" gives Open, Closed and an empty item that the loop below skips.
          if ((this.models[model].UiControl != null) && this.models[model].UiControl.Attributes.ContainsKey("elements"))
          {
            modelFilterItems.AddRange(Convert.ToString(this.models[model].UiControl.Attributes["elements"]).Split(';'));
          }
          foreach (string modelFilterItem in modelFilterItems)
          {
            if (string.IsNullOrEmpty(modelFilterItem))
            {
              continue; //avoids duplicates of empty string
            }
            // Duplicates are removed case-sensitively, because List.Contains uses ordinal string
            // equality, so "Open" and "open" both stay.
            if (!filterItems.Contains(modelFilterItem))
            {
              filterItems.Add(modelFilterItem);
            }
          }
        }

        //This should ensure there's always a plain all element in there
        if (!filterItems.Contains(string.Empty))
        {
          // Empty items were skipped above, so this adds exactly one blank entry, which stands for
          // the unfiltered view.
          filterComboBox.Properties.Items.Add(string.Empty);
        }
        foreach (string filterItem in filterItems)
        {
          filterComboBox.Properties.Items.Add(filterItem);
        }
        filterComboBox.Properties.Sorted = true;
        filterComboBox.KeyDown += new KeyEventHandler(OnFilterKeyDown);
        // The viewer's filter starts as null, which String.Compare ranks below the empty string.
        // This first call is therefore not skipped and it loads the tree.
        ApplyFilter(string.Empty);
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    protected void InitializeComponents()
    {
      Text = "Filtered View";
      this.panel = new System.Windows.Forms.Panel();
      this.filterComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
      this.caseTreeViewer = new FilteredViewer();
      this.caseTreeViewer.Models = models;

      this.panel.SuspendLayout();
      this.SuspendLayout();

      // 
      // panel
      // 
      this.panel.Controls.Add(this.caseTreeViewer);
      this.panel.Controls.Add(this.filterComboBox);
      this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel.Location = new System.Drawing.Point(0, 0);
      this.panel.Name = "panel";
      this.panel.Padding = new Padding(3);
      this.panel.Size = new Size(358, 294);
      this.panel.TabIndex = 0;

      this.filterComboBox.Dock = DockStyle.Top;
      this.filterComboBox.TabIndex = 0;
      this.filterComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this.filterComboBox.Name = "filterComboBox";
      this.filterComboBox.Size = new Size(180, 21);
      this.filterComboBox.EditValue = string.Empty;
      this.filterComboBox.Properties.PopupSizeable = false;
      this.filterComboBox.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
      this.filterComboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
      this.filterComboBox.Properties.LookAndFeel.SkinName = Forms.LookAndFeel.SkinName;
      this.filterComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.filterComboBox.Properties.LookAndFeel.UseWindowsXPTheme = Forms.LookAndFeel.UseWindowsXPTheme;

      this.caseTreeViewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.caseTreeViewer.Location = new System.Drawing.Point(3, 24);
      this.caseTreeViewer.Name = "caseTreeViewer";
      this.caseTreeViewer.Size = new System.Drawing.Size(352, 267);
      this.caseTreeViewer.TabIndex = 1;
      // Values found while the tree matches clients flow back through this handler into the combo
      // box.
      this.caseTreeViewer.NewFilter += new FilteredTreeView.FilterEventHandler(OnNewFilter);

      this.ClientSize = new System.Drawing.Size(358, 294);
      this.Controls.Add(this.panel);
      this.Name = "FilteredNavigator";
      this.panel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
      // Saves the properties list preferences under the same key that was loaded at construction.
      if (this.caseTreeViewer != null)
      {
        this.caseTreeViewer.PropertiesListView.SavePreferences(P_ALLCLIENTS_PROPERTIES_LIST);
      }
      base.Dispose(disposing);
    }

    #region Filter event handlers

    /// <summary>Sets a new filter on the case tree viewer.
    /// Refreshes the decription column and reloads the case tree.
    /// </summary>
    /// <param name="filter">The new filter.</param>
    private void ApplyFilter(string filter)
    {
      // The comparison ignores case, so switching from "Open" to "open" does not reload.
      if (string.Compare(filter, caseTreeViewer.Filter, true) == 0)
      {
        return;
      }
      // The filter must be set before Reload, which builds the root node from the viewer's current
      // filter.
      caseTreeViewer.Filter = filter;
      caseTreeViewer.InvalidateProperties();
      caseTreeViewer.Reload();
    }

    /// <summary>Event handler - called when user presses enter in the filter combo box.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The key events arguments.</param>
    private void OnFilterKeyDown(object sender, KeyEventArgs e)
    {
      // Only Enter applies the text; other keys just edit the box.
      if (e.KeyCode == Keys.Return)
      {
        ApplyFilter(this.filterComboBox.Text);
        // After the reload the root node is expanded, if there is one.
        if (this.caseTreeViewer.TreeView.Nodes.Count > 0)
        {
          this.caseTreeViewer.TreeView.Nodes[0].Expand();
        }
      }
    }

    /// <summary>Event handler - called when a filter value is found while filtering the cases window.
    /// If the value does not already exist as an item in the combo box - it is added.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="filter">The new filter.</param>
    private void OnNewFilter(object sender, string filter)
    {
      // Values already listed are not added again.
      if (!filterComboBox.Properties.Items.Contains(filter))
      {
        filterComboBox.Properties.Items.Add(filter);
      }
    }
    #endregion
  }
}
