/*
 * Fixed strings naming the trust, CMA and accounting statement-recipient associations.
 */
namespace LANBEREX.Accounting.Interface.Constants
{
	public static class AssociationNames
	{
		public const string TrustStatementRecipient = "Trust Statement Recipient";
		public const string CMAStatementRecipient = "CMA Statement Recipient";
		public const string AccountingStatementRecipient = "Accounting Statement Recipient";
	}
}
