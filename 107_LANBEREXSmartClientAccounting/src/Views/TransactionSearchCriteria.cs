namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.SmartClient.Infrastructure.Interface;

    /// <summary>
    /// A collection of search criteria for finding transactions.
    /// </summary>
    public class TransactionSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// Gets or sets the Journal ID.
        /// </summary>
        public long? JournalID { get; set; }

        /// <summary>
        /// Gets or sets the Account ID.
        /// </summary>
        public long? AccountID { get; set; }

        /// <summary>
        /// Gets or sets the value for <see cref="EntryDateBound1"/>.
        /// </summary>
        public DateTime? EntryDateBound1 { get; set; }

        /// <summary>
        /// Gets or sets the value for <see cref="EntryDateBound2"/>.
        /// </summary>
        public DateTime? EntryDateBound2 { get; set; }

        /// <summary>
        /// Gets or sets the value for the EnteredPeriod
        /// </summary>
        public Range<DateTime?>? EnteredPeriod { get; set; } = null;

        /// <summary>
        /// Gets or sets the value for <see cref="AmountBound1"/>.
        /// </summary>
        /// <remarks>
        /// Leave this and <see cref="AmountBound2"/> blank if specifying <see cref="AccountID"/>.
        /// </remarks>
        public decimal? AmountBound1 { get; set; }

        /// <summary>
        /// Gets or sets the value for <see cref="AmountBound2"/>.
        /// </summary>
        /// <remarks>
        /// Leave this and <see cref="AmountBound1"/> blank if specifying <see cref="AccountID"/>.
        /// </remarks>
        public decimal? AmountBound2 { get; set; }

        /// <summary>
        /// Gets or sets the value for <see cref="LANBEREX.Accounting.Interface.Constants.TransactionType"/>.
        /// </summary>
        public LANBEREX.Accounting.Interface.Constants.TransactionType[] TransactionTypes { get; set; } = null;

        /// <summary>
        /// Gets or sets the value for the reference number.
        /// </summary>
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the value for the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value for the payment reference.
        /// </summary>
        public string PaymentReference { get; set; }

        /// <summary>
        /// Gets or sets the value for <see cref="SortSpecs"/>.
        /// </summary>
        public IList<SortSpec> SortSpecs { get; set; }

        /// <summary>
        /// Gets or sets the value for AbsoluteValue.
        /// </summary>
        public bool AbsoluteValue { get; set; } = false;

        /// <summary>
        /// Gets or sets the value for OtherEntityName.
        /// </summary>
        public string OtherEntityName { get; set; } = null;

        /// <summary>
        /// Gets or sets a value whether or not to include reversing transactions.
        /// </summary>
        public bool ShowReversals { get; set; } = false;

        /// <summary>
        /// Gets or sets a value whether or not to include prescribed dealings.
        /// </summary>
        public bool ShowPrescribed { get; set; } = false;

        /// <summary>
        /// Gets or sets the value for the Account Ids of the Cost Centres to search on
        /// </summary>
        public long?[] CostCentres { get; set; } = null;

        /// <summary>
        /// Gets or sets the value for the Account Ids of the Divisions to search on
        /// </summary>
        public long?[] Divisions { get; set; } = null;

        /// <summary>
        /// Gets or sets the value for IsMatched.
        /// </summary>
        public bool? IsMatched { get; set; } = null;

        /// <summary>
        /// Gets the version of the search criteria that can be sent to the web service from this proxy one.
        /// </summary>
        /// <returns>The search criteria for calling the service layer.</returns>
        public TransactionCriteria GetServiceCriteria()
        {
            // Each filter is copied across one to one, so a property added to this class is never
            // sent to the service unless it is also assigned here.
            return new TransactionCriteria
                       {
                           JournalID = JournalID,
                           AccountID = AccountID,
                           OtherEntityName = OtherEntityName,
                           EntryDateBound1 = EntryDateBound1,
                           EntryDateBound2 = EntryDateBound2,
                           EnteredPeriod = EnteredPeriod,
                           AmountBound1 = AmountBound1,
                           AmountBound2 = AmountBound2,
                           AbsoluteValue = AbsoluteValue,
                           ShowReversals = ShowReversals,
                           TransactionTypes = TransactionTypes,
                           ReferenceNumber = ReferenceNumber,
                           PaymentReference = PaymentReference,
                           Description = Description,
                           SortSpecs = SortSpecs,
                           IsPrescribed = ShowPrescribed,
                           CostCentres = CostCentres,
                           Divisions = Divisions,
                           IsMatched = IsMatched
                       };
        }
    }
}
