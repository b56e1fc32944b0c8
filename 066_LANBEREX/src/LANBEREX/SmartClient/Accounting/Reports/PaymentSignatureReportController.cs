/*
 * Builds the payment signature report and supplies its data object. ConstructReport creates the
 * report under the PaymentSignatureReport name and takes or creates the PaymentSignatureReportData
 * held in the context state, so later steps share one object. It then adds the division
 * configuration and firm details and passes the result to SetData. The criteria, execute and
 * display steps do nothing here, and PrepareCriteria always returns true.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using System.Linq;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class PaymentSignatureReportController : XtraReportController
    {
        #region ServiceDependency

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public BusinessCore.Interface.Services.IBusinessCoreClientService BusinessClientService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion ServiceDependency
        /// <summary>
        /// A typed handle to the same object assigned to Report, so SetData can be called without a
        /// cast.
        /// </summary>
        IPaymentSignatureReport paymentReport;

        public override void ConstructReport(ReportContext context)
        {
            Report = paymentReport = this.ConstructReport<IPaymentSignatureReport>(LANBEREX.SmartClient.Accounting.Constants.ReportNames.PaymentSignatureReport, context);

            PaymentSignatureReportData data = null;
            // A missing entry, or one of another type (the as cast yields null), is replaced by a
            // new empty data object stored back under the same key.
            if (context.State.ContainsKey("PaymentSignatureReportData"))
            {
                data = context.State["PaymentSignatureReportData"] as PaymentSignatureReportData;
            }

            if (data == null)
            {
                data = new PaymentSignatureReportData();
                context.State["PaymentSignatureReportData"] = data;
            }

            if (context.State.ContainsKey("DivisionID"))
            {
                // The entry must be a boxed long; any other type throws InvalidCastException on
                // the unboxing cast.
                var id = (long)context.State["DivisionID"];
                var config = AccountingClientService.GetAccountingConfig();
                var divisionConfig = config.Divisions.FirstOrDefault(dv => dv.DivisionID == id);
                // An unmatched ID falls back to the first division; with no divisions at all,
                // divisionConfig stays null.
                if(divisionConfig == null)
                    divisionConfig = config.Divisions.FirstOrDefault();

                data.DivisionConfig = divisionConfig;
            }

            var businessCoreConfig = BusinessClientService.GetBusinessCoreConfig();

            // A missing firm entity is replaced with an empty Entity so that FirmInfo is never
            // null.
            data.FirmInfo = new FormattedEntity(businessCoreConfig.FirmEntity ?? new Entity());
            paymentReport.SetData(data);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            return true;
        }
        public override void Execute(ReportContext context,CancellationToken cancellationToken)
        {
                       
        }
        public override void DisplayReport(ReportContext context)
        {  
            
        }
    }
}
