/*
 * Serves as the base for report controllers that build DevExpress XtraReport objects from registry
 * data held in ReportInfo. The generic ConstructReport picks the class to create, builds it
 * through its parameterless constructor, loads a stored layout when the definition source calls
 * for one, and then fills sub-report properties through the registry service. Subclasses implement
 * the four public steps; DefaultXtraReportController only builds the report and stores it in
 * Report.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    using Microsoft.Practices.CompositeUI;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using DevExpress.XtraReports.UI;
    using System.Linq;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.Exceptions;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.WebService.ServiceContracts.Exceptions;

    public abstract class XtraReportController : IReportController
    {
        #region Properties

        private object _report;
        ///<inheritdoc />
        public virtual object ParameterView { get { return null; } }

        ///<inheritdoc />
        public virtual object Report { get { return _report; } protected set { _report = value; } }

        ///<inheritdoc />
        public ReportInfo ReportInfo { get; set; }

        [ServiceDependency]
        public IReportRegistryService RegistryService { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        #endregion

        #region Implementation of IReportController

        public virtual string GetVariationID(ReportContext context)
        {
            // A null or empty Variation falls back to "Global", while a Variation such as
            // "Summary" is returned as is.
            if (!String.IsNullOrEmpty(context.Variation))
            {
                return context.Variation;
            }

            return "Global";
        }

        ///<inheritdoc />
        public abstract void ConstructReport(ReportContext context);

        ///<inheritdoc />
        public abstract bool PrepareCriteria(ReportContext context);

        ///<inheritdoc />
        public abstract void Execute(ReportContext context, CancellationToken token);

        ///<inheritdoc />
        public abstract void DisplayReport(ReportContext context);
        #endregion

        #region Private Functions

        protected TReport ConstructReport<TReport>(string reportName)
        {
            // Passes a fresh ReportContext, so any sub-reports that are injected also get that
            // default context.
            return ConstructReport<TReport>(reportName, new ReportContext());
        }

        protected TReport ConstructReport<TReport>(string reportName, ReportContext context)
        {
            ReportInfo report = ReportInfo;
            // ReportInfo must be set before construction; without it, a missing-data fault naming
            // the report is thrown.
            if (report == null)
            {
                throw FaultUtils.CreateFaultException(new MissingDataFault("report", reportName));
            }

            Type reportDefinitionType = null;
            // A registered definition type wins, but it must be assignable to TReport. Without
            // one, TReport itself is used if it has a parameterless constructor; for example,
            // TReport XtraReport with no DefinitionType builds a plain XtraReport.
            if (report.DefinitionType != null)
            {
                if (typeof(TReport).IsAssignableFrom(report.DefinitionType))
                {
                    reportDefinitionType = report.DefinitionType;
                }
                else
                {
                    throw new ReportRegistryException(
                        $"Report '{reportName}' has a definition type that is not compatible with the return type '{typeof(TReport)}'.");
                }
            }
            else
            {
                if (typeof(TReport).GetConstructor(Type.EmptyTypes) != null)
                {
                    reportDefinitionType = typeof(TReport);
                }
                else
                {
                    throw new ReportRegistryException($"Cannot find definition for report '{reportName}' of type {typeof(TReport)}.");
                }
            }

            XtraReport reportObject;
            try
            {
                // Any failure here, including a definition type without a parameterless
                // constructor or a result that is not an XtraReport, is wrapped in a
                // ReportRegistryException.
                reportObject = (XtraReport)reportDefinitionType.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
            }
            catch (Exception ex)
            {
                throw new ReportRegistryException($"Failed create report '{report.ReportName}' from its definition.", ex);
            }

            // Only rule-defined and static-file sources carry layout bytes; other sources keep
            // whatever layout the constructor produced.
            if (report.DefinitionSource == ReportDefinitionSource.RuleDefinedLayout ||
                report.DefinitionSource == ReportDefinitionSource.StaticFileLayout)
            {
                if (report.Definition == null)
                {
                    throw new ReportRegistryException(
                        $"Report '{report.ReportName}' does not have a definition.");
                }

                try
                {
                    // The layout bytes in report.Definition are read through a MemoryStream, and
                    // any load error is wrapped with the report name.
                    reportObject.LoadLayout(new MemoryStream(report.Definition));
                }
                catch (Exception ex)
                {
                    throw new ReportRegistryException($"Failed load report '{report.ReportName}' from its definition.", ex);
                }
            }

            InjectReports(reportObject, context);

            // Going through object lets the generic cast compile; the type chosen above keeps the
            // cast valid.
            return (TReport)(object)reportObject;
        }

        private void InjectReports<TReport>(TReport report, ReportContext context)
        {
            // Public properties whose type can hold an XtraReport (XtraReport itself or a base
            // type such as object) and that carry ReportDependencyAttribute receive a sub-report
            // the registry creates with the same context. Properties typed as XtraReport
            // subclasses fail this check and are skipped.
            var properties = report.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.PropertyType.IsAssignableFrom(typeof(XtraReport)))
                {
                    var attribute = property.GetCustomAttributes(typeof(ReportDependencyAttribute), true).FirstOrDefault()
                                    as ReportDependencyAttribute;

                    if (attribute != null)
                    {
                        property.SetValue(report, RegistryService.CreateReport<XtraReport>(attribute.ReportName, context), null);
                    }
                }
            }
        }

        private static string GetReportID(string reportName, string variation)
        {
            return reportName + "/" + variation;
        }
        #endregion
    }

    public class DefaultXtraReportController : XtraReportController
    {
        public override void ConstructReport(ReportContext context)
        {
            // Builds a plain XtraReport under the registered report name and stores it as Report.
            Report = ConstructReport<XtraReport>(ReportInfo.ReportName, context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Accepts the criteria without checking them.
            return true;
        }

        public override void Execute(ReportContext context, CancellationToken token)
        {
        }

        public override void DisplayReport(ReportContext context)
        {
        }
    }
}
