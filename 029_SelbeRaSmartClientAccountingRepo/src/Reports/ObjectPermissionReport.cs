using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Object Permission Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each permission.</summary>
    public class ObjectPermissionReport : AccountingListReport
    {
        public ObjectPermissionReport()
            : base("Object Permission Report")
        {
        }

        public void SetData(ObjectPermissionReportData data)
        {
            SetRows(data);
        }
    }
}
