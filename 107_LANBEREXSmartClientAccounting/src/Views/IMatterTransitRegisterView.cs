/*
 * Contract for a matter transit register view. The matter, and the transit entries with a decimal
 * balance, are pushed in by separate UpdateView overloads.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterTransitRegisterView
    {
        void UpdateView(IList<FormattedTransitEntry> transitEntries, decimal balance);
        void UpdateView(FormattedMatter matter);
    }
}
