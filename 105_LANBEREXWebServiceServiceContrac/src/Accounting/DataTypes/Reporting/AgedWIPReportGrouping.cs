/*
 * Lists ways to group an aged WIP report. Twelve members carry EnumInfo labels, followed by two
 * unlabelled ones. Values run from 0 in declaration order, so default(AgedWIPReportGrouping) is
 * ActingPersonThenByClient.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum AgedWIPReportGrouping {
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,
        [EnumInfo("Acting Person, then by Matter")]
        ActingPersonThenByMatter,
        [EnumInfo("WIP Age, then by Client")]
        WIPAgeThenByClient,
        [EnumInfo("WIP Age, then by Matter")]
        WIPAgeThenByMatter,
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
        [EnumInfo("Fee Earner, then by Matter")]
        FeeEarnerThenByMatter,
        [EnumInfo("Fee Basis, then by Responsible Person")]
        FeeBasisThenByResponsiblePerson,
        [EnumInfo("Fee Basis, then by Acting Person")]
        FeeBasisThenByActingPerson,
        // another version's names that the accounting reports (029) use, with no counterpart here
        Client,
        /// <summary>
        /// Client is 12 and ResponsiblePerson is 13. ResponsiblePerson is a separate member from
        /// ResponsiblePersonThenByClient (4) and ResponsiblePersonThenByMatter (5), so code
        /// matching one does not cover the others.
        /// </summary>
        ResponsiblePerson,
    }
}
