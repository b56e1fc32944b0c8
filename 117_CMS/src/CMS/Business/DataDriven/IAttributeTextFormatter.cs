using System.Collections;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  /// <summary> IAttributeTextFormatter is a more specilaist version of the IAttributeFormatter, this returns a string where IAttributeFormatter can return anything        
  ///</summary>
  public interface IAttributeTextFormatter : IAttributeFormatter, IClassInitialiser
  {
    /// <summary>
    /// Initialise via an array of tags (i.e. {"DDA1","DDA2"})
    /// </summary>
    /// <param name="attributeList">an arraylist of attribute tags (i.e. DDA1)</param>
    /// <returns>if it worked </returns>
    bool AddAttributes(ArrayList attributeList);

    /// <summary>
    /// Get a list of the attributes the formatter uses
    /// </summary>
    List<string> AttributeModelNames { get; }
  }
}
