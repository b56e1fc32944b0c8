/*
 * Menu command that deletes a batch of data-driven items: it keeps the descriptor list as given
 * and passes it unchanged to the shared controller's delete handler when run.
 */
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.Menu
{
  public class DeleteInfoCommand : CMS.Ui.ICommand
  {
    protected string _name = string.Empty;
    protected CMS.Business.DataDriven.IDataDrivenModel _ddModel = null;
    protected List<CMS.Business.DataDriven.IDDInfoDescriptor> _oidList = null;

    public DeleteInfoCommand(List<CMS.Business.DataDriven.IDDInfoDescriptor> oidList)
    {
      _oidList = oidList;
      // The model used for the caption is taken from the first descriptor, so the list needs at
      // least one entry.
      _ddModel = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(oidList[0].ModelId);
    }

    #region ICommand Members

    public string Icon
    {
      get { return string.Empty; }
    }

    public string Name
    {
      get { return string.Format("Delete {0}...", _ddModel.ModelName); }
    }

    public string ID
    {
      get { return "DD.Delete"; }
    }

    public void Execute(params object[] list)
    {
      DataDrivenInfoController.Instance.OnDeleteItem(_oidList);
    }

    #endregion
  }
}
