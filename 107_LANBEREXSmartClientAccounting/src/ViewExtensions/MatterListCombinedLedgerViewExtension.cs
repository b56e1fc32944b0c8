/*
 * Adds three balance columns (combined, controlled monies and debtor) to a matter list and
 * supplies their values for each matter. GetExtensionColumns builds the column descriptions and
 * keeps each column's FieldID in a field. GetExtensionValues later fetches account summaries for
 * the given matters from the injected AccountingService and stores each balance's Total under
 * those saved ids. GetExtensionColumns must therefore run first on the same instance; otherwise
 * the id fields still hold null, and the ConcurrentDictionary rejects a null key once a matter has
 * a summary.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.CompositeUI;

using LANBEREX.Infrastructure.Interface;

//LANBEREX.SmartClient.Infrastructure
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;

//LANBEREX.SmartClient.BusinessCore
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
//LANBEREX.BusinessCore.Interface
using LANBEREX.BusinessCore.Interface.DataTypes;
//LANBEREX.SmartClient.BusinessCore.Interface
using LANBEREX.SmartClient.BusinessCore.Interface;


using SelbeRa.Accounting.Resources;
using CslaDefs = SelbeRa.Accounting.Resources.UIResources;

using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.ViewExtensions
{
    class MatterListCombinedLedgerViewExtension
    {
        /// <summary>
        /// Filled in by CompositeUI dependency injection through the ServiceDependency attribute;
        /// GetExtensionValues calls it without checking for null.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// These are the keys under which GetExtensionValues stores each balance. They are set only
        /// by GetExtensionColumns, from the FieldID of the column it just built, so each value
        /// lines up with the column returned there.
        /// </summary>
        string combinedBalanceColId;
        string controlledMoneyBalanceColId;
        string debtorBalanceColId;

        public IList<ExtensionColumnInfo> GetExtensionColumns()
        {

            // The Tag carries the SummaryAmountType the column shows. The combined and debtor
            // columns use the debit-positive currency format, and the controlled monies column
            // uses the credit-positive one.
            var combBalCol = new ExtensionColumnInfo()
            {
                Caption = CslaDefs.CombinedBalance,
                DataType = typeof(decimal),
                DisplayFormat = FormatResources.CurrencyDebitPositive,
                Name = "colcombinedBalance",
                Tag = SummaryAmountType.CombinedBalance
            };
            combinedBalanceColId = combBalCol.FieldID;

            var controlledBalCol = new ExtensionColumnInfo()
            {
                Caption = CslaDefs.ControlledMoniesBalance,
                DataType = typeof(decimal),
                DisplayFormat = FormatResources.CurrencyCreditPositive,
                Name = "colContolledMoniesBalance",
                Tag = SummaryAmountType.ControlledMoniesBalance
            };
            controlledMoneyBalanceColId = controlledBalCol.FieldID;

            var debtorBalCol = new ExtensionColumnInfo()
            {
                Caption = CslaDefs.DebtorBalance,
                DataType = typeof(decimal),
                DisplayFormat = FormatResources.CurrencyDebitPositive,
                Name = "colDebtorBalance",
                Tag = SummaryAmountType.DebtorBalance
            };
            debtorBalanceColId = debtorBalCol.FieldID;

            return new ExtensionColumnInfo[] { combBalCol, controlledBalCol, debtorBalCol };
        }

        public IDictionary<long, ConcurrentDictionary<string, object>> GetExtensionValues(IList<long> matterIds
            , IList<ExtensionColumnInfo> columns)
        {
            // The summary-type argument is null here, while MatterListViewExtension passes the
            // types taken from its column tags. If the result holds two summaries with the same
            // MatterID, the ToDictionary call below throws ArgumentException.
            var matters = AccountingService.FindMatterAccountSummaries(new MatterSearchCriteria()
                {
                    MatterIDs = matterIds.ToArray()
                }, null,
                new PageInfo(0, Int32.MaxValue));

            // a dictionary of the MatterId => MatterSummary for quicker lookup in the following loop
            var matterSummaryIdLookup = matters.ToDictionary(ms => ms.MatterID);

            var extendedValueDict = new Dictionary<long, ConcurrentDictionary<string, object>>();
            // Every requested id gets an entry, even one with no summary. For ids 1, 2 and 3 where
            // only 1 and 3 come back, id 2 maps to an empty dictionary, so the caller finds a key
            // but no column values. A repeated id simply replaces its earlier entry with the same
            // values.
            foreach (long matterId in matterIds)
            {
                extendedValueDict[matterId] = new ConcurrentDictionary<string, object>();
                if (matterSummaryIdLookup.ContainsKey(matterId))
                {
                    // The combined balance (the combined ledger with its shadow ledger) must be
                    // present in SummaryAmounts or the lookup throws.
                    extendedValueDict[matterId][combinedBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.CombinedBalance].Total;
                    // The controlled monies and debtor amounts use the same indexer lookup as the
                    // combined balance, so they too must be present in SummaryAmounts.
                    extendedValueDict[matterId][controlledMoneyBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.ControlledMoniesBalance].Total;
                    extendedValueDict[matterId][debtorBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.DebtorBalance].Total;
                }
            }

            // Outer keys are matter ids; inner keys are the column FieldIDs saved by
            // GetExtensionColumns.
            return extendedValueDict;
        }
    }
}
