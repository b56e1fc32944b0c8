using System;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// represents the wrapper object for bindable enum data
    /// </summary>
    [Serializable]
    public abstract class EnumInfo 
    {
        public String Name { get; set; }
        public virtual String DisplayName { get; set; }
        public object InternalValue { get; set; }
        public virtual String Description { get; set; }

        public override String ToString()
        {
            // Falls back to Name when DisplayName is null, so binding lists still show something.
            return DisplayName ?? Name;
        }
    }
}
