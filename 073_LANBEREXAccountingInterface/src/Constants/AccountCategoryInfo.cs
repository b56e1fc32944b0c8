/*
 * Exposes the stored enum value as a 64-bit integer through Value, unboxing InternalValue straight
 * to Int64.
 */
using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public class AccountCategoryInfo : EnumInfo
    {
        public Int64 Value
        {
            get { return (Int64) InternalValue; }
        }
    }
}
