namespace CMS.Business.DataDriven
{
  /// <summary> The data driven model of generic one-to-many child rows
  ///</summary>
  public interface IDataDrivenGenericOneToManyModel : IDataDrivenModel
  {
  }
}
