using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedEmployeeBillingGrade : EmployeeBillingGradeDecorator
    {
        public FormattedEmployeeBillingGrade(EmployeeBillingGrade inner)
            : base(inner)
        {
            // Keeps the wrapped grade in a public property that ToString reads from.
            EmployeeBillingGrade = inner;
        }

        /// <summary>
        /// Holds a reference to the inner employee billing grade.
        /// </summary>
        public EmployeeBillingGrade EmployeeBillingGrade { get; set; }

        /// <summary>
        /// Return the billing grade name.
        /// </summary>
        public override string ToString()
        {
            // Returns an empty string for a missing grade name, but throws if the property or its
            // BillingGrade is null.
            return EmployeeBillingGrade.BillingGrade.BillingGradeName ?? "";
        }
    }
}
