/*
 * Maps LabelRequestData to JSON and back through one static instance. Output is empty text for
 * null or any other type. Input that is null, whitespace or malformed gives a new LabelRequestData
 * whose Labels is null and whose Action and Type are 0.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestLabelFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestLabelFactory Instance { get { return instance; } }
        static ActivityRequestLabelFactory instance = new ActivityRequestLabelFactory();

        private ActivityRequestLabelFactory() { }

        public string Serialize(object data)
        {
            var labelRequestData = data as LabelRequestData;

            if (labelRequestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(labelRequestData);
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new LabelRequestData();
            }

            try
            {
                // Json.NET fills members by name, and members missing from the text keep their
                // defaults, so {} yields ObjectID null and Labels null.
                return JsonConvert.DeserializeObject<LabelRequestData>(data);
            }
            catch
            {
                return new LabelRequestData();
            }
        }
    }
}
