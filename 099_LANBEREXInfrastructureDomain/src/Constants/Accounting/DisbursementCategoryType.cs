/*
 * Lists the kinds of disbursement as fixed numbers 0 to 5, and EnumInfo gives each kind a readable
 * label.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.Accounting {
    public enum DisbursementCategoryType {
		[EnumInfo("Expert Fees")] ExpertFees = 0,
		[EnumInfo("Expert Disbursements")] ExpertDisbursements = 1,
		[EnumInfo("Leading Counsel")] LeadingCounsel = 2,
		[EnumInfo("Junior Counsel")] JuniorCounsel = 3,
		[EnumInfo("Court Fees")] CourtFees = 4,
		[EnumInfo("Other")] Other = 5
		}
}
