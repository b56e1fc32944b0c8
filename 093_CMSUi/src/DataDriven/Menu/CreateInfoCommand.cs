/*
 * Menu command that starts creating a new item of one data-driven model: its caption embeds the
 * model's name, and running it hands the model to the shared DataDrivenInfoController.
 */
namespace CMS.Ui.DataDriven.Menu
{
  public class CreateInfoCommand : CMS.Ui.ICommand
  {
    protected string _name = string.Empty;
    protected CMS.Business.DataDriven.IDataDrivenModel _ddModel = null;

    public CreateInfoCommand(CMS.Business.DataDriven.IDataDrivenModel ddModel)
    {
      _ddModel = ddModel;
    }

    #region ICommand Members

    public string Icon
    {
      get { return string.Empty; }
    }

    public string Name
    {
      // The caption is built on each read, so it follows the model's current name.
      get { return string.Format("Create {0}...", _ddModel.ModelName); }
    }

    public string ID
    {
      get { return "DD.Create"; }
    }

    public void Execute(params object[] list)
    {
        CMS.Ui.DataDriven.DataDrivenInfoController.Instance.OnCreateItem(_ddModel);
    }

    #endregion
  }
}
