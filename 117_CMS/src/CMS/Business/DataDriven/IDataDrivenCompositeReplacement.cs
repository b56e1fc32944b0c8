namespace CMS.Business.DataDriven
{
  // Used for replacement tags that are composites
  public interface IDataDrivenCompositeReplacement
  {
    /// <summary>
    /// Returns the replacement values built from the info's attributes.
    /// </summary>
    System.Collections.Hashtable GetReplacements(IDataDrivenInfo ddInfo);
  }
}
