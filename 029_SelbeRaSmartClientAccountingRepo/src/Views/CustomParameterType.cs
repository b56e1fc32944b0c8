/*
 * Kinds of report parameter input. With no explicit values, the members number from zero in
 * declaration order, so inserting one changes the number of every member after it.
 */
using System;
using System.Linq;
using DevExpress.XtraReports.Parameters;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    public enum CustomParameterType
    {
        CheckedLookup,
        Client,
        Date,
        Decimal,
        Division,
        Employee,
        Entity,
        Lookup,
        Matter,
        String          
    }
}
