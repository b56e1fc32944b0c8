/*
 * Lets the user build a list of branch attributes by double-clicking nodes in a model tree on the
 * left, or by dragging attributes onto the list on the right. Every entry must share the
 * Dependency of the first entry, and a name already listed is not added again. Value loads the
 * list from a BranchAttributeCollection and returns a new collection built from the current rows.
 * FilterModel and FilterUIRender are only read in OnLoad, where they are passed to the tree, so
 * they must be set before the form is shown. DataDrivenAttributeSelectionEditor wraps the form as
 * an activity attribute editor that takes exactly one input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Forms;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Domain;

namespace CMS.Ui.Workflow.Editors.Forms
{


  public class DataDrivenAttributeForm : CMSForm
  {
    #region AttributeListViewItem (class)

    /// <summary>
    /// Shows the attribute name as the row text and keeps the whole BranchAttribute in Tag.
    /// Attribute returns null if Tag is later replaced by some other object.
    /// </summary>
    class AttributeListViewItem : ListViewItem
    {
      public BranchAttribute Attribute
      {
        get { return this.Tag as BranchAttribute; }
      }

      public AttributeListViewItem(BranchAttribute ba)
        : base(ba.Attribute)
      {
        this.Tag = ba;
      }
    }

    #endregion
    #region RemoveAttributesMenuCommand (class)

    /// <summary>
    /// Removes either the selected rows or every row, depending on removeAll. Exceptions are logged
    /// and not rethrown.
    /// </summary>
    public class RemoveAttributesMenuCommand : CMSMenuCommand
    {
      ListView listView = null;
      bool removeAll = false;
      public RemoveAttributesMenuCommand(ListView listView, bool removeAll) : base()
      {
        this.Text = removeAll?"Remove All":"Remove";
        this.listView = listView;
        this.removeAll = removeAll;
      }

      protected override void OnClick(EventArgs e)
      {
        base.OnClick (e);

        try
        {
          if (this.removeAll)
            listView.Items.Clear ();
          else
          {
            // The selected rows are copied first because removing an item changes SelectedItems,
            // and that collection is being enumerated.
            List<ListViewItem> toRemove = new List<ListViewItem> ();
            foreach (ListViewItem item in this.listView.SelectedItems)
              toRemove.Add (item);
            foreach (ListViewItem item in toRemove)
              item.Remove ();
          }
        }
        catch (Exception ex)
        {
          CMSLogger.Logger.Error (ex);
        }
      }
    }

    #endregion


    public BranchAttributeCollection Value
    {
      get
      {
        List<BranchAttribute> list = new List<BranchAttribute> ();
        // The foreach casts every row to AttributeListViewItem. Every add path in this form
        // creates that type, and a row of any other ListViewItem type would throw here.
        foreach (AttributeListViewItem item in this.attributesListView.Items)
          list.Add (item.Attribute);
        return new BranchAttributeCollection (list);
      }
      set
      {
        // A null value, or an input that is not a BranchAttributeCollection, leaves the rows
        // already in the list untouched.
        if (value == null)
          return;
        this.attributesListView.Items.Clear ();
        foreach (BranchAttribute ba in value.Collection)
          this.attributesListView.Items.Add (new AttributeListViewItem (ba));
      }
    }
    

    public string FilterModel
    {
      get;
      set;
    }


    public string FilterUIRender{
      get;
      set;
    }

    #region Form Generated Code

    public DataDrivenAttributeForm():base()
    {
      InitializeComponent ();
      
      // These handlers are attached after InitializeComponent because the controls do not exist
      // before it runs. Without AllowDrop, the drag events would never fire.
      this.attributesListView.DragEnter += new DragEventHandler (this.OnAttributeDragEnter);
      this.attributesListView.DragDrop += new DragEventHandler (this.OnAttributeDragDrop);
      this.attributesListView.KeyDown += new KeyEventHandler (OnAttributeKeyDown);
      this.attributesListView.AllowDrop = true;
      this.attributesListView.MultiSelect = true;
      this.attributesListView.MouseUp += new MouseEventHandler(OnAttributePopup);

      this.modelTreeView.Documents = false;
      this.modelTreeView.Sorted = true;
      this.modelTreeView.Subs = true;
      this.modelTreeView.DoubleClick += new EventHandler (OnModelAttributeDoubleClick);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad (e);
      // Fills the domain into the designer title "{0} - Attribute Selection". The tree loads here,
      // on form load, rather than in the constructor, so the filter properties set after
      // construction are taken into account.
      this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
      this.modelTreeView.Load (this.FilterModel, this.FilterUIRender);
    }

    void OnAttributePopup(object sender, MouseEventArgs e)
    {
      try
      {
        // The menu appears only for a right click that has a selection. "Remove All" is offered
        // only when some rows are unselected, because otherwise it would do the same as "Remove".
        // For example, with 3 rows and 3 selected, only "Remove" is shown.
        if (e.Button != MouseButtons.Right)
          return;
        if (this.attributesListView.SelectedItems.Count == 0)
          return;
        PopupMenu popup = new PopupMenu ();
        popup.MenuCommands.Add (new RemoveAttributesMenuCommand (this.attributesListView, false));
        if (this.attributesListView.Items.Count > this.attributesListView.SelectedItems.Count)
          popup.MenuCommands.Add (new RemoveAttributesMenuCommand (this.attributesListView, true));
        popup.TrackPopup (this.attributesListView, this.attributesListView.PointToScreen (new System.Drawing.Point (e.X, e.Y)));
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error (ex);
      }
    }

    void OnModelAttributeDoubleClick(object sender, EventArgs e)
    {
      foreach (TreeNode node in this.modelTreeView.SelectedNodes)
      {
        StringBuilder dependency = new StringBuilder ();
        // Builds the dotted prefix by walking from the nearest tagged ancestor outward and prepending
        // each, so a node under B under A yields "A.B."; untagged ancestors add nothing.
        TreeNode parent = node.Parent;
        // Builds the dotted prefix by walking outward from the nearest tagged ancestor and
        // prepending each one. A node under B, which is under A, gives "A.B."; ancestors without a
        // tag add nothing.
        while (parent != null)
        {
          BranchAttribute parentAttr = parent.Tag as BranchAttribute;
          if (parentAttr != null)
            dependency.Insert (0, string.Format ("{0}.", parentAttr.Attribute));
          parent = parent.Parent;
        }
        BranchAttribute attr = node.Tag as BranchAttribute;
        if (attr == null)
          continue;
        string fullAttrName = string.Format("{0}{1}", dependency.ToString (), attr.Attribute);
        // see if there is something in the list and verify that it is the right path
        if (this.attributesListView.Items.Count > 0 && (this.attributesListView.Items[0] as AttributeListViewItem).Attribute.Dependency != attr.Dependency)
          continue;

        // found stays true only when no row matches fullAttrName, compared without regard to case.
        // The node is added only in that case, so a name already in the list is never added twice.
        bool found = true;
        foreach (AttributeListViewItem item in this.attributesListView.Items)
        {
          if (string.Compare (item.Attribute.Attribute, fullAttrName, true) == 0)
          {
            found = false;
            break;
          }
        }
        if (found)
          this.attributesListView.Items.Add (new AttributeListViewItem (new BranchAttribute (fullAttrName, attr.Dependency)));
      }
    }

    void OnAttributeKeyDown(object sender, KeyEventArgs e)
    {
      // Delete or Backspace removes the selected rows, copying them first for the same reason as
      // RemoveAttributesMenuCommand.
      if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
      {
        List<ListViewItem> toRemove = new List<ListViewItem> ();
        foreach (ListViewItem item in this.attributesListView.SelectedItems)
          toRemove.Add (item);
        foreach (ListViewItem item in toRemove)
          item.Remove ();
      }
    }

    void OnAttributeDragDrop(object sender, DragEventArgs e)
    {
      // Adds the dropped attribute as it is, with no prefix. It relies on OnAttributeDragEnter for
      // the dependency and duplicate checks.
      BranchAttribute ba = e.Data.GetData (typeof (BranchAttribute)) as BranchAttribute;
      if (ba == null)
        return;
      this.attributesListView.Items.Add (new AttributeListViewItem (ba));
    }

    void OnAttributeDragEnter(object sender, DragEventArgs e)
    {
      BranchAttribute ba = e.Data.GetData (typeof (BranchAttribute)) as BranchAttribute;
      if (ba == null)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      // if there are already attributes in the list, make sure it is of the same tree root
      if (this.attributesListView.Items.Count == 0)
      {
        e.Effect = DragDropEffects.Copy;
        return;
      }
      if ((this.attributesListView.Items[0] as AttributeListViewItem).Attribute.Dependency != ba.Dependency)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      foreach (AttributeListViewItem item in this.attributesListView.Items)
      {
        if (item.Attribute.Attribute == ba.Attribute) 
        {
          e.Effect = DragDropEffects.None;
          return;
        }
      }
      e.Effect = DragDropEffects.Copy;
    }

    void OnAcceptClicked(object sender, EventArgs e)
    {
      // An empty list needs confirmation; answering No keeps the dialog open.
      if (this.attributesListView.Items.Count == 0)
        if (MessageBox.Show ("Are you sure you want to proceed with no attributes selected?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
          return;
      this.DialogResult = DialogResult.OK;
      this.Close ();
    }

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    /// <summary>
    ///  Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container ();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (DataDrivenAttributeForm));
      this.fixBottomPanel = new System.Windows.Forms.Panel ();
      this.acceptButton = new System.Windows.Forms.Button ();
      this.cancelButton = new System.Windows.Forms.Button ();
      this.eastPanel = new System.Windows.Forms.Panel ();
      this.attributesListView = new System.Windows.Forms.ListView ();
      this.attributeHeader = new System.Windows.Forms.ColumnHeader ();
      this.splitter = new System.Windows.Forms.Splitter ();
      this.westPanel = new System.Windows.Forms.Panel ();
      this.modelTreeView = new DataDrivenModelTreeView ();
      this.fixBottomPanel.SuspendLayout ();
      this.eastPanel.SuspendLayout ();
      this.westPanel.SuspendLayout ();
      this.SuspendLayout ();
      // 
      // fixBottomPanel
      // 
      this.fixBottomPanel.Controls.Add (this.acceptButton);
      this.fixBottomPanel.Controls.Add (this.cancelButton);
      this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.fixBottomPanel.Location = new System.Drawing.Point (0, 274);
      this.fixBottomPanel.Name = "fixBottomPanel";
      this.fixBottomPanel.Size = new System.Drawing.Size (632, 43);
      this.fixBottomPanel.TabIndex = 3;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.acceptButton.Location = new System.Drawing.Point (464, 10);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size (75, 21);
      this.acceptButton.TabIndex = 1;
      this.acceptButton.Text = "&Apply";
      this.acceptButton.Click += new System.EventHandler (this.OnAcceptClicked);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelButton.Location = new System.Drawing.Point (545, 10);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size (75, 21);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "&Cancel";
      // 
      // eastPanel
      // 
      this.eastPanel.Controls.Add (this.attributesListView);
      this.eastPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.eastPanel.Location = new System.Drawing.Point (375, 0);
      this.eastPanel.Name = "eastPanel";
      this.eastPanel.Size = new System.Drawing.Size (257, 274);
      this.eastPanel.TabIndex = 4;
      // 
      // attributesListView
      // 
      this.attributesListView.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
            this.attributeHeader});
      this.attributesListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.attributesListView.FullRowSelect = true;
      this.attributesListView.GridLines = true;
      this.attributesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.attributesListView.Location = new System.Drawing.Point (0, 0);
      this.attributesListView.Name = "attributesListView";
      this.attributesListView.Size = new System.Drawing.Size (257, 274);
      this.attributesListView.TabIndex = 0;
      this.attributesListView.UseCompatibleStateImageBehavior = false;
      this.attributesListView.View = System.Windows.Forms.View.Details;
      // 
      // attributeHeader
      // 
      this.attributeHeader.Text = "Attributes";
      this.attributeHeader.Width = 253;
      // 
      // splitter
      // 
      this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
      this.splitter.Location = new System.Drawing.Point (372, 0);
      this.splitter.Name = "splitter";
      this.splitter.Size = new System.Drawing.Size (3, 274);
      this.splitter.TabIndex = 5;
      this.splitter.TabStop = false;
      // 
      // westPanel
      // 
      this.westPanel.Controls.Add (this.modelTreeView);
      this.westPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.westPanel.Location = new System.Drawing.Point (0, 0);
      this.westPanel.Name = "westPanel";
      this.westPanel.Size = new System.Drawing.Size (372, 274);
      this.westPanel.TabIndex = 6;
      // 
      // modelTreeView
      // 
      this.modelTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.modelTreeView.ImageIndex = 0;
      this.modelTreeView.Location = new System.Drawing.Point (0, 0);
      this.modelTreeView.MultiSelect = false;
      this.modelTreeView.Name = "modelTreeView";
      this.modelTreeView.SelectedImageIndex = 0;
      this.modelTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject ("modelTreeView.SelectedNodes")));
      this.modelTreeView.Size = new System.Drawing.Size (372, 274);
      this.modelTreeView.TabIndex = 6;
      // 
      // DataDrivenAttributeForm
      // 
      this.AcceptButton = this.acceptButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size (632, 317);
      this.Controls.Add (this.westPanel);
      this.Controls.Add (this.splitter);
      this.Controls.Add (this.eastPanel);
      this.Controls.Add (this.fixBottomPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "DataDrivenAttributeForm";
      this.Text = "{0} - Attribute Selection";
      this.fixBottomPanel.ResumeLayout (false);
      this.eastPanel.ResumeLayout (false);
      this.westPanel.ResumeLayout (false);
      this.ResumeLayout (false);

    }


    #endregion

    private IContainer components = null;
    private Panel fixBottomPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private Panel eastPanel;
    private ListView attributesListView;
    private Splitter splitter;
    private Panel westPanel;
    private ColumnHeader attributeHeader;
    private DataDrivenModelTreeView modelTreeView;
  }

  public class DataDrivenAttributeSelectionEditor : IActivityAttributeEditor
  {

    /// <summary>
    /// Returns false when there is not exactly one input, or when the dialog is cancelled; in both
    /// cases output is left unchanged. On OK, output receives a new collection built from the list
    /// rows.
    /// </summary>
    public bool Invoke(object[] inputs, ref object output)
    {
      if (inputs.Length != 1)
        return false;
      DataDrivenAttributeForm form = new DataDrivenAttributeForm ();
      form.Value = inputs[0] as BranchAttributeCollection;
      form.StartPosition = FormStartPosition.CenterParent;
      if (form.ShowDialog () == DialogResult.Cancel)
        return false;
      output = form.Value;
      return true;
    }
  }

}
