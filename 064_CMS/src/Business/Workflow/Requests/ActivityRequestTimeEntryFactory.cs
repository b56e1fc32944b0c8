/*
 * Serializes TimeEntryRequestData to JSON and restores it, using one object shared through
 * Instance. Blank or unparseable text produces a new TimeEntryRequestData with empty Narration,
 * FileNote and EntryType, Finalised true, Rate 0 and a zero Duration.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestTimeEntryFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestTimeEntryFactory Instance { get { return instance; } }
        static ActivityRequestTimeEntryFactory instance = new ActivityRequestTimeEntryFactory();

        private ActivityRequestTimeEntryFactory() { }

        public string Serialize(object data)
        {
            var requestData = data as TimeEntryRequestData;

            if (requestData == null)
            {
                return string.Empty;
            }

            // Public fields such as Narration and Duration are written alongside the properties,
            // since Json.NET includes public fields by default.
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
