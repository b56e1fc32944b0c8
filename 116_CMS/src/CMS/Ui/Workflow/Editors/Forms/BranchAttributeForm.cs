using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  using Activities;
  using Business.Domain;
  using Ui.Forms;

  public partial class BranchAttributeForm : CMSForm
  {
    private bool allowTagValue = true;
    #region Properties
    /// <summary>
    /// Controls if the editor supports Tag values
    /// </summary>
    public bool AllowTagValue
    {
      get
       {
         return allowTagValue;
       }
       set
       {
         allowTagValue = value;
         modelTreeView.AllowTag = value;
       }
    }
    public bool Subs
    {
       get { return modelTreeView.Subs; }
       set { modelTreeView.Subs = value; }
    }
    public BranchAttribute Attribute
    {
      get
      {
        // Attribute must have the depedency as well as the text value needs to be set
        BranchAttribute attribute = attributeText.Tag as BranchAttribute;
        if ((allowTagValue) && (attribute.Dependency == BranchAttribute.DependencyType.Tag) && (!string.IsNullOrEmpty(attributeText.Text.Trim())))
          attribute.Attribute = attributeText.Text.Trim();
        return attribute;
      }
      set
      {
        if (value == null)
          value = new BranchAttribute();
        attributeText.Text = value.Attribute;
        attributeText.Tag = value; // this object becomes the property object
        clearButton.Enabled = !string.IsNullOrEmpty(attributeText.Text);
        attributeText.ReadOnly = !((value.Dependency == BranchAttribute.DependencyType.Tag) && (allowTagValue));
        attributeText.BackColor = ((value.Dependency == BranchAttribute.DependencyType.Tag) && (allowTagValue)) ? SystemColors.Window : SystemColors.Control;
      }
    }
    #endregion
    public BranchAttributeForm()
    {
      InitializeComponent();
      CustomInitializeComponent();
    }

    private void CustomInitializeComponent()
    {
      // Update the title bar with the current domain name
      this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
      attributeText.TextChanged += new EventHandler(OnAttributeTextChanged);
      modelTreeView.Sorted = true;
    }
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Load the model tree with the specified model folders and documents
      modelTreeView.Load(null, (List<string>)null);
      // reapply the current value, or the default value of branch when none was set
      Attribute = attributeText.Tag as BranchAttribute;
    }
    private void OnAttributeTextChanged(object sender, EventArgs e)
    {
      // Only enable clear button when a value is already set
      clearButton.Enabled = !string.IsNullOrEmpty(attributeText.Text);
    }
    private void OnModelAttributeDoubleClicked(object sender, EventArgs e)
    {
      // Assert that we are clicking on a selectable attribute
      if ((modelTreeView.SelectedNode == null) || (!(modelTreeView.SelectedNode.Tag is BranchAttribute)))
        return;
      TreeNode nodeSelected = modelTreeView.SelectedNode;

      // Creaet the attribute text that will result from the property path value
      StringBuilder path = new StringBuilder();
      TreeNode parentNode = nodeSelected.Parent;
      while (parentNode != null)
      {
        // Ensure parent is a valid tree node expressing a business activity property
        BranchAttribute attribute = parentNode.Tag as BranchAttribute;
        if (attribute != null)
          path.Insert(0, string.Format("{0}.", attribute.Attribute));
        parentNode = parentNode.Parent;
      }

      // Node wasn't found
      BranchAttribute attributeNode = nodeSelected.Tag as BranchAttribute;
      if (attributeNode == null)
        return;

      // Build attribute property path and transform it to BranchAttribute
      string attributeText = string.Format("{0}{1}", path.ToString(), (modelTreeView.SelectedNode.Tag as BranchAttribute).Attribute);
      this.Attribute = new BranchAttribute(attributeText, (modelTreeView.SelectedNode.Tag as BranchAttribute).Dependency);
      OnAcceptClick(sender, e);
    }
    private void OnModelAttributeSelected(object sender, TreeViewEventArgs e)
    {
      // Assert a valid attribute is selected
      BranchAttribute value = e.Node.Tag as BranchAttribute;
      if (value == null)
        return;

      // User already set a tag value, don't change if they happen to click on another attribute afterwards
      if ((value.Dependency == BranchAttribute.DependencyType.Tag) && (Attribute != null) && (Attribute.Dependency == BranchAttribute.DependencyType.Tag))
        return;

      this.Attribute = e.Node.Tag as BranchAttribute;
    }
    private void OnClearClicked(object sender, EventArgs e)
    {
      this.Attribute = new BranchAttribute();
    }
    private void OnAcceptClick(object sender, EventArgs e)
    {
      if ((allowTagValue) && (Attribute.Dependency == BranchAttribute.DependencyType.Tag) && (string.IsNullOrEmpty(attributeText.Text.Trim())))
      {
        MessageBox.Show("Please provide a Tag value before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        attributeText.Focus();
        return;
      }

      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
