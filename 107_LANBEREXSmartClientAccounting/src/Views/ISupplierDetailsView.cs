/*
 * Contract for a supplier details view that only receives the payment method lookup.
 */
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ISupplierDetailsView
    {
        void UpdateLookUp(IList<UIPaymentMethod> paymentMethods);
    }
}
