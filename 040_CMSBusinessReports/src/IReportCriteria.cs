/*
 * Declares the contract for one report filter, which pairs an attribute with a comparison, an
 * operator and a default value.
 */
using CMS.Business.Reports;
using System;

namespace CMS.Business.Reports
{
   public interface IReportCriteria
   {
      int Id { get; set; }
      int ReportId { get; set; }
      string Title { get; set; }
      string Attribute { get; set; }
      AttributeComparison Comparison { get; set; }
      AttributeOperator Operator { get; set; }
      object DefaultValue { get; set; }
      bool IsPrivate { get; set; }
   }
}
