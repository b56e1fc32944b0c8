/*
 * Decorates a BillingGrade for data-contract use and keeps the wrapped grade in its own settable
 * BillingGrade property. ToString returns BillingGradeName, so lists and bound controls show the
 * grade's name.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedBillingGrade : BillingGradeDecorator
    {
        public FormattedBillingGrade(BillingGrade inner) : base(inner)
        {
            BillingGrade = inner;
        }
        public BillingGrade BillingGrade { get; set; }

        public override string ToString()
        {
            return BillingGradeName;
        }
    }
}
