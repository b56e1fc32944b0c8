/*
 * Lists ways to group an aged disbursements report, valued 0 to 8 in declaration order; only the
 * first seven carry EnumInfo labels.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum AgedDisbursementsReportGrouping {
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,
        [EnumInfo("Acting Person, then by Matter")]
        ActingPersonThenByMatter,
        [EnumInfo("Department, then by Matter")]
        DepartmentThenByMatter,
        [EnumInfo("Disbursement Age, then by Client")]
        DisbursementAgeThenByClient,
        [EnumInfo("Disbursement Age, then by Matter")]
        DisbursementAgeThenByMatter,
        [EnumInfo("Responsible Person, then by Client")]
        ResponsiblePersonThenByClient,
        [EnumInfo("Responsible Person, then by Matter")]
        ResponsiblePersonThenByMatter,
        // another version's names that the accounting reports (029) use, with no counterpart here
        Division,
        /// <summary>
        /// AccountHead is 8 and, like Division (7), has no label. Appending new members keeps these
        /// values, while reordering would change what stored integers mean.
        /// </summary>
        AccountHead,
    }
}
