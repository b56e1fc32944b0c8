/*
 * Extends EnumInfo for DisbursementCategoryType. Value casts the stored InternalValue to short
 * through the enum, and CategoryTypes lists each member's display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.Accounting
{
    public class DisbursementCategoryTypeInfo : EnumInfo
    {
        public short Value => (short) (DisbursementCategoryType) InternalValue;

        /// <summary>
        /// Rebuilt on every read, in the order Enum.GetValues returns, which is sorted by
        /// underlying value.
        /// </summary>
        public static List<string> CategoryTypes => (from DisbursementCategoryType t
            in Enum.GetValues(typeof(DisbursementCategoryType))
                                                     select t.GetDisplayName()).ToList();
    }
}
