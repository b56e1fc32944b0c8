namespace CMS.Business.DataDriven
{
  /// <summary> The class that stores an attribute's value, with its initialiser attributes
  ///</summary>
  public interface ISqlClass : IClassInitialiser, System.ICloneable
  {
  }
}
