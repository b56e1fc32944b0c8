/*
 * Wraps TransactionData for report and grid binding. The constructor keeps only the ledger entries
 * that carry a matter number and wraps each one in FormattedLedgerEntryData. All, debit and credit
 * lists are then built from that filtered set as fresh BindingLists on each read. Scalar fields
 * pass through from Inner. Amount is hidden for general transactions. PaymentDetails assembles a
 * multi-line text whose content depends on the payment method and, for cheques, on whether the
 * transaction is a payment or a receipt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class FormattedTransactionData : Decorator<TransactionData>
    {
        /// <summary>
        /// Filled once in the constructor and never changed afterwards, so later changes to
        /// Inner.LedgerEntries are not reflected.
        /// </summary>
        IList<FormattedLedgerEntryData> formattedLedgerEntries;

        public FormattedTransactionData(TransactionData inner) : base(inner) 
        {
            // Entries with a null or empty MatterNumber are dropped and appear in none of the
            // ledger lists. inner.LedgerEntries must be non-null.
            formattedLedgerEntries = inner.LedgerEntries.Where(le => !string.IsNullOrEmpty(le.MatterNumber)).Select(le => new FormattedLedgerEntryData(le)).ToList();
        }
        
        public long TransactionID
        {
            get
            {
                return base.Inner.TransactionID;
            }
        }
        
        public BindingList<FormattedLedgerEntryData> LedgerEntries
        {
            get
            {
                // Passing a ToList copy means items added to or removed from the returned list do
                // not change the stored entries. The entry objects themselves are shared.
                return new BindingList<FormattedLedgerEntryData>(formattedLedgerEntries.ToList());
            }
        }
        
        public BindingList<FormattedLedgerEntryData> DebitLedgerEntries
        {
            get
            {
                // The debit and credit lists split the filtered entries by IsDebit, so each entry
                // lands in exactly one of them.
                return new BindingList<FormattedLedgerEntryData>(formattedLedgerEntries.Where(le => le.IsDebit).ToList());
            }
        }
        
        public BindingList<FormattedLedgerEntryData> CreditLedgerEntries
        {
            get
            {
                return new BindingList<FormattedLedgerEntryData>(formattedLedgerEntries.Where(le => !le.IsDebit).ToList());
            }
        }

        public BindingList<CashbookTransactionAllocation> JournalEntries
        {
            get
            {
                // Inner.JournalEntries is passed without a ToList copy, unlike the ledger lists
                // above.
                return new BindingList<CashbookTransactionAllocation>(base.Inner.JournalEntries);
            }
        }

        public DateTime TransactionDate
        {
            get
            {
                return base.Inner.TransactionDate;
            }
        }
        
        public DateTime OriginalDate
        {
            get
            {
                return base.Inner.OriginalDate;
            }
        }
        
        public DateTime CreatedOn
        {
            get
            {
                return base.Inner.CreatedOn;
            }
        }
        
        public string CreatedBy
        {
            get
            {
                return base.Inner.CreatedBy;
            }
        }
        
        public string OtherEntityName
        {
            get
            {
                return base.Inner.OtherEntityName;
            }
        }
        
        public string Description
        {
            get
            {
                return base.Inner.Description;
            }
        }
        
        public string TransactionReference
        {
            get
            {
                return base.Inner.TransactionReference;
            }
        }
        
        public decimal? Amount
        {
            get
            {
                // General transactions report no amount, so bound cells show blank. Every other
                // type returns the inner amount.
                return TransactionType == TransactionType.General ? null : base.Inner.Amount;
            }
        }
        
        /// <summary>
        /// Stored only on this wrapper and not copied to or from Inner; it stays null until a
        /// caller sets it.
        /// </summary>
        public decimal? BankedAmount { get; set; }
        
        public PaymentMethodType? PaymentType
        {
            get
            {
                return base.Inner.PaymentType;
            }
        }
        
        public string PaymentTypeName
        {
            get
            {
                // The display name comes from EnumUtils and is null when no payment type is set.
                return PaymentType.HasValue ? EnumUtils.GetDisplayName(PaymentType.Value) : null;
            }
        }
        
        public string ChequePayee
        {
            get
            {
                return base.Inner.ChequePayee;
            }
        }
        
        public string ChequeNumber
        {
            get
            {
                return base.Inner.ChequeNumber;
            }
        }
        
        public string ChequeDrawer
        {
            get
            {
                return base.Inner.ChequeDrawer;
            }
        }

        public string EFTBSBCode
        {
            get
            {
                return base.Inner.EFTBSBCode;
            }
        }

        public string EFTAccountNumber
        {
            get
            {
                return base.Inner.EFTAccountNumber;
            }
        }

        public string EFTAccountName
        {
            get
            {
                return base.Inner.EFTAccountName;
            }
        }

        public string EFTReference
        {
            get
            {
                return base.Inner.EFTReference;
            }
        }

        public string EFTNumber
        {
            get
            {
                return base.Inner.EFTNumber;
            }
        }

        public string EFTBankReference
        {
            get
            {
                return base.Inner.EFTBankReference;
            }
        }

        public string IFTReference
        {
            get
            {
                return base.Inner.IFTReference;
            }
        }

        public string ForeignBank
        {
            get
            {
                return base.Inner.ForeignBank;
            }
        }

        public string SWIFTCode
        {
            get
            {
                return base.Inner.SWIFTCode;
            }
        }

        public string IFTAccountNumber
        {
            get
            {
                return base.Inner.IFTAccountNumber;
            }
        }

        public TransactionType TransactionType
        {
            get
            {
                return base.Inner.TransactionType;
            }
        }
        
        public string PaymentDetails
        {
            get
            {
                // Without a payment method there are no details to show, so null is returned.
                if (!PaymentType.HasValue)
                {
                    return null;
                }

                // The display name always starts the text; each branch below appends
                // method-specific lines. Payment methods not handled below return only this name.
                string details = PaymentTypeName;

                // A cheque shows its number, then a new line with the payee for payments or the
                // drawer for receipts. Other transaction types get the bare name only.
                if (PaymentType.Value == PaymentMethodType.ChequePayment)
                {
                    if (TransactionType == TransactionType.Payment)
                    {
                        details += " " + ChequeNumber;
                        details += "\r\n" + ChequePayee;
                    }
                    else if (TransactionType == TransactionType.Receipt) {
                        details += " " + ChequeNumber;
                        details += "\r\n" + ChequeDrawer;
                    }
                }
                else if (PaymentType.Value == PaymentMethodType.EFTPayment)
                {
                    // Example: EFT number "123", BSB "062000", account "1234", name "Main", and
                    // blank references give the name, then " 123", a new line, "(062000) 1234", a
                    // new line, and "Main". The line break after the number is always added, even
                    // when every bank field is blank.
                    details += " " + EFTNumber + string.Format("\r\n{0}{1}{2}{3}{4}",
                                                               string.IsNullOrWhiteSpace(EFTBSBCode) ? "" : "(" + EFTBSBCode + ")",
                                                               string.IsNullOrWhiteSpace(EFTAccountNumber) ? "" : " " + EFTAccountNumber,
                                                               string.IsNullOrWhiteSpace(EFTAccountName) ? "" : "\r\n" + EFTAccountName,
                                                               string.IsNullOrWhiteSpace(EFTReference) ? "" : "\r\nRef: " + EFTReference,
                                                               string.IsNullOrWhiteSpace(EFTBankReference) ? "" : "\r\nBank Ref: " + EFTBankReference);
                }
                else if (PaymentType.Value == PaymentMethodType.IFTPayment)
                {
                    // Same layout as EFT: the reference, then a line with the SWIFT code in
                    // brackets and the account number, then the foreign bank on its own line.
                    // Blank fields are omitted, but the first line break always remains.
                    details += " " + IFTReference + string.Format("\r\n{0}{1}{2}",
                                                                 string.IsNullOrWhiteSpace(SWIFTCode) ? "" : "(" + SWIFTCode + ")",
                                                                 string.IsNullOrWhiteSpace(IFTAccountNumber) ? "" : " " + IFTAccountNumber,
                                                                 string.IsNullOrWhiteSpace(ForeignBank) ? "" : "\r\n" + ForeignBank);
                }

                return details;
            }
        }
    }
}
