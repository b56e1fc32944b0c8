/*
 * Identifies a summary by account and optional cost centre. Value equality lets two separately
 * built keys with the same pair match in hashed collections.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class AccountSummaryKey
    {
        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public Nullable<long> CostCentreID { get; set; }

        #region object overrides

        /// <summary>
        /// Two null cost centres count as equal, but null against any value does not. A subclass
        /// instance can also pass the type check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if(!(obj is AccountSummaryKey))
            {
                return false;
            }

            AccountSummaryKey cast = (AccountSummaryKey)obj;
            
            if (AccountID == cast.AccountID
                && CostCentreID == cast.CostCentreID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null cost centre hashes as 0, so AccountID 5 with null and AccountID 5 with 0 share a
        /// hash even though Equals is false. Don't change a key while it is stored in a hashed
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.AccountID.GetHashCode() ^ this.CostCentreID.GetValueOrDefault().GetHashCode();
        }

        #endregion



    }
}
