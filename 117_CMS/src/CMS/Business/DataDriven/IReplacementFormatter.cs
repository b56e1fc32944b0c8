using System.Collections;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Turns an attribute into text for a replacement tag.
  /// </summary>
  public interface IReplacementFormatter
  {
    /// <summary>
    /// The friendly name of the formatter
    /// </summary>
    string FriendlyName { get; }

    /// <summary>
    /// Initialise the formatter
    /// </summary>
    /// <param name="attributes">Hastable of attributes</param>
    /// <returns>Success</returns>
    bool Initialise(Hashtable attributes);

    /// <summary>
    /// Format the attribute by the provide replacement tag
    /// </summary>
    /// <param name="replacementTag">the replacement tag</param>
    /// <param name="attribute">the attribute to format</param>
    /// <returns>a string that represents the attribute</returns>
    string FormatReplacement(string replacementTag, IDataDrivenAttribute attribute);
  }
}
