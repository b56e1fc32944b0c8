/*
 * An unchangeable record of one property change: its name, its type, and the values before and
 * after, all set once in the constructor.
 */
using System;

namespace LANBEREX.Infrastructure.Interface
{
    public class PropertyChange
    {
        public PropertyChange(string propertyName, Type type, object original, object current)
        {
            this.PropertyName = propertyName;
            this.Type = type;
            this.OriginalValue = original;
            this.CurrentValue = current;
        }

        public string PropertyName { get; private set; }

        public Type Type { get; private set; }

        public object OriginalValue { get; private set; }

        public object CurrentValue { get; private set; }
    }
}
