/*
 * Holds matter search filters for the UI and converts them to and from the service-side
 * MatterSearchCriteria. The service type groups matter-number and open-date bounds into Range
 * values. This class keeps each bound as a separate nullable property, so the constructor splits
 * the ranges and GetServiceCriteria joins them back. MatterSearchCriteriaNames and
 * MatterSearchCriteriaEnumInfo supply a named criterion constant and a string-valued EnumInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities
{
    [DataContract]
    public class UIMatterSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// A new blank search shows only in-progress matters unless the caller changes
        /// MatterStatuses.
        /// </summary>
        public UIMatterSearchCriteria()
        {
            this.MatterStatuses = new MatterStatusType[1] { MatterStatusType.InProgress };
        }

        /// <summary>
        /// Copies a service criteria object into UI form. Unlike the default constructor, it does
        /// not apply the in-progress default: the statuses are taken exactly as given, including
        /// null.
        /// </summary>
        public UIMatterSearchCriteria(MatterSearchCriteria criteria)
        {
            this.ActingPersonID = criteria.ActingEmployeeID;
            this.ClientID = criteria.ClientID;
            this.ClientName = criteria.ClientName;
            this.DivisionID = criteria.DivisionID;
            this.EmployeeID = criteria.EmployeeID;
            this.MatterCategories = criteria.MatterCategories;
            this.MatterID = criteria.MatterID;
            this.MatterIDs = criteria.MatterIDs;
            this.MatterNumber = criteria.MatterNumber;
            // A missing range sets both bounds to null. For example, a range with Min "100" and
            // Max null gives MatterNumberMin "100" and MatterNumberMax null.
            this.MatterNumberMax = criteria.MatterNumberRange.HasValue ? criteria.MatterNumberRange.Value.Max : null;
            this.MatterNumberMin = criteria.MatterNumberRange.HasValue ? criteria.MatterNumberRange.Value.Min : null;
            this.MatterStatuses = criteria.MatterStatuses;
            this.MatterType = criteria.MatterType;
            this.OpenedOnMax = criteria.OpenPeriod.HasValue ? criteria.OpenPeriod.Value.Max : null;
            this.OpenedOnMin = criteria.OpenPeriod.HasValue ? criteria.OpenPeriod.Value.Min : null;
            this.ResponsiblePersonID = criteria.ResponsibleEmployeeID;
            this.Keyword = criteria.Keywords;
            this.ClientCreditRating = criteria.ClientCreditRating;
        }

        #region Krypton
        #region properties

        [DataMember]
        public long? DivisionID
        {
            get;
            set;
        }

        [DataMember]
        public string ClientName
        {
            get;
            set;
        }

        [DataMember]
        public long? ClientID
        {
            get;
            set;
        }

        [DataMember]
        public string MatterNumber
        {
            get;
            set;
        }

        [DataMember]
        public string MatterNumberMin
        {
            get;
            set;
        }

        [DataMember]
        public string MatterNumberMax
        {
            get;
            set;
        }

        [DataMember]
        public string[] MatterCategories
        {
            get;
            set;
        }

        [DataMember]
        public string MatterType
        {
            get;
            set;
        }

        [DataMember]
        public long? MatterID
        {
            get;
            set;
        }

        [DataMember]
        public long[] MatterIDs
        {
            get;
            set;
        }

        [DataMember]
        public long? EmployeeID
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? OpenedOnMin
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? OpenedOnMax
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as an IList so the UI can edit it. GetServiceCriteria copies it to a new array,
        /// which leaves this list and the sent criteria separate.
        /// </summary>
        [DataMember]
        public IList<MatterStatusType> MatterStatuses
        {
            get;
            set;
        }

        [DataMember]
        public long? ActingPersonID
        {
            get;
            set;
        }

        [DataMember]
        public long? ResponsiblePersonID
        {
            get;
            set;
        }

        [DataMember]
        public string ClientCreditRating
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Builds the service criteria. A Range is created only when at least one bound is set, and
        /// a missing bound stays null inside it. For example, MatterNumberMin "100" with no max
        /// gives Range("100", null), while both bounds null gives no MatterNumberRange at all; the
        /// open-date period works the same way. A null status list stays null instead of becoming
        /// an empty array.
        /// </summary>
        public MatterSearchCriteria GetServiceCriteria()
        {
            MatterSearchCriteria criteria = new MatterSearchCriteria
            {
                ClientID = this.ClientID,
                MatterNumber = this.MatterNumber,
                ClientName = this.ClientName,
                MatterID = this.MatterID,
                MatterIDs = this.MatterIDs,
                Keywords = this.Keyword,
                EmployeeID = this.EmployeeID,
                MatterCategories = this.MatterCategories,
                MatterStatuses = this.MatterStatuses == null ? null : this.MatterStatuses.ToArray(),
                MatterType = this.MatterType,
                DivisionID = this.DivisionID,
                ResponsibleEmployeeID = this.ResponsiblePersonID,
                ActingEmployeeID = this.ActingPersonID,
                MatterNumberRange = (MatterNumberMin == null && MatterNumberMax == null) ? null : new Range<string>(MatterNumberMin, MatterNumberMax),
                OpenPeriod = (OpenedOnMin == null && OpenedOnMax == null) ? null : new Range<DateTime?>((OpenedOnMin.HasValue ? OpenedOnMin.Value : null),
                                                                                                        (OpenedOnMax.HasValue ? OpenedOnMax.Value:null)),
                ClientCreditRating = this.ClientCreditRating
            };
            return criteria;
        }
        #endregion
    }

    /// <summary>
    /// Names the matter-category criterion. Its attribute attaches the display text "Matter
    /// category" to the constant.
    /// </summary>
    public class MatterSearchCriteriaNames
    {
        [LANBEREX.Infrastructure.Interface.EnumInfoAttribute("Matter category")]
        public const string Category = "Category";       
    }

    /// <summary>
    /// An EnumInfo whose underlying value is a string. Value casts InternalValue, so a non-string
    /// value would throw on access.
    /// </summary>
    public class MatterSearchCriteriaEnumInfo : LANBEREX.Infrastructure.Interface.EnumInfo
    {
        public string Value
        {
            get
            {
                return (string)this.InternalValue;
            }
        }
    }
}
