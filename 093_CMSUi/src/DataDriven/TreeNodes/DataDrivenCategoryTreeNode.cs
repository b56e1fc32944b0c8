/*
 * Folder-style tree node for one case category and client. It shows the category as its text and,
 * once initialised, takes its menu commands from the case-instance command factory for that
 * category and client.
 */
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.DataDriven.TreeNodes
{
  public class DataDrivenCategoryTreeNode : CaseCategoryTreeNode
  {
    private string category = string.Empty;

    /// <summary>
    /// Public static key that DataDrivenCategoryTreeNodePlugin reports as its category.
    /// </summary>
    public static string CATEGORY = "DataDriven";

    private IClientInfoDescriptor _clientDes = null;

    public override string Category
    {
      get { return category; }
    }

    public override CMS.Business.DataDriven.IClientInfoDescriptor ClientDescriptor
    {
      get
      {
        return _clientDes;
      }
      set { _clientDes = value; }
    }

    public DataDrivenCategoryTreeNode(string category, IClientInfoDescriptor clientDes)
    {
      _clientDes = clientDes;
      this.category = category;
      Text = category;
      SelectedImageIndex = ImageIndex = Ui.Images.CMSImageList.Instance.Folder;
    }

    public override void Initialize()
    {
      // The base set-up runs first, then the factory's commands replace whatever MenuCommands
      // held.
      base.Initialize();
      Plugin.CaseInstanceMenuCommandFactory fact = new Ui.Plugin.CaseInstanceMenuCommandFactory();
      MenuCommands = fact.Create(category, _clientDes);
    }
  }
}
