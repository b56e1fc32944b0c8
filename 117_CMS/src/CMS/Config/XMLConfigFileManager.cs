using System;
using System.Xml;
using System.IO;
using System.Text;

namespace CMS.Config
{
    /// <summary>
    /// Edits appSettings "add" entries of one XML file in memory; nothing reaches disk until Save
    /// is called.
    /// </summary>
    public class XMLConfigFileManager
    {
        #region Methods
        private XmlDocument xmlDoc = new XmlDocument();
        private string fileName = null;

        public XMLConfigFileManager(string xmlConfigFile)
        {
            xmlDoc.Load(xmlConfigFile);
            this.fileName = xmlConfigFile;
        }

        /// <summary>
        /// Checks for a key name
        /// </summary>
        /// <param name="strKey">the name of the key</param>
        /// <returns></returns>
        public bool KeyExists(string strKey)
        {
            // Throws a NullReferenceException if the file has no configuration/appSettings
            // element.
            XmlNode node = xmlDoc.SelectSingleNode("configuration/appSettings");
            foreach (XmlNode childNode in node)
            {
                if (childNode.Attributes == null)
                    continue;
                XmlAttribute attr = childNode.Attributes["key"];
                if (attr != null && attr.Value == strKey)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a setting value.
        /// </summary>
        /// <param name="strKey">The name of the key</param>
        /// <returns>the value of the key if found, empty string if not found</returns>
        public string GetValue(string strKey)
        {
            // Matches "add" elements with a key anywhere in the document, not only under
            // appSettings, and returns the first match in document order.
            string strXmlPath = "//add[@key]";
            XmlNodeList nodes = xmlDoc.SelectNodes(strXmlPath);
            foreach (XmlNode keyNode in nodes)
            {
                // A null key is compared as an empty string.
                if (keyNode.Attributes["key"].Value == (strKey ?? string.Empty))
                {
                    // Throws if the matching element has no value attribute.
                    return keyNode.Attributes["value"].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes a key in the configuration
        /// </summary>
        /// <param name="strKey">The key</param>
        public void DeleteKey(string strKey)
        {
            if (!this.KeyExists(strKey))
                throw new ArgumentNullException("Key", "<" + strKey + "> does not exist in the configuration. Update failed.");
            XmlNode node = xmlDoc.SelectSingleNode("configuration/appSettings");
            foreach (XmlNode childNode in node)
            {
                if (childNode.Attributes == null)
                    continue;
                XmlAttribute attr = childNode.Attributes["key"];
                if (attr != null && attr.Value == strKey)
                    node.RemoveChild(childNode);
            }
        }

        /// <summary>
        /// Update the value of an existing key
        /// </summary>
        /// <param name="strKey">The name of the key</param>
        /// <param name="newValue">The new value</param>
        public void UpdateKey(string strKey, string newValue)
        {
            // Acts as an upsert: a missing key is added instead of raising an error.
            if (!KeyExists(strKey))
                AddKey(strKey, newValue);
            else
            {
                XmlNode node = xmlDoc.SelectSingleNode("configuration/appSettings");
                foreach (XmlNode childNode in node)
                {
                    if (childNode.Attributes == null)
                        continue;
                    XmlAttribute attr = childNode.Attributes["key"];
                    if (attr != null && attr.Value == strKey)
                        childNode.Attributes["value"].Value = newValue;
                }
            }
        }

        /// <summary>
        /// Add a new key into the config file. if the key already exists then an exception is thrown
        /// </summary>
        /// <param name="strKey">The new key name</param>
        /// <param name="strValue">The key default value</param>
        public void AddKey(string strKey, string strValue)
        {
            XmlNode node = xmlDoc.SelectSingleNode("configuration/appSettings");
            try
            {
                // Duplicate keys are refused, so files written only through this class keep each
                // key unique.
                if (KeyExists(strKey))
                    throw new ArgumentException("Key name: <" + strKey + "> already exists in the configuration.");

                //adding the element
                XmlElement element = xmlDoc.CreateElement("add");
                //adding the key attribute
                XmlAttribute attrKey = xmlDoc.CreateAttribute("key");
                attrKey.Value = strKey;
                //adding the value attribute
                XmlAttribute attrValue = xmlDoc.CreateAttribute("value");
                attrValue.Value = strValue;
                //setting attributes to the element
                element.SetAttributeNode(attrKey);
                element.SetAttributeNode(attrValue);
                //adding the element
                node.AppendChild(element);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Save any made changes to the configuration file
        /// </summary>
        public void Save()
        {
            xmlDoc.Save(this.fileName);
        }

        /// <summary>
        /// Returns false without touching the file when it already exists, so existing settings are
        /// never overwritten.
        /// </summary>
        public static bool CreateNewConfigFile(string configFile)
        {
            if (File.Exists(configFile))
            {
                return false;
            }

            XmlTextWriter xmlWriter = null;

            try
            {
                // Writes UTF-16 with a byte-order mark.
                xmlWriter = new XmlTextWriter(configFile, Encoding.Unicode);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("configuration");
                xmlWriter.WriteStartElement("appSettings");
                // WriteFullEndElement writes an explicit closing tag, giving
                // "<appSettings></appSettings>" rather than a self-closing element.
                xmlWriter.WriteFullEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.Close();
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to create empty config file-" + configFile, e);
                // On failure the writer is not closed, so the file may be left partly written and
                // locked until finalisation.
                return false;
            }

            return true;
        }
        #endregion
    }

}
