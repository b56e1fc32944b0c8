namespace CMS.Business.DataDriven
{
  /// <summary> An extension of ClassIntiliser to cover the rule class object              
  ///</summary>
  public interface IRuleClass : IClassInitialiser, System.ICloneable
  {
    /// <summary>
    /// Ge tthe rule
    /// </summary>
    IRuleEngine GetRule();

  }
}
