namespace CMS.Business.Configuration
{
  /// <summary> Represents the contract for a configurable key/value pair        
  ///</summary>
  public interface IConfigKey
  {
    /// <summary>
    /// Get the key name
    /// </summary>
    string Key { get; }

    /// <summary>
    /// Get the key value
    /// </summary>
	  string Value { get; }

    /// <summary>
    /// Get the key tag
    /// </summary>
	  string Tag { get; }
  }
}
