/*
 * Singleton converter between NewFolderActivityRequestData and its folder name: Serialize writes
 * the name alone, and Deserialize wraps any string, including null or empty, as the name.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestNewFolderFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestNewFolderFactory instance = new ActivityRequestNewFolderFactory();
        public static ActivityRequestNewFolderFactory Instance
        {
            get { return instance; }
        }

        private const string dataformat = "{0}";
        private ActivityRequestNewFolderFactory()
        {
        }

        /// <summary>
        /// Null or another type gives an empty string; a null FolderName also formats to an empty
        /// string, because string.Format writes null arguments as empty.
        /// </summary>
        public string Serialize(object data)
        {
            NewFolderActivityRequestData d = data as NewFolderActivityRequestData;
            if (d == null)
            {
                return string.Empty;
            }
            return string.Format(dataformat, d.FolderName);
        }

        public object Deserialize(string data)
        {
            NewFolderActivityRequestData d = new NewFolderActivityRequestData();
            d.FolderName = data;
            return d;
        }
    }
}
