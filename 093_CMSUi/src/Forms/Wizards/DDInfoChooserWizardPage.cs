/*
 * A wizard page listing the controller's data-driven descriptors in a checkable ListView with a
 * status column. At construction each descriptor is wrapped and tested with the controller's
 * IsCompatibleDDInfo. Compatible items go straight into the list, while incompatible ones are also
 * kept in _incompatibleItemsList so the "Show all" box can add or remove them. Incompatible items
 * can never be checked, because ItemCheck forces them back to Unchecked and Select All skips them.
 * SelectedDDInfoDescriptors reads the checked items at the moment it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using Localisation = CMS.Business.Localisation.Local;

namespace CMS.Ui.Forms.Wizards
{
  internal class DDInfoChooserWizardPage : CMSWizardPage
  {

    private DDInfoChooserWizardPageController _ddInfoChooserWizardPageController;
    #region Class Sub Items

    #region DDInfoListViewItemWrapper

    /// <summary>
    /// A list row that keeps its descriptor and adds a second sub-item holding the compatibility
    /// message.
    /// </summary>
    private class DDInfoListViewItemWrapper : ListViewItem
    {
      private string _displayName;
      private bool _enabled;
      private IDDInfoDescriptor _ddInfoDes;

      private ListViewSubItem _messageSubItem = new ListViewSubItem();

      public DDInfoListViewItemWrapper(IDDInfoDescriptor ddInfoDes)
      {
        _ddInfoDes = ddInfoDes;
        _displayName = ddInfoDes.Name;
        Text = DisplayName;
        SubItems.Add(_messageSubItem);
        // Turned off so the message sub-item's own green or red ForeColor is drawn, instead of the
        // row's style.
        UseItemStyleForSubItems = false;
      }

      public string DisplayName
      {
        get { return _displayName; }
      }

      public string Message
      {
        get { return _messageSubItem.Text; }
        set { _messageSubItem.Text = value; }
      }

      public bool Enabled
      {
        get { return _enabled; }
        // Only setting true applies the indent and copy image, so setting false after true changes
        // just the colour.
        set
        {
          _enabled = value;

          if (_enabled)
          {
            _messageSubItem.ForeColor = System.Drawing.Color.Green;
            IndentCount = 3;
            ImageIndex = CMSImageList.Instance.Copy;
          }
          else
          {
            _messageSubItem.ForeColor = System.Drawing.Color.Red;
          }
        }
      }

      public IDDInfoDescriptor DDInfoDescriptor
      {
        get { return _ddInfoDes; }
      }

      public override string ToString()
      {
        return DisplayName;
      }
    }
    #endregion

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a List of the currently selected DataDriven type objects' Identifiers which have been selected
    /// </summary>
    public List<IDDInfoDescriptor> SelectedDDInfoDescriptors
    {
      // Builds a new list on every call: it is empty, never null, when nothing is checked, and
      // hidden incompatible rows are not in Items, so they are never included.
      get
      {
        List<IDDInfoDescriptor> ddInfoDesList = new List<IDDInfoDescriptor>();

        foreach (ListViewItem item in ddInfoDesListView.Items)
        {
          if (item.Checked)
          {
            if (item is DDInfoListViewItemWrapper)
            {
              ddInfoDesList.Add((item as DDInfoListViewItemWrapper).DDInfoDescriptor);
            }
          }
        }

        return ddInfoDesList;
      }
    }

    #endregion

    #region Member Variables

    /// <summary>
    /// Incompatible rows, kept so they can be re-added after the "Show all" box is unchecked and
    /// checked again.
    /// </summary>
    private IList<DDInfoListViewItemWrapper> _incompatibleItemsList;
    #endregion

    #region Constructors

    /// <summary>
    /// The controller must be stored before CustomInitializeComponent, which reads its descriptors
    /// and compatibility test; InitializeComponent must run first so the controls exist.
    /// </summary>
    public DDInfoChooserWizardPage(DDInfoChooserWizardPageController ddInfoChooserWizardPageController, System.Drawing.Size pageSize)
      : base(ddInfoChooserWizardPageController)
    {
      InitializeComponent();
      _ddInfoChooserWizardPageController = ddInfoChooserWizardPageController;
      _incompatibleItemsList = new List<DDInfoListViewItemWrapper>();
      CustomInitializeComponent(pageSize);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ddInfoDesListView = new System.Windows.Forms.ListView();
      this.nameHeader = new System.Windows.Forms.ColumnHeader();
      this.messageHeader = new System.Windows.Forms.ColumnHeader();
      this.selectNoneButton = new System.Windows.Forms.Button();
      this.selectAllButton = new System.Windows.Forms.Button();
      this.showAllItemsCheckBox = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // selectDDInfosWizardPage
      // 
      this.Controls.Add(this.ddInfoDesListView);
      this.Controls.Add(this.selectNoneButton);
      this.Controls.Add(this.selectAllButton);
      this.Controls.Add(this.showAllItemsCheckBox);
      this.Name = "selectDDInfosWizardPage";
      //
      // ddInfoDesListView
      // 
      this.ddInfoDesListView.Columns.AddRange(new ColumnHeader[] { this.nameHeader, this.messageHeader });
      this.ddInfoDesListView.Name = "ddInfoDesListView";
      this.ddInfoDesListView.TabIndex = 6;
      this.ddInfoDesListView.UseCompatibleStateImageBehavior = false;
      this.ddInfoDesListView.View = System.Windows.Forms.View.Details;
      // 
      // selectNoneButton
      // 
      this.selectNoneButton.Name = "selectNoneButton";
      this.selectNoneButton.TabIndex = 3;
      this.selectNoneButton.Text = string.Format(Localisation.Instance.GetText(200168)); // "Select &None";
      this.selectNoneButton.UseVisualStyleBackColor = true;
      this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
      // 
      // selectAllButton
      // 
      this.selectAllButton.Name = "selectAllButton";
      this.selectAllButton.TabIndex = 2;
      this.selectAllButton.Text = string.Format(Localisation.Instance.GetText(200169)); // "Select &All";
      this.selectAllButton.UseVisualStyleBackColor = true;
      this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
      // 
      // showAllItemsCheckBox
      // 
      this.showAllItemsCheckBox.Name = "showAllItemsCheckBox";
      this.showAllItemsCheckBox.Text = string.Format(Localisation.Instance.GetText(200170)); // "Show &all";
      this.showAllItemsCheckBox.Checked = true;
      this.showAllItemsCheckBox.UseVisualStyleBackColor = true;
      this.showAllItemsCheckBox.CheckedChanged += new System.EventHandler(this.showAllItemsCheckBox_CheckedChanged);
      this.showAllItemsCheckBox.Visible = true;
      // 
      // DDInfoPickerWizardPage
      // 
      this.Name = "GroupActionDDInfoPickerWizardPage";
      this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Fills the list and labels the checkbox with the total count. For example, 5 compatible and 3
    /// incompatible descriptors give "(8)" appended to the text. Because "Show all" starts checked,
    /// PopulateIncompatibleItems then appends the 3 incompatible rows after the compatible ones.
    /// </summary>
    private void CustomInitializeComponent(System.Drawing.Size pageSize)
    {
      nameHeader.Text = string.Format(Localisation.Instance.GetText(200166)); // "Name";
      messageHeader.Text = string.Format(Localisation.Instance.GetText(200167)); // "Status";
      ddInfoDesListView.CheckBoxes = true;

      DDInfoListViewItemWrapper pickerListViewItem;
      string noMessage;

      foreach (IDDInfoDescriptor ddInfoDes in _ddInfoChooserWizardPageController.DDInfoDescriptors)
      {
        pickerListViewItem = new DDInfoListViewItemWrapper(ddInfoDes);
        pickerListViewItem.Enabled = _ddInfoChooserWizardPageController.IsCompatibleDDInfo(ddInfoDes, out noMessage);
        pickerListViewItem.Message = noMessage;

        ddInfoDesListView.ItemCheck += new ItemCheckEventHandler(ddInfoListView_ItemCheck);

        if (pickerListViewItem.Enabled)
        {
          ddInfoDesListView.Items.Add(pickerListViewItem);
        }
        else
        {
          _incompatibleItemsList.Add(pickerListViewItem);
        }
      }
      int itemCount = ddInfoDesListView.Items.Count + _incompatibleItemsList.Count;
      showAllItemsCheckBox.Text = string.Format(Localisation.Instance.GetText(200170)) + "(" + itemCount.ToString() + ")"; // "Show &all";
      PopulateIncompatibleItems();
      ResizeAllItems(pageSize);
    }

    public override void ResizeAllItems(System.Drawing.Size pageSize)
    {
      int width = pageSize.Width;
      int height = pageSize.Height;

      this.Size = new System.Drawing.Size(width, height);

      // List View
      ddInfoDesListView.Location = new System.Drawing.Point(3, 3);
      // Leaves a 35-pixel strip at the bottom for the buttons; for a 500x400 page the list is
      // 494x365 and the buttons sit at y 374.
      ddInfoDesListView.Size = new System.Drawing.Size(width - 6, height - 35);

      // Buttons
      selectAllButton.Location = new System.Drawing.Point(3, height - 26);
      selectAllButton.Size = new System.Drawing.Size(84, 23);

      selectNoneButton.Location = new System.Drawing.Point(93, height - 26);
      selectNoneButton.Size = new System.Drawing.Size(84, 23);

      // CheckBox
      showAllItemsCheckBox.AutoSize = true;
      // AutoSize is set first so Width reflects the text, keeping the checkbox 10 pixels from the
      // right edge.
      showAllItemsCheckBox.Location = new System.Drawing.Point(width - showAllItemsCheckBox.Width - 10, height - 23);
      showAllItemsCheckBox.BackColor = System.Drawing.Color.Transparent;

      // Message column fills the space left by the name column
      int catMatColWidth = 150;
      nameHeader.Width = catMatColWidth;
      // For a 500-pixel page the name column gets 150 and the message column 320.
      messageHeader.Width = width - catMatColWidth - 30;
      this.Refresh();
    }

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

    private void PopulateIncompatibleItems()
    {
      foreach (DDInfoListViewItemWrapper item in _incompatibleItemsList)
      {
        // The Contains check stops a row being added twice; re-added rows go to the end of the
        // list.
        if (!ddInfoDesListView.Items.Contains(item))
        {
          ddInfoDesListView.Items.Add(item);
        }
      }
    }

    private void RemoveIncompatibleItems()
    {
      foreach (DDInfoListViewItemWrapper item in _incompatibleItemsList)
      {
        if (ddInfoDesListView.Items.Contains(item))
        {
          ddInfoDesListView.Items.Remove(item);
        }
      }
    }

    #region Event Handlers

    private void ddInfoListView_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // This handler alone stops a user checking an incompatible row, by overriding the new state
      // before it is applied.
      DDInfoListViewItemWrapper changedItem = ddInfoDesListView.Items[e.Index] as DDInfoListViewItemWrapper;
      if (changedItem != null)
      {
        if (!changedItem.Enabled)
        {
          e.NewValue = CheckState.Unchecked;
        }
      }
    }

    void showAllItemsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (showAllItemsCheckBox.Checked)
      {
        PopulateIncompatibleItems();
      }
      else
      {
        RemoveIncompatibleItems();
      }
    }

    private void selectAllButton_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem item in ddInfoDesListView.Items)
      {
        if (item is DDInfoListViewItemWrapper)
        {
          // Only compatible rows are checked.
          if ((item as DDInfoListViewItemWrapper).Enabled)
          {
            item.Checked = true;
          }
        }
      }
    }

    private void selectNoneButton_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem item in ddInfoDesListView.Items)
      {
        // Clears every row, whatever its type or compatibility.
        item.Checked = false;
      }
    }

    #endregion

    // Required designer variable.
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button selectNoneButton;
    private System.Windows.Forms.Button selectAllButton;
    private System.Windows.Forms.CheckBox showAllItemsCheckBox;
    private System.Windows.Forms.ListView ddInfoDesListView;
    private System.Windows.Forms.ColumnHeader nameHeader;
    private System.Windows.Forms.ColumnHeader messageHeader;
  }
}
