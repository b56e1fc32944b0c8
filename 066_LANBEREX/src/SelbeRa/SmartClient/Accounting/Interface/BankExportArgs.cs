/*
 * Carries the account, process date, batch description and selected payments for a bank export.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Interface
{
    public class BankExportArgs
    {
        public FormattedAccountSummary AccountSummary { get; set; }
        public DateTime ProcessDate { get; set; }
        public string BatchDescription { get; set; }
        public IList<FormattedPayment> SelectedPayments { get; set; }
    }
}
