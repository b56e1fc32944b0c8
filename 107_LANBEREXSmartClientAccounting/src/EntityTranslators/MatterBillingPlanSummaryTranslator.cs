/*
 * Turns staged billing report data into a billing plan summary with one formatted row per stage.
 * For each stage it picks the fee estimate, and it derives a status and a date from the commenced
 * and completed dates. Both CanTranslate and Translate accept subtypes through IsAssignableFrom.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    public class MatterBillingPlanSummaryTranslator : IEntityTranslator
    {
      #region IEntityTranslator Members

      public bool CanTranslate(Type targetType, Type sourceType)
      {
         return typeof(FormattedMatterBillingPlanSummary).IsAssignableFrom(targetType)
                 && (typeof(StagedBillingReportData).IsAssignableFrom(sourceType));
      }

      public bool CanTranslate<TTarget, TSource>()
      {
         return CanTranslate(typeof(TTarget), typeof(TSource));
      }

      public object Translate(IEntityTranslatorService service, Type targetType, object source)
      {
         // Any other target type, or a source that is null or not StagedBillingReportData, falls
         // through to the exception.
         if (typeof (FormattedMatterBillingPlanSummary).IsAssignableFrom(targetType))
         {
            var report = source as StagedBillingReportData;
            if (report != null)
            {
               // With null Rows the summary gets a null list, not an empty one. Fixed-fee stages
               // estimate FeesValue, and the rest use FeesMaximum. A stage with no CommencedOn is
               // Not Started and has no date, even if CompletedOn is set. A stage with CompletedOn
               // is Completed and dated at completion. Any other stage is Commenced and dated at
               // commencement.
               var rows = report.Rows?.Select(r => new FormattedMatterBillingPlanRow
               {
                  StageName = r.StageName,
                  EstimatedFees = r.FeesFixed ? r.FeesValue : r.FeesMaximum,
                  ActualFees = r.ActualValue,
                  EstimatedDisbursement = r.ProjectedDisbursements,
                  ActualDisbursement = r.ActualDisbursements,
                  Status = r.CommencedOn == null ? "Not Started" : r.CompletedOn != null ? "Completed" : "Commenced",
                  Date = ((r.CommencedOn == null) ? null : r.CompletedOn ?? r.CommencedOn)
               }).ToList();

               var output = new FormattedMatterBillingPlanSummary
               {
                  Rows = rows
               };
               return output;
            }
         }

         throw new EntityTranslatorException("Unsupported target type.");
      }

      /// <summary>
      /// The cast throws if TTarget cannot hold a FormattedMatterBillingPlanSummary.
      /// </summary>
      public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
      {
         return (TTarget)Translate(service, typeof(TTarget), source);
      }

      #endregion
   }
}
