/*
 * Turns permissions request data into JSON text and back through one shared instance. Serialize
 * and Deserialize work as a pair: anything Serialize cannot handle becomes an empty string, and
 * Deserialize turns that back into a fresh, empty PermissionsRequestData.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Serializes and deserializes permissions request data as JSON.
    /// </summary>
    [Serializable]
    public class ActivityRequestPermissionsFactory : IActivityRequestDataFactory
    {
        /// <summary>
        /// Created once when the type is initialised; the private constructor means Instance is the
        /// only way to get a factory.
        /// </summary>
        private static ActivityRequestPermissionsFactory instance = new ActivityRequestPermissionsFactory();

        /// <summary>
        /// Gets the single instance of the factory.
        /// </summary>
        public static ActivityRequestPermissionsFactory Instance
        {
            get
            {
                return instance;
            }
        }

        private ActivityRequestPermissionsFactory()
        {
        }

        public string Serialize(object data)
        {
            PermissionsRequestData requestData = data as PermissionsRequestData;
            // Both null and any other type end up here, because the as-cast yields null for them.
            if (requestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(requestData);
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
                // Malformed JSON is swallowed and gives an empty object instead of an exception.
                return new PermissionsRequestData();
            }
        }
    }
}
