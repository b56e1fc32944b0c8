/*
 * The nullable flag allows three states: true, false or null.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class DisbursementCategorySearchCriteria
    {
        [DataMember]
        public Nullable<bool> IncludeDeleted { get; set; }
    }
}
