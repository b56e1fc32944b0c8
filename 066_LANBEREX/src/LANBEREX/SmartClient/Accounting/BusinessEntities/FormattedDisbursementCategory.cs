/*
 * Wraps a disbursement category for display, showing its name with the code in brackets before it
 * when a code exists.
 */
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedDisbursementCategory : DisbursementCategoryDecorator
    {
        #region Constructors

        public FormattedDisbursementCategory(DisbursementCategory inner)
            : base(inner)
        {

        }

        #endregion

        public override string ToString()
        {
            // Example: code "TRV" and name "Travel" give "(TRV) Travel"; a null code gives just
            // "Travel".
            return (DisbursementCategoryCode == null ? "" : "(" + DisbursementCategoryCode + ") ") + DisbursementCategoryName;
        }
    }
}
