/*
 * Turns DebtorPlanRequestData into JSON and back, through a single object reached via Instance.
 * Serialize returns an empty string unless it is given that type or a subclass. Deserialize
 * returns a new, empty request for blank or unreadable text, so callers get no exception from it.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDebtorPlanFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestDebtorPlanFactory Instance { get { return instance; } }
        static ActivityRequestDebtorPlanFactory instance = new ActivityRequestDebtorPlanFactory();

        private ActivityRequestDebtorPlanFactory() { }

        public string Serialize(object data)
        {
            var debtorPlanRequestData = data as DebtorPlanRequestData;

            if (debtorPlanRequestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(debtorPlanRequestData);
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new DebtorPlanRequestData();
            }

            try
            {
                // The text null parses without error, so it comes back as null instead of a new
                // DebtorPlanRequestData.
                return JsonConvert.DeserializeObject<DebtorPlanRequestData>(data);
            }
            catch
            {
                return new DebtorPlanRequestData();
            }
        }
    }


}
