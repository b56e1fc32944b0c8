/*
 * Supplies the criteria of the matter summary cube, which takes no user input. The view adds no
 * editors and does not override ValidateParameters, so only the base class's behavior applies.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>The matter summary cube's parameters: every division's matters (no choice to make).</summary>
    public class MatterSummaryCubeParameterView : PlainReportParameterView
    {
        public MatterSummaryCubeCriteria GetCriteria()
        {
            // Returns a new, empty criteria object on every call.
            return new MatterSummaryCubeCriteria();
        }
    }
}
