namespace CMS.Business.DataDriven
{
  /// <summary> A data driven info that is an entity (client, contact, party ...)
  ///</summary>
  public interface IDataDrivenEntityInfo : IDataDrivenInfo
  {
  }
}
