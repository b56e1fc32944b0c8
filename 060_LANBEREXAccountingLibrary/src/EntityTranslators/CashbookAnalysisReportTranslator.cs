/*
 * Maps a journal entry to one row of the cashbook analysis report, in that direction only.
 * CanTranslate accepts just that pair, and the generic Translate casts the row to the requested
 * type.
 */
using System;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class CashbookAnalysisReportTranslator : IEntityTranslator
    {
        #region ITranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(JournalEntry).IsAssignableFrom(sourceType)
                   && typeof(CashbookAnalysisReportRow).IsAssignableFrom(targetType);


        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The target type is not checked here, so every call casts the source to JournalEntry.
            // The row takes its Amount from the entry itself and every other field from the
            // entry's Transaction, which is dereferenced and so must be present.
            var journalEntry = (JournalEntry) source;
            return new CashbookAnalysisReportRow()
            {
                TransactionDate = journalEntry.Transaction.TransactionDate,
                OtherEntityName = journalEntry.Transaction.OtherEntityName,
                CreatedOn = journalEntry.Transaction.CreatedOn,
                CreatedBy = journalEntry.Transaction.CreatedBy,
                Amount = journalEntry.Amount,
                ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                Description = journalEntry.Transaction.Description
            };

        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
