using System.Collections.Generic;
using CMS.Business.User;
using CMS.Domain;

namespace CMS.Business.Configuration
{
    /// <summary>
    /// Provides the contract for accessing systme configuration settings from a remote boundary 
    /// </summary>
  public interface IRemoteConfiguration
  {
    /// <summary>
    /// Get the Domain configuration for the environment
    /// </summary>
    IDomain GetDomainConfig();
      
    /// <summary>
    /// Read the configuration key value
    /// </summary>
    /// <param name="key">key name</param>
    /// <returns>ConfigKey</returns>
    IConfigKey ReadKey(string key);
    

    /// <summary>
    /// Read the application configuration
    /// </summary>
    /// <param name="userInfo">an authenicated/autherised user instance</param>
    /// <returns>The application configudation</returns>
    Dictionary<string, string> GetConfiguration(IUserInfo userInfo);

    /// <summary>
    /// Update the supplied key with the supplied value
    /// </summary>
    /// <param name="key">key name</param>
    /// <param name="value">key value</param>
    void UpdateKey(string key, string value);

    /// <summary>
    /// Update the supplied key with the supplied value, creat if the key does not exist
    /// </summary>
    /// <param name="key">key name</param>
    /// <param name="value">key value</param>
    /// <param name="tag">tag to attach to key</param>
    void CreateOrUpdateKey(string key, string value, string tag, bool saveToDb = true);

    /// <summary>
    /// Retreive the boolean configuraiton value
    /// </summary>
    /// <param name="configKey">configuration key</param>
    /// <returns>boolean value</returns>
    bool GetConfigBoolean(string configKey, bool defaultValue);

    /// <summary>
    /// Retreive the integer configuraiton value
    /// </summary>
    /// <param name="configKey">configuration key</param>
    /// <returns>integer value</returns>
    int GetConfigInt(string configKey, int defaultValue);

    /// <summary>
    /// Retreive the string configuraiton value
    /// </summary>
    /// <param name="configKey">configuration key</param>
    /// <returns>string value</returns>
    string GetConfigString(string configKey, string defaultValue);
  }
}
