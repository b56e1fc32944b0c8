/*
 * Defines a work item controller whose Run override adds no behaviour of its own and only defers
 * to the base controller.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Report.Properties;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class AccountingReportWorkItemController : BaseWorkItemController
    {
        /// <summary>
        /// Runs this instance.
        /// </summary>
        public override void Run()
        {
            // All startup work comes from BaseWorkItemController.Run; without this call Run would
            // do nothing.
            base.Run();
        }

    }
}
