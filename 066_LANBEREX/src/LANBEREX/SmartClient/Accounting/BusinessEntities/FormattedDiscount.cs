/*
 * Wraps a discount for display by its code, and also exposes the wrapped discount through a
 * serialized property.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedDiscount : DiscountDecorator
    {
        #region Constructors

        public FormattedDiscount(Discount inner)
            : base(inner)
        {
            // The public property starts as the same object that was passed to the base decorator.
            Discount = inner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Part of the data contract, so the wrapped discount is serialized together with the
        /// wrapper.
        /// </summary>
        [DataMember]
        public Discount Discount { get; set; }

        #endregion

        #region Object overrides

        /// <summary>
        /// Display the discount's code.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DiscountCode;
        }

        #endregion
    }
}
