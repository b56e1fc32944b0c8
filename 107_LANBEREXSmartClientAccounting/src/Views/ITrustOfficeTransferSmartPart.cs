/*
 * Contract for an embedded transfer part. It raises an event carrying a decimal total and returns
 * a transfer target on request.
 */
using System;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustOfficeTransferSmartPart
    {
        event EventHandler<LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<Decimal>> TotalAmountChanged;
        TransferTarget GetTransferTarget();
    }
}
