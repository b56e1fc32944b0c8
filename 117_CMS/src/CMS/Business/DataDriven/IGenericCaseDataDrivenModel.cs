namespace CMS.Business.DataDriven
{
  /// <summary> The data driven model of generic cases: the fixed case columns plus one attribute per model attribute
  ///</summary>
  public interface IGenericCaseDataDrivenModel : IDataDrivenModel
  {
  }
}
