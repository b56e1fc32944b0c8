namespace CMS.Business.Configuration
{
  /// <summary> Provides the mechanism to allow calling class to realod the configuration         
  ///</summary>
  public interface IConfigurableSession
  {
    /// <summary>
    /// Reload the configuration from the storage source
    /// </summary>
    void ReloadConfiguration();
  }
}
