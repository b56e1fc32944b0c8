/*
 * Lets the user tick users and groups in two check-box tree views and returns every ticked entry
 * as one list of security entities. The views are built and docked into the designer's group boxes
 * in the constructor, but they are filled only once the control loads.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Ui.Images;
using CMS.Ui.User.TreeView;

namespace CMS.Ui.Forms.Security
{
  public partial class UserGroupSelectionControl : UserControl
  {
    public List<ISecurityEntity> SecurityEntities
    {
      get
      {
        // Each read builds a fresh list, with checked users first and checked groups after them.
        List<ISecurityEntity> entities = new List<ISecurityEntity>(userTreeView.CheckedUsers);
        entities.AddRange(groupTreeView.CheckedGroups);

        return entities;
      }
    }

    private UserTreeView userTreeView = null;
    private UserGroupTreeView groupTreeView = null;

    public UserGroupSelectionControl()
    {
      InitializeComponent();

      userTreeView = new UserTreeView();
      userTreeView.CheckBoxes = true;
      userTreeView.Dock = DockStyle.Fill;
      groupBoxUsers.Controls.Add(userTreeView);

      groupTreeView = new UserGroupTreeView();
      groupTreeView.CheckBoxes = true;
      groupTreeView.Dock = DockStyle.Fill;
      groupBoxGroups.Controls.Add(groupTreeView);
    }

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);

      userTreeView.InitializeData();
      groupTreeView.InitializeData();
    }
  }
}
