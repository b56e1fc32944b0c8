namespace CMS.Business.DataDriven
{
  /// <summary> The data driven model of clients ("client"); its instances are client infos
  ///</summary>
  public interface IDataDrivenClientModel : IDataDrivenModel
  {
  }
}
