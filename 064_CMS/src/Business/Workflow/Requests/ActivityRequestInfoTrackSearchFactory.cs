/*
 * Serializes TimeEntryRequestData to JSON text and rebuilds it from JSON, as one shared object.
 * Instead of throwing, both methods answer with a default: an empty string from Serialize, or a
 * new TimeEntryRequestData from Deserialize.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestInfoTrackSearchFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestInfoTrackSearchFactory Instance { get { return instance; } }
        static ActivityRequestInfoTrackSearchFactory instance = new ActivityRequestInfoTrackSearchFactory();

        private ActivityRequestInfoTrackSearchFactory() { }

        public string Serialize(object data)
        {
            // Only a TimeEntryRequestData, or a subclass, passes this cast; anything else, null
            // included, falls to the empty-string return.
            var requestData = data as TimeEntryRequestData;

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
                return new TimeEntryRequestData();
            }

            try
            {
                return JsonConvert.DeserializeObject<TimeEntryRequestData>(data);
            }
            catch
            {
                return new TimeEntryRequestData();
            }
        }
    }
}
