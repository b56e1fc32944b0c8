/*
 * Converts RateSetRequestData to JSON and back via a single instance. Non-matching input to
 * Serialize yields an empty string. Deserialize returns a fresh RateSetRequestData, with IsClient
 * false and both IDs null, when the text is empty, whitespace or invalid.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestRateSetFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestRateSetFactory Instance { get { return instance; } }
        static ActivityRequestRateSetFactory instance = new ActivityRequestRateSetFactory();

        private ActivityRequestRateSetFactory() { }

        public string Serialize(object data)
        {
            // Example: passing a DebtorPlanRequestData here returns "", and reading "" back gives
            // an empty RateSetRequestData, so the original values are lost.
            var rateSetRequestData = data as RateSetRequestData;

            if (rateSetRequestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(rateSetRequestData);
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new RateSetRequestData();
            }

            try
            {
                return JsonConvert.DeserializeObject<RateSetRequestData>(data);
            }
            catch
            {
                return new RateSetRequestData();
            }
        }
    }
}
