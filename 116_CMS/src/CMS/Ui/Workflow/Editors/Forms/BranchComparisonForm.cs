/*
 * A modal list of comparison operators that maps a BranchComparison to and from the selected
 * entry's text, and closes with OK only once an entry is selected.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  using Activities;
  using Business.Domain;
  using Ui.Forms;

  public partial class BranchComparisonForm : CMSForm
  {
    public BranchComparison Value
    {
      get
      {
        // Each read builds a new BranchComparison from the selected entry's text, such as "Less
        // Than".
        return new BranchComparison(comparisonListBox.SelectedItem.ToString());
      }
      set
      {
        if (value == null)
          return;

        // Select the list box entry that matches the value
        foreach (string item in comparisonListBox.Items)
        {
          // Matching is an exact, case-sensitive string comparison; a value with no matching entry
          // leaves the selection unchanged.
          if (item.Equals(value.Comparison))
          {
            comparisonListBox.SelectedItem = item;
            break;
          }
        }
      }
    }
    public BranchComparisonForm()
    {
      InitializeComponent();

      // Update the title bar with the current domain name
      this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
    }
    private void acceptButton_Click(object sender, EventArgs e)
    {
      if (comparisonListBox.SelectedItem == null)
      {
        MessageBox.Show("A value must be entered before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
