using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// What to do with each bank file line; the order fixes values 0 to 3.
	/// </summary>
	public enum BankPostingAction
    {
		[EnumInfo("Skip")]
		Skip,
        [EnumInfo("Match Existing")]
        Matched,
        [EnumInfo("Post New")]
        New,
		[EnumInfo("Lodgement")]
		Lodgement,
		// 107's bank transaction import: a line left to post against the cashbook (saved to the
		// unmatched ones), and one processed straight to its account
		[EnumInfo("Post")]
		Post = 4,
		[EnumInfo("Process")]
		Process = 5
    }
}
