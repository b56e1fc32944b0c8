using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.Preference
{
	/// <summary>
	/// Singleton that keeps preferences as add elements, each with key and value attributes, under
	/// PreferenceSettings in one XML file. Values are written and read back as strings.
	/// </summary>
	public class PreferenceController
	{
		#region Constants

        private const string VALUE_ATTRIBUTE = "value";
        private const string KEY_ATTRIBUTE = "key";

        private const string OE_USER_PREFERENCES = "OEUserPreferences.config";

        public const string COLUMN_STRING = ".column.";
        public const string INT32_STRING = "Int32";
        public const string DECIMAL_STRING = "Decimal";
        public const string BOOLEAN_STRING = "Boolean";
        public const string SORT_ORDER_STRING = ".Sort.Order";
        public const string SORT_COLUMN_STRING = ".Sort.Column";
        public const string RADIO_BUTTON = ".radioButton.";
        public const string PANEL_STRING = ".panel.";

        public const string FORM = "oe.ui.form.";
        public const string CONTROL = "oe.ui.ctrl.";

        public const string WIDTH = "Width";
        public const string HEIGHT = "Height";

		#endregion

        #region Variables

        private static PreferenceController instance = null;
        public static PreferenceController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PreferenceController();
                }

                return instance;
            }
        }

        private string configFileName = String.Empty;
        private static string configroot = null;
        private static string clientpath = null;

        #endregion

        #region Construction

        /// <summary>
        /// Serialises file access within this process. SavePreferences takes the writer lock and
        /// ReadPreferences takes the reader lock.
        /// </summary>
        private System.Threading.ReaderWriterLock _rwLock = null;

        private PreferenceController()
        {
            _rwLock = new System.Threading.ReaderWriterLock();
            SetUpConfigFile();
        }

        #endregion

        /// <summary>
        /// Gets or sets the specified property value, of the passed in object
        /// </summary>
        /// <param name="obj">Reference to the object to update</param>
        /// <param name="propertyName">Property name to set</param>
        /// <param name="propertyValue">Value to set property to</param>
        public static void SetPropertyValue(object obj, string propertyName, object propertyValue)
        {
            // Any failure is swallowed and leaves the object unchanged. This covers a null object,
            // a missing property or a value of the wrong type.
            try
            {
                if (obj.GetType().GetProperty(propertyName).GetSetMethod() == null)
                {
                    return;
                }
                obj.GetType().GetProperty(propertyName).SetValue(obj, propertyValue, null);
            }
            catch (System.Exception) { }
        }

        #region Save And Read Methods

        /// <summary>
        /// Save all the specified preferences
        /// </summary>
        /// <param name="preferences">key/value pairs of all the preferences</param>
        /// <returns></returns>
        public bool SavePreferences(Dictionary<string, object> preferences)
        {
            try
            {
                // Waits up to 360000 ms, six minutes, for the writer lock.
                _rwLock.AcquireWriterLock(360000);

                XmlDocument document = new XmlDocument();
                // The file is reloaded on every call, so entries not named in preferences are kept
                // as they are.
                document.Load(configFileName);
                
                //go through all preferences
                foreach (KeyValuePair<string, object> pair in preferences)
                {
                    // The key is cleaned the same way when stored, so this lookup matches the
                    // stored text. Only the first match is updated.
                    string xPathStatement = "//add[@key='" + RemoveInvalidXMLChars(pair.Key) + "']";
                    XmlNodeList nodes = document.SelectNodes(xPathStatement);

                    //if no key exists, create a new node and fill in the key and value
                    if (nodes.Count == 0)
                    {
                        // New entries always go under PreferenceSettings. If that element is
                        // missing, root is null and the method returns false.
                        XmlNode root = document.SelectSingleNode("//PreferenceSettings");

                        XmlElement preferenceElement = document.CreateElement("add");

                        XmlAttribute keyAttribute = document.CreateAttribute(KEY_ATTRIBUTE);
                        keyAttribute.Value = RemoveInvalidXMLChars(pair.Key);
                        XmlAttribute valueAttribute = document.CreateAttribute(VALUE_ATTRIBUTE);
                        // A null value throws here. The catch below then returns false.
                        valueAttribute.Value = RemoveInvalidXMLChars(pair.Value.ToString());

                        preferenceElement.Attributes.Append(keyAttribute);
                        preferenceElement.Attributes.Append(valueAttribute);

                        root.AppendChild(preferenceElement);
                    }
                    else //modify the value node
                    {
                        XmlNode node = nodes[0];
						
                        if(node!=null)
                        {
                            XmlAttribute valueAttribute = node.Attributes[VALUE_ATTRIBUTE, string.Empty];
                            valueAttribute.Value = RemoveInvalidXMLChars(pair.Value.ToString());
                        }
                        else
						{
							CMSLogger.Logger.Warn("User preferences node " + pair.Key + " is null.");
						}
                    }
                }

                // The file is saved only after every pair has been applied, so a failure on any
                // pair leaves the file as it was.
                document.Save(configFileName);
            }
            catch (XPathException xpathe)
            {
                CMSLogger.Logger.Error("Error saving user preferences", xpathe);
                return false;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Error saving user preferences", e);
                return false;
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
            return true;
        }

        /// <summary>
        /// Read all the preferences matching the specified key
        /// (Reads all preferences that start with the specified key)
        /// </summary>
        /// <param name="preferenceKey"></param>
        /// <returns></returns>
        public Dictionary<string, object> ReadPreferences(string preferenceKey)
        {
            Dictionary<string, object> readPreferences = new Dictionary<string, object>();
            try
            {
                _rwLock.AcquireReaderLock(360000);

                preferenceKey = RemoveInvalidXMLChars(preferenceKey);
                // This is a prefix match: "oe.ui.form.Main" returns "oe.ui.form.Main.Width" and
                // also "oe.ui.form.MainList.Width".
                string xPathStatement = "//add[starts-with(@key,'" + preferenceKey + "')]";
                XPathDocument xpathDoc = new XPathDocument(configFileName);
                XPathNavigator nav = xpathDoc.CreateNavigator();

                // Select the node and place the results in an iterator.
                XPathNodeIterator iterator = nav.Select(xPathStatement);

                // Iterate through the results showing the element value.
                while (iterator.MoveNext())
                {
                    string valueAttribute = UnescapeXMLChars(iterator.Current.GetAttribute(VALUE_ATTRIBUTE, ""));
                    string keyAttribute = UnescapeXMLChars(iterator.Current.GetAttribute(KEY_ATTRIBUTE, ""));
                    // A duplicate key in the file makes Add throw. The catch logs it, and the
                    // entries read up to that point are returned.
                    readPreferences.Add(keyAttribute, valueAttribute);
                }
            }
            catch (XPathException xpathe)
            {
                CMSLogger.Logger.Error("Error reading user preferences", xpathe);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Error reading user preferences", e);
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }

            return readPreferences;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Gets the boolean value for the specified key in the preferences. 
        /// If value does not exists, will default to defaultValue.
        /// </summary>
        /// <param name="preferences">Preferences</param>
        /// <param name="key">Key for preference to get</param>
        /// <param name="defaultValue">Default value if key is not found</param>
        /// <returns>Boolean value for the key + defaulted to defaultValue</returns>
        public static bool GetBooleanValue(Dictionary<string, object> preferences, string key, bool defaultValue)
        {
            bool value = defaultValue;
            if (preferences.ContainsKey(key))
            {
                try
                {
                    // A value that is not a string or does not parse is logged, and defaultValue
                    // is kept.
                    value = bool.Parse(preferences[key] as string);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }

            return value;
        }

        /// <summary>
        /// Gets the integer value for the specified key in the preferences. 
        /// If value does not exists, will default to defaultValue.
        /// </summary>
        /// <param name="preferences">Preferences</param>
        /// <param name="key">Key for preference to get</param>
        /// <param name="defaultValue">Default value if key is not found</param>
        /// <returns>Integer value for the key + defaulted to defaultValue</returns>
        public static int GetIntegerValue(Dictionary<string, object> preferences, string key, int defaultValue)
        {
            int value = defaultValue;
            if (preferences.ContainsKey(key))
            {
                try
                {
                    // A value that is not a string, is not a number or is outside Int32 range is
                    // logged, and defaultValue is kept.
                    value = Int32.Parse(preferences[key] as string);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }

            return value;
        }

        /// <summary>
        /// Gets the configured configuration root folder as specified in the app.config
        /// </summary>
        public static string ConfigRoot
        {
            get
            {
                // Worked out once per process and cached. The setting is compared
                // case-insensitively.
                if (configroot == null)
                {
                    string rootFolderType = CMSConfigurationSettings.GetConfigString("cms.appdata.location", string.Empty);

                    // Check our config is set for an exact location we use.
                    if (string.Compare(rootFolderType, "Local", true) == 0)
                    {
                        configroot = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    }
                    else if (string.Compare(rootFolderType, "Roaming", true) == 0)
                    {
                        configroot = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    }
                    else if (string.Compare(rootFolderType, "Common", true) == 0)
                    {
                        configroot = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    }
                    else if (string.IsNullOrWhiteSpace(rootFolderType))
                    { // Not Specified
                        // Use LocalApplicationData if the client folder exists
                        // In most cases if a client install is done and then user settings created for us to use local data instead of roaming it's probably a bad thing to roam the settings
                        string localDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        string localClientFolder = (string.Format("{0}{1}", localDataFolder, ClientPath));
                        if (System.IO.Directory.Exists(localClientFolder))
                        { // use local folder
                            configroot = localDataFolder;
                        }
                        else
                        {
                            configroot = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        }
                    }
                    else
                    {
                        // In this case the configuration is set with a specific path so use that
                        configroot = rootFolderType;
                    }
                }
                return configroot;
            }
        }

        /// <summary>
        /// The relative URL for the client from the configuration RootPath
        /// </summary>
        public static string ClientPath
        {
            get
            {
                if (clientpath == null)
                {
                    clientpath = CMSConfigurationSettings.GetConfigString("cms.client.path", @"\Jalravel\TalneVia\Client\");
                    // A trailing separator is ensured so a file name can be appended directly:
                    // "\A\Client" becomes "\A\Client\".
                    if (!clientpath.EndsWith(@"\"))
                    {
                        clientpath += @"\";
                    }
                }
                return clientpath;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create the configuration file and set up the path for it.
        /// If it already exists chech if it's corrupted, if thats the case replace it
        /// For now will generate a configuration file if it doesn't exist already
        /// </summary>
        private void SetUpConfigFile()
        {
            // Errors are logged and not rethrown. configFileName may then stay empty; later loads
            // fail, and the save and read methods catch and log that.
            try
            {
                string root = ConfigRoot;
                string storeLocation = (string.Format("{0}{1}", ConfigRoot, ClientPath));

                if (!System.IO.Directory.Exists(storeLocation))
                {
                    System.IO.Directory.CreateDirectory(storeLocation);
                }

                if (!System.IO.File.Exists(string.Format("{0}{1}", storeLocation, OE_USER_PREFERENCES)))
                {
                    // CreateConfigFile builds the same path as storeLocation from root, ClientPath
                    // and the file name.
                    CreateConfigFile(root);
                }

                //If already existing check if it's not corrupted, if it is create a new file
                configFileName = (string.Format("{0}{1}", storeLocation, OE_USER_PREFERENCES));

                // Only well-formedness is checked. A malformed file is replaced by an empty one,
                // and all stored preferences are lost.
                if (!CheckForValidXml(configFileName))
                {
                    File.Delete(configFileName);
                    CreateConfigFile(root);
                }
            }
            catch (IOException ioe)
            {
                CMSLogger.Logger.Warn("Unable to set up user preferences config file", ioe);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Unable to set up user preferences config file", e);
            }
        }

        /// <summary>
        /// Checks if the XML file is a valid one
        /// </summary>
        /// <param name="fullPath">Full path of the file to check</param>
        /// <returns></returns>
        private bool CheckForValidXml(string fullPath)
        {
            bool valid = false;

            try
            {
                XmlDocument document = new XmlDocument();
                // Other exceptions, such as access denied, are not caught here and reach
                // SetUpConfigFile.
                document.Load(fullPath);

                valid = true;
            }
            catch (XmlException)
            { }
            catch (IOException)
            { }

            return valid;
        }

        /// <summary>
        /// Create the OEUserPreferences.config file storing user preferences / settings
        /// </summary>
        /// <param name="appDataPath">Base path to create the file</param>
        private void CreateConfigFile(string appDataPath)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rootNode = doc.CreateElement("Configuration");
            XmlElement preferenceSettings = doc.CreateElement("PreferenceSettings");
            XmlProcessingInstruction xmlProcessingInstruction =
                 doc.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8'");

            // The XML declaration is appended before the root element because it must come first
            // in the document.
            doc.AppendChild(xmlProcessingInstruction);
            rootNode.AppendChild(preferenceSettings);
            doc.AppendChild(rootNode);

            // Any existing file at this path is overwritten with an empty PreferenceSettings
            // element.
            doc.Save(string.Format("{0}{1}{2}", appDataPath, ClientPath, OE_USER_PREFERENCES));
        }

        /// <summary>
        /// Matches lone low or high surrogates, control characters other than tab, line feed and
        /// carriage return, DEL, the C1 range, U+FEFF, U+FFFE and U+FFFF. A match exceeding the
        /// configured timeout throws.
        /// </summary>
        private static Regex _invalidXMLChars = new Regex(@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]",
            RegexOptions.Compiled,
            CMSConfigurationSettings.RegexTimeout);

        /// <summary>
        /// remove any invalid control characters from the test string this is primarily for use with updating the preference XML file on save
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RemoveInvalidXMLChars(string text)
        {
            // Null and empty both become the empty string, so they address the same key.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // first remove any control characters, then encoding the result so it will be xml safe. 
            return System.Security.SecurityElement.Escape(_invalidXMLChars.Replace(text, string.Empty));
        }

        /// <summary>
        /// Reverses the entity encoding applied by RemoveInvalidXMLChars to stored text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string UnescapeXMLChars(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        #endregion
    }
}
