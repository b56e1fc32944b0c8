namespace LANBEREX.Infrastructure.Domain.DataTypes
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A generic data type that represents a monetary amount.
    /// </summary>
    [DataContract]
    public class Amount : IConvertible, IEquatable<Amount>, IComparable<Amount>
    {
        /// <summary>
        /// Shared mutable-reference field; it can be reassigned, but its instances cannot change
        /// because the setters are private. Adding to it always returns a new Amount.
        /// </summary>
        public static Amount Zero = new Amount();

        public Amount()
        {
        }

        public Amount(decimal value)
        {
            Value = value;
        }

        /// <summary>
        /// Value is net and Tax sits apart, so Total is derived. For example, new Amount(100m, 15m)
        /// gives Total 115.
        /// </summary>
        public Amount(decimal value, decimal tax)
        {
            Value = value;
            Tax = tax;
        }

        /// <summary>
        /// The net amount, excluding tax.
        /// </summary>
        [DataMember]
        public decimal Value { get; private set; }

        /// <summary>
        /// The Tax amount.
        /// </summary>
        [DataMember]
        public decimal Tax { get; private set; }

        /// <summary>
        /// Total is not a DataMember, so it is recomputed after deserialisation rather than stored.
        /// </summary>
        public decimal Total
        {
            get { return Value + Tax; }
        }

        #region Support IConvertable

        /// <summary>
        /// TypeCode.Object tells Convert not to treat this as a primitive, so it goes through the
        /// explicit conversions below.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.Object;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        /// <summary>
        /// Integer conversions use Total, inclusive of tax, and Convert rounds to nearest even: 2.5
        /// gives 2, 3.5 gives 4. Out-of-range totals throw OverflowException.
        /// </summary>
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(Total);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(Total);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(Total);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(Total);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        /// <summary>
        /// Only the decimal conversion is lossless; it returns Total, not the net Value.
        /// </summary>
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Total;
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        #endregion

        #region Support for math operators

        /// <summary>
        /// Support negation of an amount
        /// </summary>
        public static Amount operator -(Amount a)
        {
            // Negates both parts, so subtraction below keeps Value and Tax separate: (100,15) -
            // (40,6) gives (60,9).
            return new Amount(-a.Value, -a.Tax);
        }

        /// <summary>
        /// Support subtraction of two amounts
        /// </summary>
        public static Amount operator -(Amount a, Amount b)
        {
            return a + -b;
        }

        /// <summary>
        /// Support addition of two amounts
        /// </summary>
        public static Amount operator +(Amount a, Amount b)
        {
            // A null operand throws NullReferenceException; there is no null handling in the
            // operators.
            return new Amount(a.Value + b.Value, a.Tax + b.Tax);
        }

        #endregion

        /// <summary>
        /// Support comparison of the total amount
        /// </summary>
        public int CompareTo(Amount other)
        {
            // Compares Total only, so (100,15) and (115,0) compare as 0 but are not Equals.
            // Ordering and equality therefore disagree. A null other throws.
            return Total.CompareTo(other.Total);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(Amount other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality needs both parts to match separately, not just the totals.
            return other.Tax == Tax
                && other.Value == Value;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var a = obj as Amount;
            if (a is null)
            {
                return false;
            }

            return Equals(a);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            var result = Value.GetHashCode();
            var result2 = Tax.GetHashCode();

            // XOR of the part hashes means swapping Value and Tax gives the same hash, and equal
            // parts hash to 0. Decimal hashes ignore trailing zeros, which fits decimal equality
            // (1.0 equals 1).
            return result ^ result2;
        }
    }
}
