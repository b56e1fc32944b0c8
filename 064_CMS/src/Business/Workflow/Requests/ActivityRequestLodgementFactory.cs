/*
 * Reads and writes LodgementRequestData as JSON, with Instance as the only object of the class. A
 * failed or empty read returns a new LodgementRequestData whose text fields are all empty strings,
 * so later code sees blanks rather than null.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestLodgementFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestLodgementFactory Instance { get { return instance; } }
        static ActivityRequestLodgementFactory instance = new ActivityRequestLodgementFactory();

        private ActivityRequestLodgementFactory() { }

        public string Serialize(object data)
        {
            var requestData = data as LodgementRequestData;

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
                return new LodgementRequestData();
            }

            // Every exception from parsing is caught here, so a malformed payload looks the same
            // to callers as an empty one.
            try
            {
                return JsonConvert.DeserializeObject<LodgementRequestData>(data);
            }
            catch
            {
                return new LodgementRequestData();
            }
        }
    }
}
