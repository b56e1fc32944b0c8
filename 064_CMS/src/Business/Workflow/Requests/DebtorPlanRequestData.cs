/*
 * Holds the client and debtor plan IDs for a debtor plan request, plus DebtorPlanAggregate, a
 * named plan whose text form is its name. The parameterless constructor leaves both IDs null and
 * is the one Json.NET uses when reading.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DebtorPlanRequestData
    {
        public DebtorPlanRequestData() { }
        public DebtorPlanRequestData(long? clientID, long? debtorPlanID) 
        {
            ClientID = clientID;
            DebtorPlanID = debtorPlanID;
        }

        public long? ClientID { get; set; }
        public long? DebtorPlanID { get; set; }
    }

    [Serializable]
    public class DebtorPlanAggregate
    {
        public long? DebtorPlanID { get; set; }
        public string PlanName { get; set; }

        public override string ToString()
        {
            return PlanName;
        }
    }
}
