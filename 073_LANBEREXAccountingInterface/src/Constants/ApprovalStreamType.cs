/*
 * Kinds of approval stream. InvoiceFinalisation, with value 0, is the only member.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public enum ApprovalStreamType
	{
		[EnumInfo("Invoice Finalisation")]
		InvoiceFinalisation = 0
	}
}
