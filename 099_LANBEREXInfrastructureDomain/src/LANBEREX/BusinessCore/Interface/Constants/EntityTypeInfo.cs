using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Entity type info wrapper class for MVVM purposes
    /// </summary>
    public class EntityTypeInfo : EnumInfo
    {
        /// <summary>
        /// Unboxes as EntityType before narrowing. InternalValue must hold that enum, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public new short Value
        {
            get { return (short)(EntityType) InternalValue; }
        }
    }
}
