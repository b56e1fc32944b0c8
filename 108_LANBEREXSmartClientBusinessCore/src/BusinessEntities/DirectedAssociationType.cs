/*
 * Wraps an association type with a direction flag so one type can be shown by either its forward
 * or its reverse name. The flag is fixed at construction and picks the name used by ToString and
 * by the string conversion in the IConvertible section. Equality and hashing go by the association
 * type ID, and direction counts only when this instance has a reverse name.
 */
using LANBEREX.Infrastructure.Domain;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    public class DirectedAssociationType : FormattedAssociationType, IConvertible
    {
        /// <summary>
        /// Serialized with the data contract next to the wrapped type; only the constructor assigns
        /// it.
        /// </summary>
        [DataMember]
        private bool isReverse;

        /// <summary>
        /// Builds a bare AssociationType that carries only the ID; no names are set on it here.
        /// </summary>
        public DirectedAssociationType(long associationTypeID, bool isReverse)
            : this(new AssociationType { AssociationTypeID = associationTypeID }, isReverse)
        {
        }

        /// <summary>
        /// Only ForwardName is set, so with isReverse true the display name comes from ReverseName,
        /// which this constructor does not fill.
        /// </summary>
        public DirectedAssociationType(long associationTypeID, string associationName, bool isReverse)
            : this(new AssociationType { AssociationTypeID = associationTypeID, ForwardName = associationName }, isReverse)
        {
        }

        /// <summary>
        /// Always forward and with no ID set, so the display name is the given name.
        /// </summary>
        public DirectedAssociationType(string associationName)
            : this(new AssociationType { ForwardName = associationName }, false)
        {
        }

        public DirectedAssociationType(AssociationType inner, bool isReverse)
            : base(inner)
        {
            this.isReverse = isReverse;
        }

        public virtual bool IsReverse
        {
            get { return isReverse; }
        }

        public virtual string DirectedDisplayName
        {
            // Example: with ForwardName "Parent of" and ReverseName "Child of", a reverse instance
            // shows "Child of" and a forward one "Parent of".
            get { return isReverse ? base.ReverseName : base.ForwardName; }
        }

        public override string ToString()
        {
            return DirectedDisplayName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // obj must be exactly DirectedAssociationType, so an instance of any subclass passed
            // in is never equal.
            if (obj.GetType() != typeof(DirectedAssociationType)) return false;
            var that = (DirectedAssociationType)obj;
            // Only this instance's ReverseName is checked: if it is null, ID 7 forward equals ID 7
            // reverse; if it is set, the two differ.
            return (ReverseName == null || isReverse == that.isReverse) && AssociationTypeID == that.AssociationTypeID;
        }

        /// <summary>
        /// Hashes on the ID alone, so objects that are equal regardless of direction share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return AssociationTypeID.GetHashCode();
        }

        #region IConvertible Members

        /// <summary>
        /// Reports String so conversion code treats the value as text.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.String;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            // Goes through ToType so the text matches DirectedDisplayName; the provider is not
            // used.
            return (string)((IConvertible)this).ToType(typeof(string), provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            // String is the only supported target; any other type throws NotImplementedException,
            // as does every other conversion method here except GetTypeCode and ToString.
            if (conversionType == typeof(String)) return DirectedDisplayName;
            throw new NotImplementedException();
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
