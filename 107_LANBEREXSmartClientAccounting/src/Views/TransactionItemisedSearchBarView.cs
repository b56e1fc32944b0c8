using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The prescribed transactions' search bar: the keyword that the transaction list searches
    /// across journals, sent as transaction criteria.
    /// </summary>
    [SmartPart]
    public class TransactionItemisedSearchBarView : SearchBarView
    {
        public override SearchCriteria SearchCriteria
        {
            get { return new TransactionSearchCriteria(); }
        }
    }
}
