/*
 * Builds an XtraReport and, when that report implements IFirmAwareReport, gives it the firm entity
 * for its letterhead. The firm comes from the division named by the context's DivisionID state
 * entry, or else from the business-core configuration. It is then reloaded by ID through
 * BusinessCoreSvc, translated, and wrapped in a FormattedEntity. GetVariationID picks a layout
 * variation from the same division settings, then from the context's Variation, then from the base
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.SmartClient.BusinessCore.Interface.Reports;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Common.Logging;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.BusinessCore.Reports
{
    public class FirmAwareReportController : XtraReportController
    {
        static ILog Log = LogManager.GetLogger<FirmAwareReportController>();

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientSvc { private get; set; }

        #region Services

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreSvc { get; set; }
        
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorSvc { get; set; }

        #endregion

        #region IReportController

        public override void ConstructReport(ReportContext context)
        {
            Report = ConstructReport<XtraReport>(ReportInfo.ReportName, context);
            if (!(Report is IFirmAwareReport))
                return;
            try
            {
                // If the division is missing or has no FirmEntity, the global config's firm is
                // used. If both are absent, firm stays null and a FormattedEntity built from null
                // is still passed to SetData.
                var firm = GetDivisionConfig(context)?.FirmEntity ?? BusinessCoreConfig?.FirmEntity;
                if (firm != null)
                    firm = EntityTranslatorSvc.Translate<Entity>(BusinessCoreSvc.GetEntityByID(firm.EntityID, true));
                var ent = new FormattedEntity(firm);
                ((IFirmAwareReport)Report).SetData(ent);
            }
            catch (Exception ex)
            {
                // Any failure in lookup, translation or SetData is logged and swallowed, so the
                // report stays built but has no firm data.
                Log.Error("Failed get firm or division-specific firm detials for letterhead", ex);
            }
        }

        public override string GetVariationID(ReportContext context)
        {
            if (context.State.ContainsKey("DivisionID"))
            {
                try
                {
                    var div = GetDivisionConfig(context);
                    // Example: division 7 with no LetterheadVariationID yields "Division-7". A
                    // DivisionID with no matching config leaves div null and falls through to the
                    // base rule.
                    if (div != null && !string.IsNullOrEmpty(div.LetterheadVariationID))
                        return div.LetterheadVariationID;
                    else if (div != null)
                        return string.Format("Division-{0}", div.DivisionID);
                }
                catch
                {
                    // An error in the lookup, such as a DivisionID stored as a boxed int, gives no
                    // variation at all instead of the base one.
                    return null;
                }
            }
            else if (!string.IsNullOrEmpty(context.Variation))
            {
                return context.Variation;
            }
            return base.GetVariationID(context);
        }

        BusinessDivisionConfig GetDivisionConfig(ReportContext context)
        {
            if (!context.State.ContainsKey("DivisionID")) return null;
            // Unboxing cast, so the state value must be a boxed long or an InvalidCastException is
            // thrown.
            var divisionId = (long)context.State["DivisionID"];
            return BusinessCoreConfig.Divisions.FirstOrDefault(dv => dv.DivisionID == divisionId);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            return true;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {            
        }

        /// <summary>
        /// Fetched again from the client service on every access, not cached.
        /// </summary>
        BusinessCoreConfig BusinessCoreConfig { get { return BusinessCoreClientSvc.GetBusinessCoreConfig(); } }

        #endregion

        public override void DisplayReport(ReportContext context)
        {            
        }

        public void Dispose()
        {
            if(WorkItem != null)
                WorkItem.Items.Remove(this);
        }
    }
}
