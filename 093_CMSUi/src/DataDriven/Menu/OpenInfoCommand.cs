/*
 * Menu command that opens one existing data-driven item. Descriptor handling comes from ACommand,
 * and running the command passes the stored _oid to the shared controller's open handler.
 */
namespace CMS.Ui.DataDriven.Menu
{
  public class OpenInfoCommand : CMS.Ui.ACommand
  {
    public OpenInfoCommand(CMS.Business.DataDriven.IDDInfoDescriptor desc)
      : base(desc)
    { }

    public override string Name
    {
      get { return string.Format("Open {0}...", _ddModel.ModelName); }
    }

    public override string ID
    {
      get { return "DD.Open"; }
    }

    public override void Execute(params object[] list)
    {
      CMS.Ui.DataDriven.DataDrivenInfoController.Instance.OnOpenItem(_oid);
    }
  }
}
