/*
 * Handles PermissionsRequestData as JSON through a singleton. Serialize gives an empty string for
 * a null or differently typed argument. Deserialize gives a new PermissionsRequestData, with
 * SecurityEntity and Details null, whenever the text is blank or cannot be parsed.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestPermissionsFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestPermissionsFactory Instance { get { return instance; } }
        /// <summary>
        /// The static initializer builds the one instance before Instance is first read, and the
        /// private constructor below keeps other code from making more.
        /// </summary>
        static ActivityRequestPermissionsFactory instance = new ActivityRequestPermissionsFactory();

        private ActivityRequestPermissionsFactory() { }

        public string Serialize(object data)
        {
            var permissionsRequestData = data as PermissionsRequestData;

            if (permissionsRequestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(permissionsRequestData);
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new PermissionsRequestData();
            }

            try
            {
                return JsonConvert.DeserializeObject<PermissionsRequestData>(data);
            }
            catch
            {
                return new PermissionsRequestData();
            }
        }
    }

}
