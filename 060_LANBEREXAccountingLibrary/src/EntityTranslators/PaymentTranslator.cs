/*
 * Maps the Payment entity to and from three other shapes: the full PaymentAggregate contract with
 * payment method and one transaction, the PaymentSimpleAggregate with payment method only, and the
 * flat PaymentData record. CanTranslate lists these six pairings. Translate tests its branches in
 * order. Branches that produce an aggregate look only at the target type and cast the source to
 * Payment. Branches that produce a Payment also check the runtime source type, because three
 * source shapes share that target. Transactions are handed to the translator service rather than
 * mapped here.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Unity;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class PaymentTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(Payment).IsAssignableFrom(targetType) && typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate).IsAssignableFrom(sourceType) ||
                typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate).IsAssignableFrom(targetType) &&
                typeof(Payment).IsAssignableFrom(sourceType) ||
                typeof(Payment).IsAssignableFrom(targetType) && typeof(PaymentSimpleAggregate).IsAssignableFrom(sourceType) ||
                typeof(PaymentSimpleAggregate).IsAssignableFrom(targetType) && typeof(Payment).IsAssignableFrom(sourceType) ||
                typeof(Payment).IsAssignableFrom(targetType) && typeof(PaymentData).IsAssignableFrom(sourceType) ||
                typeof(PaymentData).IsAssignableFrom(targetType) && typeof(Payment).IsAssignableFrom(sourceType);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // This branch is checked before any Payment-target branch, so a source that is not a
            // Payment throws an invalid cast here instead of reaching the final exception.
            if (typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate).IsAssignableFrom(targetType))
            {
                var pm = (Payment)source;
                return new LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate
                {
                    Payment = pm.Clone(),
                    PaymentMethod = pm.PaymentMethod.Clone(),
                    Transaction = pm.Transactions.Select(t => service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.TransactionSimpleAggregate>(t)).FirstOrDefault()
                };
            }
            // Aggregate to entity reuses the Payment object carried by the aggregate rather than
            // building a new one, and attaches the aggregate's PaymentMethod to it.
            if (typeof(Payment).IsAssignableFrom(targetType) && typeof(WebService.ServiceContracts.DataTypes.PaymentAggregate).IsAssignableFrom(source.GetType()))
            {
                var pm = (LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate)source;
                var payment = pm.Payment;
                payment.PaymentMethod = pm.PaymentMethod;

                // A null Transaction adds nothing. Otherwise the translated transaction is added
                // alongside whatever the payment's Transactions collection already holds.
                if (pm.Transaction != null)
                {
                    payment.Transactions.Add(service.Translate<Transaction>(pm.Transaction));
                }
                return payment;
            }
            // Same as the full aggregate, but with no transaction.
            if (typeof(PaymentSimpleAggregate).IsAssignableFrom(targetType))
            {
                var pm = (Payment)source;
                return new PaymentSimpleAggregate
                {
                    Payment = pm.Clone(),
                    PaymentMethod = pm.PaymentMethod.Clone()
                };
            }
            // Like the full-aggregate reverse branch minus the transaction step; the returned
            // Payment is the aggregate's own instance.
            if (typeof(Payment).IsAssignableFrom(targetType) && typeof(PaymentSimpleAggregate).IsAssignableFrom(source.GetType()))
            {
                var pm = (PaymentSimpleAggregate)source;
                var payment = pm.Payment;
                payment.PaymentMethod = pm.PaymentMethod;

                return payment;
            }
            // Flat record to entity builds a new Payment field by field. A null PaymentID becomes
            // 0 through GetValueOrDefault, so a PaymentData with no ID yields a Payment with
            // PaymentID 0. EftProcessStatus is converted from the enum to a nullable short. Only
            // PaymentMethodID is set; no PaymentMethod object is attached.
            if (typeof(Payment).IsAssignableFrom(targetType) && typeof(PaymentData).IsAssignableFrom(source.GetType()))
            {
                PaymentData cpm = (PaymentData)source;
                return new Payment
                {
                    PaymentID = cpm.PaymentID.GetValueOrDefault(),
                    AccountID = cpm.AccountID,
                    AccountName = cpm.AccountName,
                    AccountNumber = cpm.AccountNumber,
                    Amount = cpm.Amount,
                    BankBranch = cpm.BankBranch,
                    BSBCode = cpm.BSBCode,
                    CashCoins = cpm.CashCoins,
                    CashNotes = cpm.CashNotes,
                    ChequeNumber = cpm.ChequeNumber,
                    ChequeStatus = cpm.ChequeStatus,
                    ChequeType = cpm.ChequeType,
                    ClearanceDate = cpm.ClearanceDate,
                    CreditCardExpiry = cpm.CreditCardExpiry,
                    CreditCardName = cpm.CreditCardName,
                    CreditCardNumber = cpm.CreditCardNumber,
                    CreditCardType = cpm.CreditCardType,
                    DaysToClear = cpm.DaysToClear,
                    Drawer = cpm.Drawer,
                    EFTReference = cpm.EFTReference,
                    EftProcessStatus = (short?)cpm.EftProcessStatus,
                    EFTNumber = cpm.EFTNumber,
                    EFTBankReference = cpm.EFTBankReference,
                    EFTPurposeCode = cpm.EFTPurposeCode,
                    Institution = cpm.Institution,
                    IssueDate = cpm.IssueDate,
                    Memo = cpm.Memo,
                    Payee = cpm.Payee,
                    PaymentMethodID = cpm.PaymentMethodID,
                    PaymentStatus = cpm.PaymentStatus,
                    ReceiptStatus = cpm.ReceiptStatus,
                    RequesterName = cpm.RequesterName,
                    ForeignBank = cpm.ForeignBank,
                    ForeignCurrency = cpm.ForeignCurrency,
                    ForeignCountry = cpm.ForeignCountry,
                    IFTReference = cpm.IFTReference,
                    ForeignAmount = cpm.ForeignAmount,
                    ExchangeRate = cpm.ExchangeRate,
                    SWIFTCode = cpm.SWIFTCode

                };
            }
            // Entity to flat record, mirroring the previous branch: the short EftProcessStatus is
            // cast back to the EftProcessStatus enum. PaymentMethodType is read from the loaded
            // PaymentMethod and stays null when none is attached; the reverse mapping has no
            // counterpart for it.
            if (typeof(PaymentData).IsAssignableFrom(targetType) && typeof(Payment).IsAssignableFrom(source.GetType()))
            {
                Payment cpm = (Payment)source;
                return new PaymentData
                {
                    PaymentID = cpm.PaymentID,
                    AccountID = cpm.AccountID,
                    AccountName = cpm.AccountName,
                    AccountNumber = cpm.AccountNumber,
                    Amount = cpm.Amount,
                    BankBranch = cpm.BankBranch,
                    BSBCode = cpm.BSBCode,
                    CashCoins = cpm.CashCoins,
                    CashNotes = cpm.CashNotes,
                    ChequeNumber = cpm.ChequeNumber,
                    ChequeStatus = cpm.ChequeStatus,
                    ChequeType = cpm.ChequeType,
                    ClearanceDate = cpm.ClearanceDate,
                    CreditCardExpiry = cpm.CreditCardExpiry,
                    CreditCardName = cpm.CreditCardName,
                    CreditCardNumber = cpm.CreditCardNumber,
                    CreditCardType = cpm.CreditCardType,
                    DaysToClear = cpm.DaysToClear,
                    Drawer = cpm.Drawer,
                    EFTReference = cpm.EFTReference,
                    EftProcessStatus = (LANBEREX.Accounting.Interface.Constants.EftProcessStatus?)cpm.EftProcessStatus,
                    EFTNumber = cpm.EFTNumber,
                    EFTBankReference = cpm.EFTBankReference,
                    Institution = cpm.Institution,
                    IssueDate = cpm.IssueDate,
                    Memo = cpm.Memo,
                    Payee = cpm.Payee,
                    PaymentMethodID = cpm.PaymentMethodID,
                    PaymentMethodType = cpm.PaymentMethod == null ? null : cpm.PaymentMethod.PaymentMethodType,
                    PaymentStatus = cpm.PaymentStatus,
                    ReceiptStatus = cpm.ReceiptStatus,
                    RequesterName = cpm.RequesterName,
                    ForeignBank = cpm.ForeignBank,
                    ForeignCurrency = cpm.ForeignCurrency,
                    ForeignCountry = cpm.ForeignCountry,
                    IFTReference = cpm.IFTReference,
                    ForeignAmount = cpm.ForeignAmount,
                    ExchangeRate = cpm.ExchangeRate,
                    SWIFTCode = cpm.SWIFTCode,
                    EFTPurposeCode = cpm.EFTPurposeCode

                };
            }

            // Reached when the target is Payment but the source is none of the three supported
            // shapes, or when the target is PaymentData and the source is not a Payment.
            throw new EntityTranslatorException("Translation not supported");

        }

        /// <summary>
        /// Typed wrapper that casts the result of the non-generic Translate to TTarget.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
