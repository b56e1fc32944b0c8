/*
 * Gives the disbursement decorator a parameterless data-contract form by wrapping a newly created
 * Disbursement.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedDisbursementDecorator : DisbursementDecorator
    {
        public FormattedDisbursementDecorator()
            : base(new Disbursement())
        { }
    }
}
