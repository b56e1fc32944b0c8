using System.Collections;

namespace CMS.Business.DataDriven
{
  /// <summary> IAttributeFormatter is the base interface to the attribute formatters system        
  ///</summary>
  public interface IAttributeFormatter : IClassInitialiser
  {
    /// <summary>
    /// Initialise the formatter
    /// </summary>
    /// <param name="attributes">Hastable of attributes</param>
    /// <returns>Success</returns>
    bool Initialise(Hashtable attributes);

    /// <summary>
    /// Format the info/attribute.
    /// </summary>
    /// <param name="ddInfo">the info</param>
    /// <param name="ddAttr">the attribute</param>
    /// <returns>output the results are hgopefully a string but...</returns>
    object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr);

    /// <summary>
    /// Same as Format, with an extra tag passed to the formatter.
    /// </summary>
    object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string tag);
  }
}
