/*
 * Wraps a PaymentMethod and adds a display name for its type.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIPaymentMethod : PaymentMethodDecorator
    {
        public UIPaymentMethod(PaymentMethod inner)
            : base(inner)
        {
        }

        public string PaymentMethodTypeName
        {
            // The stored value is cast to the PaymentMethodType enum before
            // EnumUtils.GetDisplayName is asked for its name.
            get { return EnumUtils.GetDisplayName((LANBEREX.Accounting.Interface.Constants.PaymentMethodType)PaymentMethodType); }
        }
    }
}
