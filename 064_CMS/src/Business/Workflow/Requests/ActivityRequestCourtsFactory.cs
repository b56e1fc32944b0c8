/*
 * Converts CourtsRequestData to and from JSON text through one shared instance. Serialize yields
 * an empty string for any other object, and Deserialize falls back to a fresh default object
 * whenever the text is blank or does not parse.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestCourtsFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestCourtsFactory Instance { get { return instance; } }
        /// <summary>
        /// Created once when the type is first used, and the constructor is private, so Instance is
        /// the only way to reach an object of this class.
        /// </summary>
        static ActivityRequestCourtsFactory instance = new ActivityRequestCourtsFactory();

        private ActivityRequestCourtsFactory() { }

        public string Serialize(object data)
        {
            var requestData = data as CourtsRequestData;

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
                return new CourtsRequestData();
            }

            try
            {
                return JsonConvert.DeserializeObject<CourtsRequestData>(data);
            }
            catch
            {
                return new CourtsRequestData();
            }
        }
    }
}
