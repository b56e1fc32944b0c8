/*
 * Adds four balance columns (office, trust, controlled monies and debtor) to a matter list and
 * supplies their values for each matter. GetExtensionColumns describes the columns, tags each with
 * its SummaryAmountType and keeps its FieldID in a field. GetExtensionValues turns the tags of the
 * columns passed in into the list of summary types to request, fetches summaries for the given
 * matters from the injected AccountingService, and stores each Total under the saved ids.
 * GetExtensionColumns must run first on the same instance, because the id fields start out null
 * and ConcurrentDictionary rejects a null key.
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
    public class MatterListViewExtension
    {
        /// <summary>
        /// Injected through the CompositeUI ServiceDependency attribute; GetExtensionValues uses it
        /// directly, with no null check.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Set only by GetExtensionColumns. They tie each value written in GetExtensionValues to
        /// the column object returned earlier.
        /// </summary>
        string officeBalanceColId;
        string trustBalanceColId;
        string controlledMoneyBalanceColId;
        string debtorBalanceColId;

        public IList<ExtensionColumnInfo> GetExtensionColumns()
        {

            // Office and debtor use the debit-positive currency format, while trust and controlled
            // monies use the credit-positive one. The Tag set here is what GetExtensionValues
            // later casts back to SummaryAmountType.
            var officeBalCol = new ExtensionColumnInfo()
                {
                    Caption = CslaDefs.OfficeBalance,
                    DataType = typeof(decimal),
                    DisplayFormat = FormatResources.CurrencyDebitPositive,
                    Name = "colOfficeBalance",
                    Tag = SummaryAmountType.OfficeBalance
                };
            officeBalanceColId = officeBalCol.FieldID;

            var trustBalCol = new ExtensionColumnInfo()
                {
                    Caption = CslaDefs.TrustBalance,
                    DataType = typeof(decimal),
                    DisplayFormat = FormatResources.CurrencyCreditPositive,
                    Name = "colTrustBalance",
                    Tag = SummaryAmountType.TrustBalance
                };
            trustBalanceColId = trustBalCol.FieldID;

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

            // This array gives the order in which the columns are handed back, but
            // GetExtensionValues keys its values by FieldID, not by position.
            return new ExtensionColumnInfo[] { officeBalCol, trustBalCol, controlledBalCol, debtorBalCol };
        }

        public IDictionary<long, ConcurrentDictionary<string, object>> GetExtensionValues(IList<long> matterIds
            , IList<ExtensionColumnInfo> columns)
        {
            // The requested summary types come from the Tag of each column passed in. A column
            // whose Tag is not a boxed SummaryAmountType makes the unboxing cast throw
            // InvalidCastException; every column built by GetExtensionColumns carries one.
            // ToDictionary below throws ArgumentException on a repeated MatterID.
            var matters = AccountingService.FindMatterAccountSummaries(new MatterSearchCriteria()
                {
                    MatterIDs = matterIds.ToArray()
                }, 
                columns.Select(cl => (SummaryAmountType)cl.Tag).Cast<SummaryAmountType>().ToArray(), // a list of the summary amount types that are needed for the extension columns
                new PageInfo(0, Int32.MaxValue));

            // a dictionary of the MatterId => MatterSummary for quicker lookup in the following loop
            var matterSummaryIdLookup = matters.ToDictionary(ms => ms.MatterID);

            var extendedValueDict = new Dictionary<long, ConcurrentDictionary<string, object>>();
            // Every requested id gets a dictionary, so a matter missing from the summaries yields
            // an empty entry rather than no key. When a summary exists, all four amounts are
            // written, whichever columns were passed in.
            foreach (long matterId in matterIds)
            {
                extendedValueDict[matterId] = new ConcurrentDictionary<string, object>();
                if (matterSummaryIdLookup.ContainsKey(matterId))
                {
                    extendedValueDict[matterId][officeBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.OfficeBalance].Total;
                    extendedValueDict[matterId][trustBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.TrustBalance].Total;
                    extendedValueDict[matterId][controlledMoneyBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.ControlledMoniesBalance].Total;
                    extendedValueDict[matterId][debtorBalanceColId] =
                        matterSummaryIdLookup[matterId].SummaryAmounts[SummaryAmountType.DebtorBalance].Total;
                }
            }

            // Outer keys are matter ids; inner keys are the column FieldIDs from
            // GetExtensionColumns.
            return extendedValueDict;
        }
    }
}
