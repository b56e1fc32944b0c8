/*
 * Holds a ledger, its entries and an optional period, and derives running and closing balances
 * whenever the opening balance is assigned. Entries must be set first, because replacing the list
 * later recomputes nothing.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// Container for controlled money ledger report data.
    /// </summary>
    public class ControlledMoneyLedgerReportData
    {
        private decimal _openingBalance;
        private decimal _closingBalance;
        private List<FormattedLedgerEntry> _ledgerEntries;
        
        public DateTime? PeriodStart { get; set; }
        public DateTime? PeriodEnd { get; set; }
        
        public FormattedControlledMoneyLedger Ledger { get; set; }
        public List<FormattedLedgerEntry> LedgerEntries 
        { 
            get { return _ledgerEntries; }
            set { _ledgerEntries = value; }
        }
        
        public decimal OpeningBalance 
        { 
            get { return _openingBalance; }
            set 
            { 
                _openingBalance = value;
                // Recalculation happens only here, so a directly assigned ClosingBalance is
                // overwritten the next time the opening balance is set.
                CalculateRunningBalance();
            }
        }
        
        public decimal ClosingBalance 
        { 
            get { return _closingBalance; }
            set { _closingBalance = value; }
        }
        
        private void CalculateRunningBalance()
        {
            // Without entries, ClosingBalance keeps its previous value.
            if (_ledgerEntries == null)
                return;
                
            decimal runningBalance = _openingBalance;
            
            foreach (FormattedLedgerEntry entry in LedgerEntries)
            {
                // Each entry's Balance is subtracted, with null counting as zero. For example, an
                // opening of 100 with balances 30 and null gives running balances of 70 and 70 and
                // a closing balance of 70.
                runningBalance -= entry.Balance ?? 0;
                entry.RunningBalance = runningBalance;
            }
            
            _closingBalance = runningBalance;
        }
    }
}
