/*
 * Lists ways to group an aged cost recoveries report. Every member except Client carries an
 * EnumInfo text label. Values follow declaration order from 0, so ActingPersonThenByClient is the
 * default.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum AgedCostRecoveriesReportGrouping {
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,
        [EnumInfo("Acting Person, then by Matter")]
        ActingPersonThenByMatter,
        [EnumInfo("Age, then by Client")]
        AgeThenByClient,
        [EnumInfo("Age, then by Matter")]
        AgeThenByMatter,
        [EnumInfo("Responsible Person, then by Client")]
        ResponsiblePersonThenByClient,
        [EnumInfo("Responsible Person, then by Matter")]
        ResponsiblePersonThenByMatter,
        [EnumInfo("Fee Earner")]
        FeeEarner,
        [EnumInfo("Department, then by Fee Earner")]
        DepartmentThenByFeeEarner,
        [EnumInfo("Fee Earner, then by Client")]
        FeeEarnerThenByClient,
        /// <summary>
        /// FeeEarnerThenByMatter is 9 and Client is 10. Inserting a member above them shifts these
        /// integers, so a stored number would map to a different grouping.
        /// </summary>
        [EnumInfo("Fee Earner, then by Matter")]
        FeeEarnerThenByMatter,
        // another version's names that the accounting reports (029) use, with no counterpart here
        Client,
    }
}
