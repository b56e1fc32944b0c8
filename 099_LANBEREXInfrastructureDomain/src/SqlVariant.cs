/*
 * SqlVariant keeps one value of a few supported types in separate nullable fields, one per kind,
 * so it can be stored and serialized without a single polymorphic field. Callers normally use
 * Value: its setter clears all five fields and fills the one matching the runtime type, and its
 * getter returns the first field that is not null. Wrap builds an instance from any value, and
 * ToString renders it, with a dash when nothing is set.
 */
#region --- Using ---
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Stores a Value type to be persisted on a SQL backend.
    /// </summary>
    [DataContract]
    public class SqlVariant
    {
        #region --- Persisted Properties ---
        [DataMember]
        public string StringValue { get; set; }
        [DataMember]
        public bool? BooleanValue { get; set; }
        [DataMember]
        public DateTime? DateTimeValue { get; set; }
        [DataMember]
        public long? IntegerValue { get; set; }
        [DataMember]
        public decimal? DecimalValue { get; set; }
        #endregion

        public SqlVariant()
        {
        }

        /// <summary>
        /// Encapsulates the actual Value and automatically sets the appropriate sql column value.
        /// </summary>
        public object Value
        {
            // Checks fields in the order string, bool, DateTime, decimal, long; if several were
            // set directly, the earlier one wins.
            get { return StringValue ?? (object)BooleanValue ?? (object)DateTimeValue ?? (object)DecimalValue ?? IntegerValue; }
            set
            {
                // Initialise
                if (value == null)
                {
                    StringValue     = null;
                    BooleanValue    = null;
                    DateTimeValue   = null;
                    IntegerValue    = null;
                    DecimalValue    = null;

                    return;
                }

                // Each branch first assigns Value = null, which re-enters this setter to clear
                // every field, so only one field is non-null afterwards.
                if (value is string)
                {
                    // Store string
                    Value = null;
                    StringValue = (string)value;
                }
                else if (value is bool?)
                {
                    // Store boolean
                    Value = null;
                    BooleanValue = (bool?)value;
                }
                else if (value is DateTime?)
                {
                    // Store date/time
                    Value = null;
                    DateTimeValue = (DateTime?)value;
                }
                else if (value is long?)
                {
                    // Store long 
                    Value = null;
                    IntegerValue = (long?)value;
                }
                else if (value is int?)
                {
                    // Store int
                    Value = null;
                    IntegerValue = (int?)value;
                }
                else if (value is decimal?)
                {
                    // Store decimal
                    Value = null;
                    DecimalValue = (decimal?)value;
                }
                else
                {
                    // Any other type, such as double, float, short or Guid, throws before any
                    // field is cleared, so the previous value stays.
                    throw new NotImplementedException(); // Unhandled type!
                }
            }
        }

        public override string ToString()
        {
            if (Value != null)
                return Value.ToString();

            return "-";
        }

        /// <summary>
        /// Boxes value and passes it to the Value setter, so a null reference clears all fields and
        /// an unsupported T throws.
        /// </summary>
        public static SqlVariant Wrap<T>(T value)
        {
            return new SqlVariant { Value = value };
        }
    }
}
