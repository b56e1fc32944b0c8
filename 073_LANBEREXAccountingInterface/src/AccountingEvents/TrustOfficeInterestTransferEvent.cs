/*
 * Trust-to-office interest transfer event whose payload is a TransferTarget, with the nominal
 * account ID kept as a field on the event itself.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
	public class TrustOfficeInterestTransferEvent : AccountingEvent<TransferTarget>
	{
		public long NominalAccountId;

		public TrustOfficeInterestTransferEvent() : base(AccountingEventType.TrustToOfficeInterestTransfer)
		{
		}
	}
}
