using System.Collections;

namespace CMS.Business.DataDriven
{
  /// <summary> IClassInitialiser enables classes to be called generically from the system, so we can instantiate as we want, use the attributes collection to initialise        
  ///</summary>
  public interface IClassInitialiser
  {
    #region Class Methods
    /// <summary>
    /// Gets an attribute from the list of Attributes.
    /// </summary>
    /// <param name="name">Name of the attribute to search for.</param>
    /// <returns>The value of the attribute, may return an empty string if not found.</returns>
    string GetAttribute(string name);

    #endregion

    /// <summary>
    /// Used to track the initialiser attributes if thols is loaded remotely
    /// </summary>
    Hashtable Attributes { get; set; }

    /// <summary>
    /// Used to track the name of the class
    /// </summary>
    string ClassName { get; set; }

    /// <summary>
    /// Used to get an instance of the class
    /// </summary>
    /// <returns> an instance of the class</returns>
    object GetClass();

    /// <summary>
    /// Used to stop issues where different types of this are registered for on attribute but we just want the common fucntionality
    /// </summary>
    bool NewInstance { get; set; }
  }
}
